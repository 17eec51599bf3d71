/*
 * Provides a wizard page whose three buttons put the shared tool manager into the location-changer
 * tool and pick which bind level (eyes, lips or ears) its binder works on. Three labels report
 * whether each position has been changed; they are refreshed when the page becomes visible and on
 * WorkArea bind-context and project-loaded events, which Load subscribes to. Localize swaps in
 * skins, texts, hints, the title, colour, font and a background taken from the grandparent
 * control. Next, Back, Finish and hiding the page all restore the Pointer tool, and Next first
 * asks for confirmation while any position is unset. Hovering a button shows its hint through the
 * form's hint area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;

using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.Tools;
using Bradanor.SA.IO;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Summary description for WizAssisEyesLips.
	/// </summary>
	public class WizAssisEyesLips : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		/// <summary>
		/// The three select buttons share the same mouse handlers and differ only in the bind level
		/// their Click handler sets.
		/// </summary>
		private Bradanor.SA.Gui.SkinButton selEyesBtn;
		private Bradanor.SA.Gui.SkinButton selLipsBtn;
		/// <summary>
		/// Stores the per-button hint strings set in Localize, which the mouse-enter handler reads
		/// back.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
		private Bradanor.SA.Gui.SkinLabel eyesLabel;
		private Bradanor.SA.Gui.SkinLabel lipsLabel;
		private Bradanor.SA.Gui.SkinButton selEarsBtn;
		private Bradanor.SA.Gui.SkinLabel earsLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public WizAssisEyesLips()
		{
			// The designer texts and skins set here stay in place until Localize replaces them.
			InitializeComponent();
			
			// These styles let the control paint itself in WM_PAINT only and accept a transparent
			// BackColor. UpdateStyles applies them.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			UpdateStyles();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the tooltip is registered in components; the child controls are disposed by the
			// base call through the Controls collection.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisEyesLips));
			this.selEyesBtn = new Bradanor.SA.Gui.SkinButton();
			this.selLipsBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.eyesLabel = new Bradanor.SA.Gui.SkinLabel();
			this.lipsLabel = new Bradanor.SA.Gui.SkinLabel();
			this.selEarsBtn = new Bradanor.SA.Gui.SkinButton();
			this.earsLabel = new Bradanor.SA.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.selEyesBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selLipsBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eyesLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lipsLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selEarsBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.earsLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// selEyesBtn
			// 
			this.selEyesBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.selEyesBtn.BackColor = System.Drawing.Color.Transparent;
			this.selEyesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selEyesBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selEyesBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.selEyesBtn.Location = new System.Drawing.Point(16, 216);
			this.selEyesBtn.LockResize = false;
			this.selEyesBtn.Name = "selEyesBtn";
			this.selEyesBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selEyesBtn.NormalSkin")));
			this.selEyesBtn.ShowShadow = false;
			this.selEyesBtn.Size = new System.Drawing.Size(194, 25);
			this.selEyesBtn.TabIndex = 3;
			this.selEyesBtn.Text = "Select eyes position";
			this.selEyesBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.selEyesBtn.Click += new System.EventHandler(this.selEyesBtn_Click);
			this.selEyesBtn.MouseEnter += new System.EventHandler(this.selEyesBtn_MouseEnter);
			this.selEyesBtn.MouseLeave += new System.EventHandler(this.selEyesBtn_MouseLeave);
			this.selEyesBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selEyesBtn_MouseDown);
			// 
			// selLipsBtn
			// 
			this.selLipsBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.selLipsBtn.BackColor = System.Drawing.Color.Transparent;
			this.selLipsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selLipsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selLipsBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.selLipsBtn.Location = new System.Drawing.Point(16, 280);
			this.selLipsBtn.LockResize = false;
			this.selLipsBtn.Name = "selLipsBtn";
			this.selLipsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selLipsBtn.NormalSkin")));
			this.selLipsBtn.ShowShadow = false;
			this.selLipsBtn.Size = new System.Drawing.Size(194, 25);
			this.selLipsBtn.TabIndex = 2;
			this.selLipsBtn.Text = "Select lips position";
			this.selLipsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.selLipsBtn.Click += new System.EventHandler(this.selLipsBtn_Click);
			this.selLipsBtn.MouseEnter += new System.EventHandler(this.selEyesBtn_MouseEnter);
			this.selLipsBtn.MouseLeave += new System.EventHandler(this.selEyesBtn_MouseLeave);
			this.selLipsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selEyesBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// eyesLabel
			// 
			this.eyesLabel.BackColor = System.Drawing.Color.Transparent;
			this.eyesLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.eyesLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.eyesLabel.Location = new System.Drawing.Point(8, 376);
			this.eyesLabel.Name = "eyesLabel";
			this.eyesLabel.Size = new System.Drawing.Size(224, 23);
			this.eyesLabel.TabIndex = 5;
			this.eyesLabel.Text = "Eyes position is not defined yet.";
			this.eyesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lipsLabel
			// 
			this.lipsLabel.BackColor = System.Drawing.Color.Transparent;
			this.lipsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lipsLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.lipsLabel.Location = new System.Drawing.Point(8, 408);
			this.lipsLabel.Name = "lipsLabel";
			this.lipsLabel.Size = new System.Drawing.Size(224, 23);
			this.lipsLabel.TabIndex = 0;
			this.lipsLabel.Text = "Lips position is not defined yet.";
			this.lipsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// selEarsBtn
			// 
			this.selEarsBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.selEarsBtn.BackColor = System.Drawing.Color.Transparent;
			this.selEarsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selEarsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selEarsBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.selEarsBtn.Location = new System.Drawing.Point(16, 336);
			this.selEarsBtn.LockResize = false;
			this.selEarsBtn.Name = "selEarsBtn";
			this.selEarsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selEarsBtn.NormalSkin")));
			this.selEarsBtn.ShowShadow = false;
			this.selEarsBtn.Size = new System.Drawing.Size(194, 25);
			this.selEarsBtn.TabIndex = 6;
			this.selEarsBtn.Text = "Select ears position";
			this.selEarsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.selEarsBtn.Click += new System.EventHandler(this.selEarsBtn_Click);
			this.selEarsBtn.MouseEnter += new System.EventHandler(this.selEyesBtn_MouseEnter);
			this.selEarsBtn.MouseLeave += new System.EventHandler(this.selEyesBtn_MouseLeave);
			this.selEarsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selEyesBtn_MouseDown);
			// 
			// earsLabel
			// 
			this.earsLabel.BackColor = System.Drawing.Color.Transparent;
			this.earsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.earsLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.earsLabel.Location = new System.Drawing.Point(8, 440);
			this.earsLabel.Name = "earsLabel";
			this.earsLabel.Size = new System.Drawing.Size(224, 23);
			this.earsLabel.TabIndex = 7;
			this.earsLabel.Text = "Ears position is not defined yet.";
			this.earsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WizAssisEyesLips
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.earsLabel);
			this.Controls.Add(this.selEarsBtn);
			this.Controls.Add(this.lipsLabel);
			this.Controls.Add(this.eyesLabel);
			this.Controls.Add(this.selEyesBtn);
			this.Controls.Add(this.selLipsBtn);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.Name = "WizAssisEyesLips";
			this.Size = new System.Drawing.Size(216, 472);
			this.VisibleChanged += new System.EventHandler(this.WizAssisEyesLips_VisibleChanged);
			this.Load += new System.EventHandler(this.WizAssisEyesLips_Load);
			((System.ComponentModel.ISupportInitialize)(this.selEyesBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selLipsBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eyesLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lipsLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selEarsBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.earsLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// With no background image the default background is painted; otherwise the image is tiled
		/// over DisplayRectangle.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if (this.BackgroundImage == null)
				base.OnPaintBackground(pe);
			else
			{
				// TileFlipXY mirrors alternate tiles.
				using (TextureBrush textureBrush = new TextureBrush(this.BackgroundImage , WrapMode.TileFlipXY))
				pe.Graphics.FillRectangle(textureBrush, this.DisplayRectangle);
			}

			// The page title is drawn here, centred at the top, as part of background painting. An
			// empty Text draws nothing.
			if ((this.Text != null) && (this.Text.Length > 0))
			{
				// DrawString wraps the title within the client width, so a long title continues on
				// lines below the top one.
				StringFormat stringFormat = new StringFormat();
				stringFormat.LineAlignment = StringAlignment.Near;
				stringFormat.Alignment = StringAlignment.Center;

				pe.Graphics.DrawString(this.Text, this.Font,
					new SolidBrush(this.ForeColor),
					this.ClientRectangle, stringFormat);
			}
		}

		#region ILocalizable members

		/// <summary>
		/// This exposes Text in the designer so the page title can be set there.
		/// </summary>
		[Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}


		public void Localize(Localizer localizer)
		{
			// Parent.Parent is read without a check, so Localize needs the page to sit at least
			// two levels deep in a control tree; exceptions from here or from the localizer reach
			// the caller.
			try
			{
				// With no localizer, the designer texts and skins stay in place.
				if (localizer == null)
					return;

				// The background is taken from the grandparent so this page's tiled background
				// matches its container.
				BackgroundImage = this.Parent.Parent.BackgroundImage;
				
				// Each button takes three skins from the same node, with the attribute choosing
				// the active or pressed variant and no attribute giving the normal one.
				selEyesBtn.NormalSkin = localizer.GetImage( XmlNodes.SelEyesBtn );
				selEyesBtn.ActiveSkin = localizer.GetImage( XmlNodes.SelEyesBtn, XmlAttributes.ActiveSkin );
				selEyesBtn.PressedSkin = localizer.GetImage( XmlNodes.SelEyesBtn, XmlAttributes.PressedSkin );

				selEyesBtn.Text = localizer.GetString( XmlNodes.SelEyesBtn );
				// The hint goes into the inactive tooltip, so it is shown only when the
				// mouse-enter handler passes it to the form.
				toolTip.SetToolTip(selEyesBtn, localizer.GetHint( XmlNodes.SelEyesBtn ));

				selLipsBtn.NormalSkin = localizer.GetImage( XmlNodes.SelLipsBtn );
				selLipsBtn.ActiveSkin = localizer.GetImage( XmlNodes.SelLipsBtn,XmlAttributes.ActiveSkin );
				selLipsBtn.PressedSkin = localizer.GetImage( XmlNodes.SelLipsBtn,XmlAttributes.PressedSkin );

				selLipsBtn.Text = localizer.GetString( XmlNodes.SelLipsBtn );
				toolTip.SetToolTip(selLipsBtn, localizer.GetHint( XmlNodes.SelLipsBtn ));

				selEarsBtn.NormalSkin = localizer.GetImage( XmlNodes.SelEarsBtn );
				selEarsBtn.ActiveSkin = localizer.GetImage( XmlNodes.SelEarsBtn,XmlAttributes.ActiveSkin );
				selEarsBtn.PressedSkin = localizer.GetImage( XmlNodes.SelEarsBtn,XmlAttributes.PressedSkin );
				selEarsBtn.Text = localizer.GetString( XmlNodes.SelEarsBtn );
				toolTip.SetToolTip(selEarsBtn, localizer.GetHint( XmlNodes.SelEarsBtn ));

				// Setting Text, ForeColor and Font changes the title that OnPaintBackground draws,
				// since it paints with these three properties.
				Text = localizer.GetString(XmlNodes.WizAssistantLabel);
				ForeColor = localizer.GetColor( XmlNodes.WizAssistPanel, XmlAttributes.Forecolor );
				Font = localizer.GetFont( XmlNodes.WizAssistPanel );
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}

		#endregion

		#region Event handlers

		private void selLipsBtn_Click(object sender, System.EventArgs e)
		{
			// Without layers there is nothing to bind, so the tool is left unchanged.
			if(!(WorkArea.Instance.HasLayers))
				return;
			// The tool is assigned only when it differs. ToolObject is read afterwards, so it
			// belongs to LocationChanger.
			if(ToolsManager.Instance.CurrentTool != Tool.LocationChanger)
				ToolsManager.Instance.CurrentTool = Tool.LocationChanger;
			// After the tool switch, ToolObject is expected to be the location changer's
			// WorkAreaBinder, and the bind level chosen here selects the position it binds.
			WorkAreaBinder wab = (ToolsManager.Instance.ToolObject) as WorkAreaBinder;
			wab.CurrentBindLevel = BindLevel.Lips;
		}

		/// <summary>
		/// Same steps as the lips handler, but selects the eyes bind level.
		/// </summary>
		private void selEyesBtn_Click(object sender, System.EventArgs e)
		{
			if(!(WorkArea.Instance.HasLayers))
				return;
			if(ToolsManager.Instance.CurrentTool != Tool.LocationChanger)
				ToolsManager.Instance.CurrentTool = Tool.LocationChanger;
			WorkAreaBinder wab = ToolsManager.Instance.ToolObject as WorkAreaBinder;
			wab.CurrentBindLevel = BindLevel.Eyes;
		}

		/// <summary>
		/// Same steps as the lips handler, but selects the ears bind level.
		/// </summary>
		private void selEarsBtn_Click(object sender, System.EventArgs e)
		{
			if(!(WorkArea.Instance.HasLayers))
				return;
			if(ToolsManager.Instance.CurrentTool != Tool.LocationChanger)
				ToolsManager.Instance.CurrentTool = Tool.LocationChanger;
			WorkAreaBinder wab = ToolsManager.Instance.ToolObject as WorkAreaBinder;
			wab.CurrentBindLevel = BindLevel.Ears;
		}
		#endregion

		#region Overrided members of IWizardPage
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			// Asks for confirmation only when at least one of the three positions is still unset.
			// Returning -1 after "No" keeps the wizard on this page. Any other path restores the
			// Pointer tool and returns 0 so the wizard can move on.
			if(	!(WorkArea.Instance.IsLipsPositionChanged && WorkArea.Instance.IsEyesPositionChanged && WorkArea.Instance.IsEarsPositionChanged )  )
			{
				// For example, with lips and eyes changed but ears not, the combined test is
				// false, so the prompt appears; Yes falls through to the Pointer tool and returns
				// 0.
				DialogResult dr = MessageShower.ShowConfirmYesNo1(WorkArea.Instance.Localizer.GetString(XmlNodes.LipsEyesEarsPosAreNotChanged));
				if(dr == DialogResult.No)
					return -1;
			}
			ToolsManager.Instance.CurrentTool = Tool.Pointer;
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			// Leaving by Back or Finish also restores the Pointer tool.
			ToolsManager.Instance.CurrentTool = Tool.Pointer;
			// Back always succeeds; no check is made on the positions.
			return 0;
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			ToolsManager.Instance.CurrentTool = Tool.Pointer;
			return 0;
		}

		/// <summary>
		/// Does nothing; the labels are refreshed by VisibleChanged and the WorkArea event handler
		/// instead.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}
		#endregion

		#region Private helper methods

		private void WizAssisEyesLips_VisibleChanged(object sender, System.EventArgs e)
		{
			// This is true only when the parent is an AnimationPanel that is not currently
			// animating. The labels are refreshed only then, and not while the panel is
			// mid-animation.
			bool animationIdle =(Parent is AnimationPanel) && !(Parent as AnimationPanel).IsAnimate;

			if(Visible)
			{
				// The DesignMode check keeps the designer from reaching the WorkArea and Localizer
				// singletons.
				if( animationIdle && !DesignMode )
				{
					// Each label gets one of two strings from the global Localizer.Instance,
					// picked by the matching WorkArea flag, not from the localizer passed to
					// Localize.
					if(WorkArea.Instance.IsLipsPositionChanged)
						lipsLabel.Text = Localizer.Instance.GetString(XmlNodes.LipsPositionChanged);
					else
						lipsLabel.Text = Localizer.Instance.GetString(XmlNodes.LipsPositionIsNotChanged);
					if(WorkArea.Instance.IsEyesPositionChanged)
						eyesLabel.Text = Localizer.Instance.GetString(XmlNodes.EyesPositionChanged);
					else
						eyesLabel.Text = Localizer.Instance.GetString(XmlNodes.EyesPositionIsNotChanged);
					if(WorkArea.Instance.IsEarsPositionChanged)
						earsLabel.Text = Localizer.Instance.GetString(XmlNodes.EarsPositionChanged);
					else
						earsLabel.Text = Localizer.Instance.GetString(XmlNodes.EarsPositionIsNotChanged);
				}
			}
	
			// Hiding the page by any route restores the Pointer tool, so the location changer
			// never stays active after leaving this step.
			if(!Visible && !DesignMode)
			{
				ToolsManager.Instance.CurrentTool = Tool.Pointer;
			}
		}

		/// <summary>
		/// Pressing any of the three buttons clears the hint that appeared when the mouse entered
		/// it.
		/// </summary>
		private void selEyesBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Form f = this.FindForm();
			if(f != null)
				(f as Bradanor.SA.Core.IActionNotify).HideHint();
		}

		/// <summary>
		/// This handler is shared by all three buttons. The text comes from toolTip, which is
		/// inactive, so its strings appear only through the form's hint area.
		/// </summary>
		private void selEyesBtn_MouseEnter(object sender, System.EventArgs e)
		{
			Form f = this.FindForm();
			if(f != null)
				(f as Bradanor.SA.Core.IActionNotify).ShowHint(toolTip.GetToolTip(sender as Control));
		}

		/// <summary>
		/// Leaving any of the three buttons clears the hint, pairing with the mouse-enter handler.
		/// </summary>
		private void selEyesBtn_MouseLeave(object sender, System.EventArgs e)
		{
			Form f = this.FindForm();
			if(f != null)
				(f as Bradanor.SA.Core.IActionNotify).HideHint();
		}

		/// <summary>
		/// The subscription happens only when a WorkArea instance exists at load time; otherwise
		/// the labels change only through VisibleChanged.
		/// </summary>
		private void WizAssisEyesLips_Load(object sender, System.EventArgs e)
		{
			if(WorkArea.Instance != null)
			{
				// Both events go to the same handler, so loading a project refreshes the labels
				// just as a bind change does.
				WorkArea.Instance.BindContextChanged +=new EventHandler(workArea_BindContextChanged);
				WorkArea.Instance.ProjectLoaded += new EventHandler(workArea_BindContextChanged);
			}
		}

		/// <summary>
		/// Uses the same label logic as VisibleChanged, but without the animation check, because it
		/// runs from WorkArea events rather than from a change in visibility.
		/// </summary>
		private void workArea_BindContextChanged(object sender, System.EventArgs e)
		{
			// Updates are skipped while hidden. VisibleChanged refreshes the labels when the page
			// is shown again.
			if(Visible)
			{
				WorkArea workArea = WorkArea.Instance;
				if(workArea.IsLipsPositionChanged)
					lipsLabel.Text = Localizer.Instance.GetString(XmlNodes.LipsPositionChanged);
				else
					lipsLabel.Text = Localizer.Instance.GetString(XmlNodes.LipsPositionIsNotChanged);
				if(workArea.IsEyesPositionChanged)
					eyesLabel.Text = Localizer.Instance.GetString(XmlNodes.EyesPositionChanged);
				else
					eyesLabel.Text = Localizer.Instance.GetString(XmlNodes.EyesPositionIsNotChanged);
				if(workArea.IsEarsPositionChanged)
					earsLabel.Text = Localizer.Instance.GetString(XmlNodes.EarsPositionChanged);
				else
					earsLabel.Text = Localizer.Instance.GetString(XmlNodes.EarsPositionIsNotChanged);
			}
		}
		#endregion		
	}
}
