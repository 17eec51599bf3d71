/*
 * Shows a live preview of an effect applied to the work area's current image, and exposes an Apply
 * button that raises EffectApply. SetWorkArea binds a work area and an effect object, hooks three
 * work-area events and builds the first preview. Those events and the preview's own mouse-up feed
 * UpdatePreview, which picks a source image, runs it through EffectObject.Transform and puts the
 * result in the preview box. Tag is shared between the display-rect and mouse-up handlers as a
 * pending-recenter flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
namespace Bradanor.SA.Effects 
	{
	public class SharpenSlider : Bradanor.SA.Tools.Slider, ILocalizable
		{
				
		#region Delegates and Events

		public delegate void EffectEventHandler(object sender, EventArgs args);
		/// <summary>
		/// Raised from the Apply button click with this slider as sender, and the preview is
		/// rebuilt only after every handler has returned.
		/// </summary>
		public event EffectEventHandler EffectApply;

		#endregion

		#region Controls
		private Bradanor.SA.Gui.PreviewBox previewBox;
		private Bradanor.SA.Gui.SkinButton applyBtn;

		#endregion

		#region Variables
		private WorkArea m_workArea;
		/// <summary>
		/// Read by UpdatePreview without a null check, so it must be set before a work area is
		/// bound; SetWorkArea supplies a Sharpen instance when it is given null.
		/// </summary>
		private IEffectApplictator m_effectObject;
		#endregion

		#region Constructors
		public SharpenSlider()
			{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			}
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new global::System.Resources.ResourceManager(typeof(SharpenSlider));
			previewBox = new global::Bradanor.SA.Gui.PreviewBox();
			applyBtn = new global::Bradanor.SA.Gui.SkinButton();
			applyBtn.BeginInit();
			this.SuspendLayout();
			// 
			// previewBox
			// 
			this.previewBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.previewBox.BackColor = global::System.Drawing.Color.FromArgb(222, 229, 178);
			this.previewBox.Image = ((global::System.Drawing.Bitmap)(null));
			this.previewBox.ImageLeftCorner = new global::System.Drawing.Point(0, 0);
			this.previewBox.Location = new global::System.Drawing.Point(8, 8);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new global::System.Drawing.Size(168, 120);
			this.previewBox.TabIndex = 0;
			this.previewBox.Text = "previewBox1";
			this.previewBox.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.previewBox_MouseUp);
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
			this.applyBtn.BackColor = global::System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = global::System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.applyBtn.ForeColor = global::System.Drawing.Color.FromArgb(66, 114, 0);
			this.applyBtn.Location = new global::System.Drawing.Point(101, 129);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((global::System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.ShowShadow = false;
			this.applyBtn.Size = new global::System.Drawing.Size(76, 26);
			this.applyBtn.TabIndex = 1;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = global::System.Drawing.Color.FromArgb(255, 255, 255);
			this.applyBtn.Click += new global::System.EventHandler(this.applyBtn_Click);
			// 
			// SharpenSlider
			// 
			this.BackColor = global::System.Drawing.Color.FromArgb(222, 229, 178);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.previewBox);
			this.EndColor = global::System.Drawing.Color.FromArgb(222, 229, 178);
			this.Name = "SharpenSlider";
			this.Size = new global::System.Drawing.Size(184, 160);
			this.StartColor = global::System.Drawing.Color.FromArgb(222, 229, 178);
			applyBtn.EndInit();
			this.ResumeLayout(false);
		}



		#endregion
		#region Properties

		public IEffectApplictator EffectObject
			{
			get
				{
				return this.m_effectObject;
				}
			set
				{
				this.m_effectObject = value;
				}
			}

		#endregion
		
		#region Public methods
		public void CenterPreviewImage()
			{
			this.previewBox.CenterPreviewImage();
			}
		#endregion

		#region Event handlers
		
		private void applyBtn_Click(object sender, EventArgs e) {
			if ( this.EffectApply != null )
				this.EffectApply( this, e );

			this.UpdatePreview();
			}

		/// <summary>
		/// Handlers come off the previous work area first, so it stops driving this panel. A null
		/// workArea leaves the panel unbound and keeps the old effect object.
		/// </summary>
		public void SetWorkArea( WorkArea workArea, IEffectApplictator effectObject ) {
			if ( this.m_workArea != null )
				{
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
				m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
				}
			this.m_workArea = workArea;

			if ( workArea != null )
				{
				if ( effectObject == null )
					this.EffectObject = new Sharpen(workArea);
				else
					this.EffectObject = effectObject;

				// remove first, to avoid multiple attachment
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
				m_workArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);

				// attach to layer changed event
				m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
				m_workArea.LayerDisplayRectChanged += new WorkArea.LayerDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);

				// Builds the preview right away, so it is filled before any work-area event
				// arrives.
				UpdatePreview();

				}
			}

		

		/// <summary>
		/// Tag becomes "Update" when the layer's display size changes and null when it stays the
		/// same. A hidden panel ignores the event, so Tag keeps its previous value.
		/// </summary>
		void workArea_LayerDisplayRectChanged(object sender, LayerDisplayRectChangedEventArgs args)
			{
			if (this.Visible == false)
				return;

			if (!args.NewSize.Equals(args.OldSize))
				{
				// we have to update the preview layer image
				this.Tag = "Update";
				this.CenterPreviewImage();
				}
			else
				this.Tag = null;
			}

		/// <summary>
		/// Tag is not cleared here, so every mouse-up recenters until a same-size display-rect
		/// change resets it.
		/// </summary>
		void workArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
			if (this.Visible == false)
				return;

			UpdatePreview();

			if (this.Tag != null)
				this.CenterPreviewImage();
			}

		void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			// A multi-selection in progress or a hidden panel skips the refresh; otherwise a new
			// active layer gets a fresh preview that is also recentered.
			if ( !this.m_workArea.MultiSelectStarted && this.Visible) {
				UpdatePreview();
				CenterPreviewImage();
				}
		}

		/// <summary>
		/// Source precedence: the flattened selected layers if any are captured, else a clone of
		/// the active layer's paint image, so Transform never receives the layer's own bitmap, else
		/// the whole image flattened. Without a work area the preview is left untouched.
		/// </summary>
		protected void UpdatePreview() 
			{	
			if ( this.m_workArea != null ) 
			{
				System.Drawing.Bitmap previewImage = null;

				// we make a clone of the original picture
				if ( this.m_workArea.HasCapturedLayers == true )
					previewImage = this.EffectObject.Transform(this.m_workArea.CreateFlatImageFromSelectedLayers() as System.Drawing.Bitmap);
				else if ( this.m_workArea.HasActiveLayer == true )
					previewImage = this.EffectObject.Transform(this.m_workArea.ActiveLayer.PaintImage.Clone() as System.Drawing.Bitmap);
				else
					previewImage = this.EffectObject.Transform(this.m_workArea.CreateFlatImage() as System.Drawing.Bitmap);

				this.previewBox.Image = previewImage;
				}
			}

		private void previewBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			UpdatePreview();
		}

		#endregion

		#region ILocalizable Members

		/// <summary>
		/// A null localizer returns early and the designer defaults stay in place. All of the
		/// button's hint, skins and text come from the same localizer node.
		/// </summary>
		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			try
			{
				if ( localizer == null )
					return;

				this.toolTip.SetToolTip(this.applyBtn, localizer.GetHint(XmlNodes.Effects_ApplyButton));
				this.applyBtn.NormalSkin = localizer.GetImage(XmlNodes.Effects_ApplyButton, XmlAttributes.FileNormalSkin);
				this.applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.Effects_ApplyButton, XmlAttributes.FileActiveSkin);
				this.applyBtn.PressedSkin = localizer.GetImage(XmlNodes.Effects_ApplyButton, XmlAttributes.FilePressedSkin);
				this.applyBtn.Text = localizer.GetString(XmlNodes.Effects_ApplyButton);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion
		}
	}
