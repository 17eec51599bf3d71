/*
 * Runs a step-by-step wizard in a side panel: page controls are stacked inside an animation panel,
 * and Back, Next, Cancel and Finish buttons step through them. On load the pages are put in order
 * by the AssistantPages values, only the start page is shown, and the pages that implement
 * IWizardPage are collected. Next and Back first call the visible page's handler, then move
 * NextActivePage, whose setter shows the page at that index and calls its OnPageSetActive. Cancel
 * and Finish both call OnWizardFinish on the visible page and raise CloseWizard, and hiding the
 * panel resets it to page 0.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Bradanor.SA.Gui;
using Bradanor.SA.IO;

namespace Bradanor.SA.Panels
{
	public class AssistantPanel : System.Windows.Forms.UserControl, ILocalizable, Core.IWizardSheet
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private SkinButton backBtn;
		private SkinButton nextBtn;
		private SkinButton cancelBtn;
		private AnimationPanel animationPanel;
		private WizAssisStart wizAssisStart;
		private WizAssisPicture wizAssisPicture;
		private WizAssisEyesLips wizAssisEyesLips;
		private WizAssisSex wizAssisSex;
		private WizAssisHairType wizAssisHairType;
		private WizAssisStyleType wizAssisStyleType;
		private Core.WorkArea workArea;
		/// <summary>
		/// Index into animationPanel.Controls of the page to show; change it only through
		/// NextActivePage so that the page switch runs.
		/// </summary>
		private int m_nNextActivePage = 0;
		private WizAssisFinish wizAssisFinish;
		private SkinButton finishBtn;
		private System.Windows.Forms.ToolTip toolTip;
		private WizAssisFaceType wizAssisFaceType;
		/// <summary>
		/// Filled on Load with the animation panel's IWizardPage children in their final child
		/// order, and exposed through Pages.
		/// </summary>
		private ArrayList m_pagesCollection;

		public delegate void CloseWizardHandler(object sender, System.EventArgs e);

		public AssistantPanel(Core.WorkArea workArea)
		{
			InitializeComponent();

			this.workArea = workArea;

			// Double buffering with user paint keeps the tiled background drawn in
			// OnPaintBackground from flickering on repaint.
			SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
			UpdateStyles();

			m_pagesCollection = new ArrayList();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssistantPanel));
			this.backBtn = new Bradanor.SA.Gui.SkinButton();
			this.nextBtn = new Bradanor.SA.Gui.SkinButton();
			this.cancelBtn = new Bradanor.SA.Gui.SkinButton();
			this.animationPanel = new Bradanor.SA.Gui.AnimationPanel();
			this.wizAssisFinish = new Bradanor.SA.Panels.WizAssisFinish();
			this.wizAssisSex = new Bradanor.SA.Panels.WizAssisSex();
			this.wizAssisEyesLips = new Bradanor.SA.Panels.WizAssisEyesLips();
			this.wizAssisStart = new Bradanor.SA.Panels.WizAssisStart();
			this.wizAssisPicture = new Bradanor.SA.Panels.WizAssisPicture();
			this.wizAssisStyleType = new Bradanor.SA.Panels.WizAssisStyleType();
			this.wizAssisHairType = new Bradanor.SA.Panels.WizAssisHairType();
			this.wizAssisFaceType = new Bradanor.SA.Panels.WizAssisFaceType();
			this.finishBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.backBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nextBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			this.animationPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.finishBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// backBtn
			// 
			this.backBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.backBtn.BackColor = System.Drawing.Color.Transparent;
			this.backBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.backBtn.Enabled = false;
			this.backBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.backBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.backBtn.Location = new System.Drawing.Point(8, 494);
			this.backBtn.LockResize = false;
			this.backBtn.Name = "backBtn";
			this.backBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("backBtn.NormalSkin")));
			this.backBtn.ShowShadow = false;
			this.backBtn.Size = new System.Drawing.Size(97, 30);
			this.backBtn.TabIndex = 0;
			this.backBtn.Text = "Back";
			this.backBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.backBtn.TextOffset = -15;
			this.backBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
			this.backBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.backBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.backBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// nextBtn
			// 
			this.nextBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.nextBtn.BackColor = System.Drawing.Color.Transparent;
			this.nextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.nextBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.nextBtn.Location = new System.Drawing.Point(103, 494);
			this.nextBtn.LockResize = false;
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("nextBtn.NormalSkin")));
			this.nextBtn.ShowShadow = false;
			this.nextBtn.Size = new System.Drawing.Size(97, 30);
			this.nextBtn.TabIndex = 1;
			this.nextBtn.Text = "Next";
			this.nextBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nextBtn.TextOffset = 15;
			this.nextBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			this.nextBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.nextBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.nextBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.cancelBtn.Location = new System.Drawing.Point(8, 524);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.Size = new System.Drawing.Size(194, 25);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			this.cancelBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.cancelBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.animationPanel.Controls.Add(this.wizAssisFinish);
			this.animationPanel.Controls.Add(this.wizAssisSex);
			this.animationPanel.Controls.Add(this.wizAssisEyesLips);
			this.animationPanel.Controls.Add(this.wizAssisStart);
			this.animationPanel.Controls.Add(this.wizAssisPicture);
			this.animationPanel.Controls.Add(this.wizAssisStyleType);
			this.animationPanel.Controls.Add(this.wizAssisHairType);
			this.animationPanel.Controls.Add(this.wizAssisFaceType);
			this.animationPanel.Location = new System.Drawing.Point(0, 0);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(208, 488);
			this.animationPanel.TabIndex = 3;
			// 
			// wizAssisFinish
			// 
			this.wizAssisFinish.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisFinish.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisFinish.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.wizAssisFinish.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.wizAssisFinish.Location = new System.Drawing.Point(0, 0);
			this.wizAssisFinish.Name = "wizAssisFinish";
			this.wizAssisFinish.Size = new System.Drawing.Size(208, 488);
			this.wizAssisFinish.TabIndex = 4;
			// 
			// wizAssisSex
			// 
			this.wizAssisSex.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisSex.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisSex.Location = new System.Drawing.Point(0, 0);
			this.wizAssisSex.Name = "wizAssisSex";
			this.wizAssisSex.Size = new System.Drawing.Size(208, 488);
			this.wizAssisSex.TabIndex = 3;
			// 
			// wizAssisEyesLips
			// 
			this.wizAssisEyesLips.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisEyesLips.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisEyesLips.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.wizAssisEyesLips.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.wizAssisEyesLips.Location = new System.Drawing.Point(0, 0);
			this.wizAssisEyesLips.Name = "wizAssisEyesLips";
			this.wizAssisEyesLips.Size = new System.Drawing.Size(208, 488);
			this.wizAssisEyesLips.TabIndex = 2;
			// 
			// wizAssisStart
			// 
			this.wizAssisStart.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisStart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.wizAssisStart.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.wizAssisStart.Location = new System.Drawing.Point(0, 0);
			this.wizAssisStart.Name = "wizAssisStart";
			this.wizAssisStart.Size = new System.Drawing.Size(208, 488);
			this.wizAssisStart.TabIndex = 0;
			// 
			// wizAssisPicture
			// 
			this.wizAssisPicture.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisPicture.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.wizAssisPicture.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.wizAssisPicture.Location = new System.Drawing.Point(0, 0);
			this.wizAssisPicture.Name = "wizAssisPicture";
			this.wizAssisPicture.Size = new System.Drawing.Size(208, 488);
			this.wizAssisPicture.TabIndex = 1;
			// 
			// wizAssisStyleType
			// 
			this.wizAssisStyleType.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisStyleType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisStyleType.Location = new System.Drawing.Point(0, 0);
			this.wizAssisStyleType.Name = "wizAssisStyleType";
			this.wizAssisStyleType.Size = new System.Drawing.Size(208, 488);
			this.wizAssisStyleType.TabIndex = 7;
			// 
			// wizAssisHairType
			// 
			this.wizAssisHairType.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisHairType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisHairType.Location = new System.Drawing.Point(0, 0);
			this.wizAssisHairType.Name = "wizAssisHairType";
			this.wizAssisHairType.Size = new System.Drawing.Size(208, 488);
			this.wizAssisHairType.TabIndex = 4;
			// 
			// wizAssisFaceType
			// 
			this.wizAssisFaceType.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizAssisFaceType.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisFaceType.Location = new System.Drawing.Point(0, 0);
			this.wizAssisFaceType.Name = "wizAssisFaceType";
			this.wizAssisFaceType.Size = new System.Drawing.Size(208, 488);
			this.wizAssisFaceType.TabIndex = 8;
			// 
			// finishBtn
			// 
			this.finishBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.finishBtn.BackColor = System.Drawing.Color.Transparent;
			this.finishBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.finishBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.finishBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.finishBtn.Location = new System.Drawing.Point(8, 496);
			this.finishBtn.LockResize = false;
			this.finishBtn.Name = "finishBtn";
			this.finishBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("finishBtn.NormalSkin")));
			this.finishBtn.ShowShadow = false;
			this.finishBtn.Size = new System.Drawing.Size(194, 25);
			this.finishBtn.TabIndex = 5;
			this.finishBtn.Text = "Finish";
			this.finishBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.finishBtn.Visible = false;
			this.finishBtn.Click += new System.EventHandler(this.finishBtn_Click);
			this.finishBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.finishBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.finishBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// AssistantPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.Controls.Add(this.finishBtn);
			this.Controls.Add(this.animationPanel);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.nextBtn);
			this.Controls.Add(this.backBtn);
			this.Name = "AssistantPanel";
			this.Size = new System.Drawing.Size(208, 552);
			this.VisibleChanged += new System.EventHandler(this.AssistantPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.AssistantPanel_Load);
			((System.ComponentModel.ISupportInitialize)(this.backBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nextBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			this.animationPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.finishBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void Localize(Localizer localizer)
		{
			try
			{
				if (localizer == null)
					return;

				this.BackgroundImage = localizer.GetImage(XmlNodes.Base, XmlAttributes.Background);
				localizer.Description = localizer.GetString(XmlNodes.Description);

				this.BackgroundImage = localizer.GetImage(XmlNodes.Base, XmlAttributes.Background);

				// The foreach casts every child of the animation panel to ILocalizable, so each
				// hosted page localizes itself.
				foreach (ILocalizable ctrl in animationPanel.Controls)
					ctrl.Localize(localizer);

				backBtn.NormalSkin = localizer.GetImage(XmlNodes.Back);
				backBtn.ActiveSkin = localizer.GetImage(XmlNodes.Back, XmlAttributes.Active);
				backBtn.PressedSkin = localizer.GetImage(XmlNodes.Back, XmlAttributes.Pressed);
				backBtn.Text = localizer.GetString(XmlNodes.Back);

				nextBtn.NormalSkin = localizer.GetImage(XmlNodes.Next);
				nextBtn.ActiveSkin = localizer.GetImage(XmlNodes.Next, XmlAttributes.Active);
				nextBtn.PressedSkin = localizer.GetImage(XmlNodes.Next, XmlAttributes.Pressed);
				nextBtn.Text = localizer.GetString(XmlNodes.Next);

				cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.Cancel);
				cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.Cancel, XmlAttributes.Active);
				cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.Cancel, XmlAttributes.Pressed);
				cancelBtn.Text = localizer.GetString(XmlNodes.Cancel);

				finishBtn.NormalSkin = localizer.GetImage(XmlNodes.Finish);
				finishBtn.ActiveSkin = localizer.GetImage(XmlNodes.Finish, XmlAttributes.Active);
				finishBtn.PressedSkin = localizer.GetImage(XmlNodes.Finish, XmlAttributes.Pressed);
				finishBtn.Text = localizer.GetString(XmlNodes.Finish);

				// The tooltip texts matter even though the tooltip is inactive: the mouse-enter
				// handler sends them to the parent form as hint text.
				toolTip.SetToolTip(backBtn, localizer.GetString(XmlNodes.Back));
				toolTip.SetToolTip(nextBtn, localizer.GetString(XmlNodes.Next));
				toolTip.SetToolTip(cancelBtn, localizer.GetString(XmlNodes.Cancel));
				toolTip.SetToolTip(finishBtn, localizer.GetString(XmlNodes.Finish));
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pe)
		{
			if (this.BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}

			// TileFlipXY mirrors alternate tiles, so the tile edges meet without seams; the brush
			// is disposed after the single fill.
			using (TextureBrush texture = new TextureBrush(this.BackgroundImage, System.Drawing.Drawing2D.WrapMode.TileFlipXY))
			{
				pe.Graphics.FillRectangle(texture, this.DisplayRectangle);
			}
		}

		#region Pages handling
		private void HideAllPages()
		{
			foreach(Control ctrl in animationPanel.Controls)
				ctrl.Hide();
		}

		public void SetPage(Control wizPage, AssistantPages pos)
		{
			// The child index set here is the page index that NextActivePage, IndexOf and
			// animationPanel.Show all use.
			animationPanel.Controls.SetChildIndex(wizPage, (int)pos);
		}

		
		#endregion

		#region Event handlers
		private void AssistantPanel_Load(object sender, System.EventArgs e)
		{
			// Control position in pages collection and display

			HideAllPages();
			// SetChildIndex shifts the other children, so these calls run in sequence, each
			// placing one page at its AssistantPages index.
			SetPage(wizAssisStart,AssistantPages.StartPage);
			SetPage(wizAssisPicture,AssistantPages.PicturePage);
			SetPage(wizAssisEyesLips,AssistantPages.EyesLipsPage);
			SetPage(wizAssisSex,AssistantPages.SexPage);
			SetPage(wizAssisStyleType, AssistantPages.SelectStyle);
			SetPage(wizAssisHairType,AssistantPages.SelectHairType);
			SetPage(wizAssisFaceType, AssistantPages.FaceOptions);
			SetPage(wizAssisFinish, AssistantPages.FinishPage);

			wizAssisStart.BringToFront();
			wizAssisStart.Show();

			// The pages are collected after reordering, so Pages follows navigation order.
			foreach(Control ctrl in animationPanel.Controls)
				if (ctrl is Core.IWizardPage)
					m_pagesCollection.Add(ctrl);

			// Finish takes Cancel's exact bounds, so the two buttons swap in the same spot at the
			// last page.
			finishBtn.Bounds = cancelBtn.Bounds;
		}

		/// <summary>
		/// Returns the first visible child in index order, or null when none is visible.
		/// </summary>
		private Control GetVisiblePage()
		{
			foreach (Control page in animationPanel.Controls)
				if (page.Visible)
					return page;
			return null;
		}

		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			Form frmParent = FindForm();
			if (frmParent != null)
				((SA.Core.IActionNotify)frmParent).SwitchView((int)SA.Panels.TopPanelView.WorkAreaView);

			Control visiblePage = GetVisiblePage();
			if (visiblePage == null)
				return;

			int action;
			if (visiblePage is Core.IWizardPage)
			{
				action = ((Core.IWizardPage)visiblePage).OnWizardNext(this);
				// A result of -1 from the page keeps the wizard on the current page with no button
				// changes.
				if (action == -1)
					return;
			}

			int visiblePageIndex = animationPanel.Controls.IndexOf(visiblePage);

			// The wizard only steps forward when NextActivePage still equals the visible index; if
			// OnWizardNext moved it elsewhere through this panel, that jump is kept.
			if (Math.Abs(NextActivePage-visiblePageIndex) == 0)
				NextActivePage = visiblePageIndex + 1;

			backBtn.Enabled = true;
			// With eight pages, reaching index 7 gives 7 < 7, which is false, so Next is disabled
			// and Finish replaces Cancel.
			nextBtn.Enabled = NextActivePage < animationPanel.Controls.Count - 1;

			if (!nextBtn.Enabled)
			{
				cancelBtn.Hide();
				finishBtn.Show();
			}
		}
		#endregion

		private void backBtn_Click(object sender, System.EventArgs e)
		{
			Control visiblePage = GetVisiblePage();
			if (visiblePage == null)
				return;

			int visiblePageIndex = animationPanel.Controls.IndexOf(visiblePage);

			if (visiblePage is Core.IWizardPage)
				((Core.IWizardPage)visiblePage).OnWizardBack(this);

			// Mirrors Next: the wizard steps back one page unless OnWizardBack already chose
			// another index.
			if (Math.Abs(NextActivePage-visiblePageIndex) == 0)
				NextActivePage = visiblePageIndex - 1;

			// Back stays enabled only while the target index is above the first page.
			backBtn.Enabled = NextActivePage > 0;
			nextBtn.Enabled = true;

			cancelBtn.Show();
			finishBtn.Hide();
		}

		private void OnNextActivePageChanged()
		{
			// An index out of range switches nothing and calls no page.
			if (this.NextActivePage >= 0 && this.NextActivePage < animationPanel.Controls.Count)
			{
				Core.IWizardPage page = animationPanel.Controls[NextActivePage] as SA.Core.IWizardPage;

				// A global option chooses between the animated and the plain page switch.
				if (OptionsPanel.Instance.GradientSwitchFlag)
					this.animationPanel.ShowAndAnimate(NextActivePage);
				else
					this.animationPanel.Show(NextActivePage);

				page.OnPageSetActive(this);
			}
		}

		private void AssistantPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// Resetting when hidden makes the next opening start on page 0; the setter switches
			// pages only if the index was not already 0.
			if (!this.Visible)
			{
				this.backBtn.Enabled = false;
				this.nextBtn.Enabled = true;
				NextActivePage = 0;
				finishBtn.Hide();
				cancelBtn.Show();
			}
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			Form frmParent = FindForm();
			if (frmParent != null)
				((SA.Core.IActionNotify)frmParent).SwitchView((int)SA.Panels.TopPanelView.WorkAreaView);

			// Cancel and Finish share the same close path, so the visible page's OnWizardFinish
			// runs in both cases.
			OnCloseWizardEvent(new System.EventArgs());
		}

		private void finishBtn_Click(object sender, System.EventArgs e)
		{
			Form frmParent = FindForm();
			if (frmParent != null)
				((SA.Core.IActionNotify)frmParent).SwitchView((int)SA.Panels.TopPanelView.WorkAreaView);

			OnCloseWizardEvent(new System.EventArgs());
		}

		#region Internal properties

		public int NextActivePage
		{
			// Runs the change handler only on a real change; assigning the current index does
			// nothing.
			set { if (this.m_nNextActivePage != value) { this.m_nNextActivePage = value; OnNextActivePageChanged(); } }
			get { return this.m_nNextActivePage; }
		}

		public ArrayList Pages
		{
			get { return m_pagesCollection; }
		}

		#endregion

		#region Close wizard event staff
		public event CloseWizardHandler CloseWizard;

		/// <summary>
		/// Close event handler
		/// </summary>
		protected virtual void OnCloseWizardEvent(System.EventArgs e)
		{
			// The visible page is notified before the CloseWizard subscribers.
			Control activePage = GetVisiblePage();
			if (activePage is Core.IWizardPage)
				((Core.IWizardPage)activePage).OnWizardFinish(this);

			if (CloseWizard != null)
				CloseWizard(this, e);
		}
		#endregion

		#region Hint handling
		private void nextBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			((SA.Core.IActionNotify)FindForm()).HideHint();
		}

		/// <summary>
		/// Sends the sender's tooltip text, set in Localize, to the parent form's hint display.
		/// </summary>
		private void nextBtn_MouseEnter(object sender, System.EventArgs e)
		{
			((SA.Core.IActionNotify)FindForm()).ShowHint(this.toolTip.GetToolTip(sender as Control));
		}

		private void nextBtn_MouseLeave(object sender, System.EventArgs e)
		{
			((SA.Core.IActionNotify)FindForm()).HideHint();
		}
		#endregion
	}
}
