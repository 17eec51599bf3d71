/*
 * A panel for tuning one effect setting: a scroll bar sets Degree, a preview box shows the work
 * area's image after a Jitter transform, and an Apply button raises EffectApply for subscribers to
 * act on. No preview appears until SetWorkArea is called. It creates a new Jitter bound to that
 * work area and subscribes to the work area's layer, mouse and display-size events. Scroll moves,
 * work-area mouse releases, active-layer changes and clicks on the preview all lead to
 * UpdatePreview, which copies Degree into the jitter and replaces the preview image. The
 * display-size and mouse-up handlers share state through Tag, which decides whether a rebuilt
 * preview is also recentered.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Runtime.CompilerServices;

using System.Windows.Forms;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;
using Bradanor.SA.Tools;
using Bradanor.SA.IO;

namespace Bradanor.SA.Effects
{
	public class JitterSlider : Slider, ILocalizable
	{
		#region Objects and Variables
		////////////////////////////////////////////////////////////////////////
		// Objects and Variables

		// Control
		private SkinScrollBar degreeScroll;
		private PreviewBox previewBox;

		// Jitter object
		private Jitter m_jitter;
		private SkinButton applyBtn;
		private SkinLabel degreeLabel;

		// memory
		private WorkArea m_workArea = null;

		// Effect events
		public delegate void EffectEventHandler(object sender, EventArgs args);
		/// <summary>
		/// Backing delegate for EffectApply. It is null until the first handler is added, which is
		/// why applyBtn_Click checks it.
		/// </summary>
		private EffectEventHandler m_effectApply;

		private System.ComponentModel.IContainer components = null;

		public JitterSlider()
		{
			// The child controls must exist before the tooltip below can be attached to
			// degreeScroll.
			InitializeComponent();

			m_workArea = null;

			// Localize replaces this default hint when it is given a localizer.
			toolTip.SetToolTip(this.degreeScroll, "Degree");
		}
		#endregion

		#region Dispose
		////////////////////////////////////////////////////////////////////////
		// Dispose
		protected override void  Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		#endregion

		#region Initialize Component
		////////////////////////////////////////////////////////////////////////
		// Initialize Component
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JitterSlider));
			this.degreeScroll = new Bradanor.SA.Gui.SkinScrollBar();
			this.previewBox = new Bradanor.SA.Gui.PreviewBox();
			this.applyBtn = new Bradanor.SA.Gui.SkinButton();
			this.degreeLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.degreeLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// degreeScroll
			// 
			this.degreeScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.degreeScroll.EndBackColor = System.Drawing.Color.White;
			this.degreeScroll.Location = new System.Drawing.Point(8, 160);
			this.degreeScroll.Name = "degreeScroll";
			this.degreeScroll.Position = 0;
			this.degreeScroll.Size = new System.Drawing.Size(120, 17);
			this.degreeScroll.SkinGroup = new Bradanor.SA.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.degreeScroll.StartBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(211)))), ((int)(((byte)(148)))));
			this.degreeScroll.TabIndex = 0;
			this.degreeScroll.PositionChanged += new SkinScrollBar.PositionChangedHandler(this.degreeScroll_PositionChanged);
			// 
			// previewBox
			// 
			this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.previewBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.previewBox.Image = null;
			this.previewBox.ImageLeftCorner = new System.Drawing.Point(0, 0);
			this.previewBox.Location = new System.Drawing.Point(8, 8);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(200, 133);
			this.previewBox.TabIndex = 1;
			this.previewBox.Text = "previewBox1";
			this.previewBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseUp);
			this.previewBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseDown);
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.applyBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.applyBtn.Location = new System.Drawing.Point(136, 152);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.ShowShadow = false;
			this.applyBtn.Size = new System.Drawing.Size(76, 26);
			this.applyBtn.TabIndex = 2;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// degreeLabel
			// 
			this.degreeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.degreeLabel.BackColor = System.Drawing.Color.Transparent;
			this.degreeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.degreeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(98)))), ((int)(((byte)(139)))), ((int)(((byte)(48)))));
			this.degreeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.degreeLabel.Location = new System.Drawing.Point(11, 144);
			this.degreeLabel.Name = "degreeLabel";
			this.degreeLabel.Size = new System.Drawing.Size(112, 16);
			this.degreeLabel.TabIndex = 35;
			this.degreeLabel.Text = "Degree";
			this.degreeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// JitterSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.Controls.Add(this.degreeLabel);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.degreeScroll);
			this.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			this.Name = "JitterSlider";
			this.Size = new System.Drawing.Size(216, 184);
			this.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(229)))), ((int)(((byte)(178)))));
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.degreeLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		////////////////////////////////////////////////////////////////////////
		// Properties
		public short Degree
		{
			get
			{
				// The scroll moves in steps three times finer than Degree, and integer division
				// drops the rest: position 7 reads as 2, and setting 2 stores position 6.
				return (short)(degreeScroll.Position / 3);
			}
			set
			{
				degreeScroll.Position = value * 3;
			}
		}


		/// <summary>
		/// Hidden from the designer's property grid. SetWorkArea replaces this value with a new
		/// Jitter on every call that passes a non-null work area.
		/// </summary>
		[Browsable(false)]
		public Jitter JitterObject
		{
			get
			{
				return m_jitter;
			}
			set
			{
				m_jitter = value;
			}
		}


		#endregion

		#region Event Handling
		////////////////////////////////////////////////////////////////////////
		// Event Handling

		private void degreeScroll_PositionChanged(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			// JitterObject stays null until SetWorkArea receives a work area, so scroll moves
			// before then change nothing.
			if (JitterObject != null)
			{
				UpdatePreview();
			}
		}

		public void CenterPreviewImage()
		{
			previewBox.CenterPreviewImage();
			return;
		}


		protected void UpdatePreview()
		{
			// Both are needed: the work area supplies the source image and the jitter performs the
			// transform.
			if (JitterObject == null || m_workArea == null)
				return;
			// The current Degree is copied into the jitter before every transform, so the preview
			// matches the scroll.
			JitterObject.Degree = this.Degree;

			Bitmap preview = null;

			// Preview source in priority order: captured layers flattened, then a clone of the
			// active layer's paint image so its own image is not touched, then the whole image
			// flattened. This needs a work area.
			if (m_workArea.HasCapturedLayers)
			{
				preview = JitterObject.Transform(m_workArea.CreateFlatImageFromSelectedLayers() as Bitmap);
			}
			else if (m_workArea.HasActiveLayer)
			{
				preview = JitterObject.Transform(m_workArea.ActiveLayer.PaintImage.Clone() as Bitmap);
			}
			else
			{
				preview = JitterObject.Transform(m_workArea.CreateFlatImage() as Bitmap);
			}

			previewBox.Image = preview;
		}

		public void SetWorkArea(WorkArea workArea)
		{
			// Unsubscribing from the old work area first stops it from driving this panel's
			// preview after a switch.
			if (m_workArea != null)
			{
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
				m_workArea.MouseUp -= new MouseEventHandler(m_workArea_MouseUp);
				m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
			}
			// When null is passed, the old jitter is kept, but UpdatePreview stops at its
			// work-area check.
			m_workArea = workArea;

			if (workArea != null)
			{
				// Building a new Jitter drops any Degree the old one held. UpdatePreview copies
				// the scroll's Degree in before each transform.
				JitterObject = new Jitter(workArea);
				// Each handler is removed before it is added, so calling this again with the same
				// work area does not subscribe twice.
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
				m_workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);

				m_workArea.MouseUp -= new MouseEventHandler(m_workArea_MouseUp);
				m_workArea.MouseUp += new MouseEventHandler(m_workArea_MouseUp);

				m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
				m_workArea.LayerDisplayRectChanged += new WorkArea.LayerDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
				// The first preview is built right away, so the box is filled before any work-area
				// event fires.
				UpdatePreview();
			}
		}


		private void workArea_LayerDisplayRectChanged(object sender, LayerDisplayRectChangedEventArgs args)
		{
			// While hidden, size changes are ignored and Tag keeps its last value.
			if (!this.Visible)
				return;

			// A change that keeps the same size clears the flag instead.
			if (!args.NewSize.Equals(args.OldSize))
			{
                // Tag works as a flag. Once the display size changes, every later work-area
                // MouseUp also recenters the preview, until a same-size change clears it.
                Tag = "Update";
                this.CenterPreviewImage();
				return;
			}
            // With Tag null, later mouse-ups only rebuild the preview without recentering it.
            Tag = null;
		}


		private void m_workArea_MouseUp(object sender, MouseEventArgs e)
		{
			// While the panel is hidden nothing is rebuilt, and the preview catches up on the next
			// event that arrives while it is visible.
			if (this.Visible)
			{
				UpdatePreview();
				if (Tag != null)
					this.CenterPreviewImage();
			}

		}

		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			// The preview is not rebuilt while a multi-selection is in progress.
			if (!m_workArea.MultiSelectStarted)
			{
				if (this.Visible)
				{
					UpdatePreview();
					// Unlike mouse-up, a layer change always recenters the preview, whatever Tag
					// holds.
					this.CenterPreviewImage();
				}
			}
		}

		private void applyBtn_Click(object sender, EventArgs e)
		{
			// With no subscribers, Apply does nothing.
			if (m_effectApply != null)
			{
				// The sender is this panel and the args carry no data, so subscribers must read
				// Degree or JitterObject from the sender.
				m_effectApply(this, new EventArgs());
			}
		}

		public event EffectEventHandler EffectApply
		{
			// The accessors lock on this instance, so adding and removing handlers from several
			// threads do not interfere.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_effectApply += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_effectApply -= value;
			}
		}
		#endregion

		private void previewBox_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void previewBox_MouseUp(object sender, MouseEventArgs e)
		{
			// Clicking the preview rebuilds it from the current work-area image, acting as a
			// manual refresh.
			if (m_workArea != null)
			{
				UpdatePreview();
			}
			return;
		}

		// 
		// ILocalizable
		// 
		public void Localize(Localizer localizer)
		{
			try
			{

			// Without a localizer the designer's texts and skins stay.
			if (localizer == null)
				return;


			// The skin group is filled in completely before it is assigned to the scroll bar.
			SkinScrollBar.ScrollbarSkinGroups scrollSkin = new SkinScrollBar.ScrollbarSkinGroups();
 
			scrollSkin.LeftNormalSkin = localizer.GetImage(XmlNodes.ScrollLeft,
				XmlAttributes.NormalImg);
			scrollSkin.LeftActiveSkin = localizer.GetImage(XmlNodes.ScrollLeft,
				XmlAttributes.ActiveImg);
			scrollSkin.LeftPressedSkin = localizer.GetImage(XmlNodes.ScrollLeft,
				XmlAttributes.PressedImg);
 
			scrollSkin.RightNormalSkin = localizer.GetImage(XmlNodes.ScrollRight,
				XmlAttributes.NormalImg);
			scrollSkin.RightActiveSkin = localizer.GetImage(XmlNodes.ScrollRight,
				XmlAttributes.ActiveImg);
			scrollSkin.RightPressedSkin = localizer.GetImage(XmlNodes.ScrollRight,
				XmlAttributes.PressedImg);

			scrollSkin.ThumbNormalSkin = localizer.GetImage(XmlNodes.ScrollThumb,
				XmlAttributes.NormalImg);
			scrollSkin.ThumbActiveSkin = localizer.GetImage(XmlNodes.ScrollThumb,
				XmlAttributes.ActiveImg);
			scrollSkin.ThumbPressedSkin = localizer.GetImage(XmlNodes.ScrollThumb,
				XmlAttributes.PressedImg);

			degreeScroll.SkinGroup = scrollSkin;
			// The degree hint and the label text both come from the DegreeScroll node, read once
			// as a hint and once as a string.
			toolTip.SetToolTip(degreeScroll, localizer.GetHint(XmlNodes.DegreeScroll));
			toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.Apply));

			degreeLabel.Text = localizer.GetString(XmlNodes.DegreeScroll);

			// All three button states are loaded here, whereas the designer set only the normal
			// skin.
			applyBtn.NormalSkin = localizer.GetImage(XmlNodes.Apply,
				XmlAttributes.NormalImg);
			applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.Apply,
				XmlAttributes.ActiveImg);
			applyBtn.PressedSkin = localizer.GetImage(XmlNodes.Apply,
				XmlAttributes.PressedImg);
			applyBtn.Text = localizer.GetString(XmlNodes.Apply);

			this.BackgroundImage = localizer.GetImage(XmlNodes.GroupBox,
				XmlAttributes.GalleryBgk_URBig);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
		}
	}
}
