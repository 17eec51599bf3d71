/*
 * Hosts a blur-effect panel that shows a live, blurred preview of the current work area and lets
 * the user tune the blur with two skinned scroll bars. SetWorkArea binds the panel to a WorkArea,
 * creates the Blur object and subscribes to the area's layer and mouse events, and each of those
 * events funnels into UpdatePreview. UpdatePreview pushes the scroll values into the Blur object,
 * transforms a copy of the chosen source image and shows the result in the preview box. The
 * control's Tag acts as a flag between the display-rect and mouse-up handlers that decides when
 * the preview is recentred. The Apply button only raises EffectApply, so subscribers do the real
 * work on the image.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using Bradanor.SA.Core;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Effects
{
	public class BlurSlider : Slider, ILocalizable
	{
		private SkinScrollBar weightScroll;
		private Blur m_blurObject;
		private PreviewBox previewBox;
		private SkinScrollBar intensityScroll;
		private SkinLabel intensityLabel;
		private SkinLabel weightLabel;
		private SkinButton applyBtn;
		private WorkArea m_workArea;
		/// <summary>
		/// Backing delegate for the EffectApply event; it stays null until a handler is added, so
		/// every raise checks it first.
		/// </summary>
		private EffectEventHandler EffectApplyEvent;
		private IContainer components = null;

		/// <summary>
		/// Effect event handler
		/// </summary>
		public delegate void EffectEventHandler(object sender, EventArgs args);

		public BlurSlider()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child controls, loads the scroll bar and button skins from the class's
		/// embedded resources and wires their events, between BeginInit/EndInit and
		/// SuspendLayout/ResumeLayout. The starting positions give Weight 50 / 8 = 6 and Intensity
		/// 0 / 15 = 0.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(BlurSlider));
			this.weightScroll = new SkinScrollBar();
			this.previewBox = new PreviewBox();
			this.intensityScroll = new SkinScrollBar();
			this.intensityLabel = new SkinLabel();
			this.weightLabel = new SkinLabel();
			this.applyBtn = new SkinButton();
			((ISupportInitialize)(this.intensityLabel)).BeginInit();
			((ISupportInitialize)(this.weightLabel)).BeginInit();
			((ISupportInitialize)(this.applyBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// weightScroll
			// 
			this.weightScroll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left |
				AnchorStyles.Right;
			this.weightScroll.EndBackColor = Color.White;
			this.weightScroll.Location = new Point(8, 171);
			this.weightScroll.Name = "weightScroll";
			this.weightScroll.Position = 50;
			this.weightScroll.Size = new Size(112, 17);
			this.weightScroll.SkinGroup = new SkinScrollBar.ScrollbarSkinGroups(
				((Bitmap)(resources.GetObject("resource"))), null, null,
				((Bitmap)(resources.GetObject("resource1"))), null, null,
				((Bitmap)(resources.GetObject("resource2"))), null, null);
			this.weightScroll.StartBackColor = Color.FromArgb(175, 211, 148);
			this.weightScroll.Step = 10;
			this.weightScroll.TabIndex = 31;
			this.weightScroll.PositionChanged +=
				new SkinScrollBar.PositionChangedHandler(
				this.weightScroll_PositionChanged);
			// 
			// previewBox
			// 
			this.previewBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom |
				AnchorStyles.Left | AnchorStyles.Right;
			this.previewBox.Image = null;
			this.previewBox.ImageLeftCorner = new Point(0, 0);
			this.previewBox.Location = new Point(9, 8);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new Size(182, 112);
			this.previewBox.TabIndex = 32;
			this.previewBox.MouseUp += new MouseEventHandler(
				this.previewBox_MouseUp);
			// 
			// intensityScroll
			// 
			this.intensityScroll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left |
				AnchorStyles.Right;
			this.intensityScroll.EndBackColor = Color.White;
			this.intensityScroll.Location = new Point(8, 139);
			this.intensityScroll.Name = "intensityScroll";
			this.intensityScroll.Position = 0;
			this.intensityScroll.Size = new Size(112, 17);
			this.intensityScroll.SkinGroup = new SkinScrollBar.ScrollbarSkinGroups(
				((Bitmap)(resources.GetObject("resource3"))), null, null,
				((Bitmap)(resources.GetObject("resource4"))), null, null,
				((Bitmap)(resources.GetObject("resource5"))), null, null);
			this.intensityScroll.StartBackColor = Color.FromArgb(175, 211, 148);
			this.intensityScroll.Step = 10;
			this.intensityScroll.TabIndex = 33;
			this.intensityScroll.PositionChanged +=
				new SkinScrollBar.PositionChangedHandler(
				this.intensityScroll_PositionChanged);
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left |
				AnchorStyles.Right;
			this.intensityLabel.BackColor = Color.Transparent;
			this.intensityLabel.Font = new Font("Tahoma", 10F, FontStyle.Bold,
				GraphicsUnit.Point, ((byte)(204)));
			this.intensityLabel.ForeColor = Color.FromArgb(98, 139, 48);
			this.intensityLabel.ImageAlign = ContentAlignment.MiddleLeft;
			this.intensityLabel.Location = new Point(16, 123);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.Size = new Size(104, 16);
			this.intensityLabel.TabIndex = 34;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// weightLabel
			// 
			this.weightLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left |
				AnchorStyles.Right;
			this.weightLabel.BackColor = Color.Transparent;
			this.weightLabel.Font = new Font("Tahoma", 10F, FontStyle.Bold,
				GraphicsUnit.Point, ((byte)(204)));
			this.weightLabel.ForeColor = Color.FromArgb(98, 139, 48);
			this.weightLabel.ImageAlign = ContentAlignment.MiddleLeft;
			this.weightLabel.Location = new Point(8, 155);
			this.weightLabel.Name = "weightLabel";
			this.weightLabel.Size = new Size(112, 16);
			this.weightLabel.TabIndex = 35;
			this.weightLabel.Text = "Weight";
			this.weightLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.applyBtn.BackColor = Color.Transparent;
			this.applyBtn.Cursor = Cursors.Hand;
			this.applyBtn.Font = new Font("Tahoma", 8.25F, FontStyle.Bold,
				GraphicsUnit.Point, ((byte)(204)));
			this.applyBtn.ForeColor = Color.DarkGreen;
			this.applyBtn.Location = new Point(120, 160);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((Image)(resources.GetObject(
				"applyBtn.NormalSkin")));
			this.applyBtn.ShowShadow = false;
			this.applyBtn.Size = new Size(76, 26);
			this.applyBtn.TabIndex = 36;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = Color.FromArgb(0, 255, 255, 255);
			this.applyBtn.Click += new EventHandler(this.applyBtn_Click);
			// 
			// BlurSlider
			// 
			this.BackColor = Color.FromArgb(222, 229, 178);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.weightLabel);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.intensityScroll);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.weightScroll);
			this.EndColor = Color.FromArgb(222, 229, 178);
			this.Name = "BlurSlider";
			this.Size = new Size(200, 192);
			this.StartColor = Color.FromArgb(222, 229, 178);
			((ISupportInitialize)(this.intensityLabel)).EndInit();
			((ISupportInitialize)(this.weightLabel)).EndInit();
			((ISupportInitialize)(this.applyBtn)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Updates the image preview
		/// </summary>
		protected void UpdatePreview()
		{
			// Without a work area there is nothing to preview, so the call does nothing.
			if (this.m_workArea != null)
			{
				// The current scroll values are copied in first, so the transform always uses what
				// the sliders show.
				this.BlurObject.Intensity = this.Intensity;
				this.BlurObject.Weight = this.Weight;
				Bitmap bImage = null;
				// Captured layers take priority, then the active layer, and only then the
				// flattened image of the whole area.
				if (this.m_workArea.HasCapturedLayers)
				{
					bImage = this.BlurObject.Transform(this.m_workArea.
						CreateFlatImageFromSelectedLayers() as Bitmap);
				}
				else if(this.m_workArea.HasActiveLayer)
				{
					// The transform works on a clone, so the active layer's own paint image is
					// left as it is.
					bImage = this.BlurObject.Transform(this.m_workArea.
						ActiveLayer.PaintImage.Clone() as Bitmap);
				}
				else
				{
					bImage = this.BlurObject.Transform(this.m_workArea.
						CreateFlatImage() as Bitmap);
				}

				// The preview shows the transformed bitmap, not the source image.
				this.previewBox.Image = bImage;
			}
		}

		/// <summary>
		/// Centers the preview image
		/// </summary>
		public void CenterPreviewImage()
		{
			this.previewBox.CenterPreviewImage();
		}

		/// <summary>
		/// Sets the associated work area
		/// </summary>
		/// <param name="workArea"></param>
		public void SetWorkArea(WorkArea workArea)
		{
			// Handlers on the previous work area are removed first, so it no longer drives this
			// panel.
			if (this.m_workArea != null)
			{
				this.m_workArea.ActiveLayerChanged -=
					new WorkArea.ActiveLayerChangedHandler(
					this.workArea_ActiveLayerChanged);
				this.m_workArea.MouseUp -=
					new MouseEventHandler(this.workArea_MouseUp);
				this.m_workArea.LayerDisplayRectChanged -=
					new WorkArea.LayerDisplayRectChangedHandler(
					this.workArea_LayerDisplayRectChanged);
			}
			// Passing null only detaches; the old Blur object is kept in that case.
			this.m_workArea = workArea;
			if (workArea != null)
			{
				// Through the BlurObject setter, the new Blur object gets the current Intensity
				// and Weight straight away.
				this.BlurObject = new Blur(workArea);

				// Removing each handler before adding it leaves exactly one subscription even when
				// the same work area is passed twice.
				this.m_workArea.ActiveLayerChanged -=
					new WorkArea.ActiveLayerChangedHandler(
					this.workArea_ActiveLayerChanged);

				this.m_workArea.ActiveLayerChanged +=
					new WorkArea.ActiveLayerChangedHandler(
					this.workArea_ActiveLayerChanged);

				this.m_workArea.MouseUp -=
					new MouseEventHandler(this.workArea_MouseUp);
				this.m_workArea.MouseUp +=
					new MouseEventHandler(this.workArea_MouseUp);

				this.m_workArea.LayerDisplayRectChanged -=
					new WorkArea.LayerDisplayRectChangedHandler(
					this.workArea_LayerDisplayRectChanged);

				this.m_workArea.LayerDisplayRectChanged +=
					new WorkArea.LayerDisplayRectChangedHandler(
					this.workArea_LayerDisplayRectChanged);

				// Fills the preview as soon as the panel is bound.
				this.UpdatePreview();
			}
		}

		/// <summary>
		/// Workarea layer display rectangle changed event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		void workArea_LayerDisplayRectChanged(
			object sender, LayerDisplayRectChangedEventArgs args)
		{
			// Hidden panels ignore layout changes and leave the Tag flag as it is.
			if(!this.Visible)
				return;

			// update only if the size has changed		
			if(!args.NewSize.Equals(args.OldSize))
			{
				// Tag is set as a flag that workArea_MouseUp reads to recentre the preview after a
				// resize.
				this.Tag = "Update";
				this.CenterPreviewImage();
				return;
			}
			// A move without a size change clears the flag, so the next mouse-up does not
			// recentre.
			this.Tag = null;
		}

		/// <summary>
		/// Event handler for the work area's mouse up event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			// Mouse-up on the work area means an edit may have ended, so a visible panel rebuilds
			// its preview.
			if (this.Visible)
			{
				this.UpdatePreview();
				if (this.Tag != null)
				{
					this.CenterPreviewImage();
				}
			}
		}

		/// <summary>
		/// Event handler for the work area's active layer changed event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			// Updates are held back while a multi-selection is in progress, so the preview is not
			// rebuilt for each layer picked.
			if (!this.m_workArea.MultiSelectStarted)
			{
				if (this.Visible)
				{
					this.UpdatePreview();
					this.CenterPreviewImage();
				}
			}
		}

		/// <summary>
		/// Blur object used to apply effect
		/// </summary>
		public Blur BlurObject
		{
			get
			{
				return this.m_blurObject;
			}
			set
			{
				// The property may be set to null, in which case nothing is copied.
				this.m_blurObject = value;
				if (this.m_blurObject != null)
				{
					this.m_blurObject.Intensity = this.Intensity;
					this.m_blurObject.Weight = this.Weight;
				}
			}
		}

		/// <summary>
		/// Intensity
		/// </summary>
		public int Intensity
		{
			get
			{
				// Maps the scroll position to a blur level by integer division, for example
				// position 100 gives 6 and positions 0 to 14 give 0.
				return this.intensityScroll.Position / 15;
			}
			set
			{
				this.intensityScroll.Position = value * 15;
			}
		}

		/// <summary>
		/// Weight of the blur effect
		/// </summary>
		public int Weight
		{
			get
			{
				// Position 50 gives 6 and position 100 gives 12.
				return this.weightScroll.Position / 8;
			}
			set
			{
				this.weightScroll.Position = value * 8;
			}
		}

		/// <summary>
		/// Event handler for the apply button's click event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void applyBtn_Click(object sender, EventArgs e)
		{
			if (this.EffectApplyEvent != null)
			{
				// Subscribers apply the effect to the image before the preview is refreshed from
				// the updated image.
				this.EffectApplyEvent(this, e);
			}
			this.UpdatePreview();
		}

		/// <summary>
		/// Event handler for the intensity scroll's position changed event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void intensityScroll_PositionChanged(object sender,
			SkinScrollBar.PosChangedEventArgs args)
		{
			if (this.BlurObject != null)
			{
				// Both scroll handlers do nothing until SetWorkArea has created the Blur object.
				this.BlurObject.Intensity = this.Intensity;
				this.UpdatePreview();
			}
		}

		/// <summary>
		/// Event handler for the weight scroll's position changed event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void weightScroll_PositionChanged(object sender,
			SkinScrollBar.PosChangedEventArgs args)
		{
			if (this.BlurObject != null)
			{
				this.BlurObject.Weight = this.Weight - 7;
				this.UpdatePreview();
			}
		}

		/// <summary>
		/// Event handler for the preview image's mouse up event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void previewBox_MouseUp(object sender, MouseEventArgs e)
		{
			// A click on the preview rebuilds it from the work area's current state.
			if (this.m_workArea != null)
			{
				this.UpdatePreview();
			}
		}

		/// <summary>
		/// Effect apply event
		/// </summary>
		public event EffectEventHandler EffectApply
		{
			// Synchronized accessors lock on the instance while the delegate is combined or
			// removed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.EffectApplyEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.EffectApplyEvent -= value;
			}
		}

		/// <summary>
		/// Localizes the control
		/// </summary>
		/// <param name="localizer"></param>
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the default texts and skins unchanged.
				if (localizer == null)
					return;

				// One skin group takes its left, right and thumb images from the AlphaScroll,
				// HueScroll and ThumbScroll entries.
				SkinScrollBar.ScrollbarSkinGroups newSkinGroup = 
					new SkinScrollBar.ScrollbarSkinGroups();
				
				newSkinGroup.LeftNormalSkin = localizer.GetImage(
					XmlNodes.AlphaScroll, XmlAttributes.NormalSkin);
				newSkinGroup.LeftActiveSkin = localizer.GetImage(
					XmlNodes.AlphaScroll, XmlAttributes.ActiveSkin);
				newSkinGroup.LeftPressedSkin = localizer.GetImage(
					XmlNodes.AlphaScroll, XmlAttributes.PressedSkin);
				
				newSkinGroup.RightNormalSkin = localizer.GetImage(
					XmlNodes.HueScroll, XmlAttributes.NormalSkin);
				newSkinGroup.RightActiveSkin = localizer.GetImage(
					XmlNodes.HueScroll, XmlAttributes.ActiveSkin);
				newSkinGroup.RightPressedSkin = localizer.GetImage(
					XmlNodes.HueScroll, XmlAttributes.PressedSkin);
				
				newSkinGroup.ThumbNormalSkin = localizer.GetImage(
					XmlNodes.ThumbScroll, XmlAttributes.NormalSkin);
				newSkinGroup.ThumbActiveSkin = localizer.GetImage(
					XmlNodes.ThumbScroll, XmlAttributes.ActiveSkin);
				newSkinGroup.ThumbPressedSkin = localizer.GetImage(
					XmlNodes.ThumbScroll, XmlAttributes.PressedSkin);
				
				// Both scroll bars share the same skin group instance.
				this.intensityScroll.SkinGroup = this.weightScroll.SkinGroup = 
					newSkinGroup;

				// These tooltip texts are not shown as tooltips; the base Slider reads them on
				// mouse-enter and passes them to the form's hint display.
				toolTip.SetToolTip(this.intensityScroll,
					localizer.GetHint(XmlNodes.IntensityLabel));
				toolTip.SetToolTip(this.weightScroll,
					localizer.GetHint(XmlNodes.WeightLabel));
				toolTip.SetToolTip(this.applyBtn,
					localizer.GetHint(XmlNodes.ApplyFilterBtn));

				this.intensityLabel.Text = 
					localizer.GetString(XmlNodes.IntensityLabel);
				this.weightLabel.Text = 
					localizer.GetString(XmlNodes.WeightLabel);
				
				this.applyBtn.NormalSkin = localizer.GetImage(
					XmlNodes.ApplyFilterBtn, XmlAttributes.NormalSkin);
				this.applyBtn.ActiveSkin = localizer.GetImage(
					XmlNodes.ApplyFilterBtn, XmlAttributes.ActiveSkin);
				this.applyBtn.PressedSkin = localizer.GetImage(
					XmlNodes.ApplyFilterBtn, XmlAttributes.PressedSkin);
				this.applyBtn.Text = localizer.GetString(
					XmlNodes.ApplyFilterBtn);
			}
			catch (Exception localizeException)
			{
				throw localizeException;
			}
		}
	}
}
