/*
 * Hosts a three-page print wizard as a skinned user control, with the pages stacked in an
 * animation panel and Previous, Next, Cancel and Finish buttons beneath them. The current page
 * index in NextActivePage is the shared state. Setting it to a new value, whether from the button
 * handlers or from a page's own callback, activates the page, shows it, resizes the grandparent
 * panel and updates which buttons are enabled. Load must run before navigation because it fixes
 * the page order and fills Pages. Finish and Cancel both raise CloseWizard. Localize loads skins,
 * texts and hints, and hovering a button forwards its hint to a host form that implements
 * IActionNotify.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;

namespace Bradanor.SA.Print
{
	/// <summary>
	/// Pages reach back into the wizard through the IWizardSheet members, Pages and NextActivePage,
	/// that this class implements.
	/// </summary>
	public class PrintWizard : System.Windows.Forms.UserControl, ILocalizable, IWizardSheet
	{
		private Bradanor.SA.Gui.GradientPanel gradientPanel;
		private Bradanor.SA.Gui.SkinButton nextBtn;
		private Bradanor.SA.Gui.SkinButton prevBtn;
		private Bradanor.SA.Gui.AnimationPanel animationPanel;
		private WizPrintStartPage	wizPrintStartPage;
		private WizPrintOptionsPage	wizPrintOptionsPage;
		private WizPrintTemplate	wizPrintTemplatePage;
		private Bradanor.SA.Gui.SkinButton cancelBtn;
		private Bradanor.SA.Gui.SkinButton finishBtn;
		/// <summary>
		/// Index into animationPanel.Controls of the page being shown; it starts at 0, the start
		/// page.
		/// </summary>
		private int m_nNextActivePage;
		/// <summary>
		/// Filled once in PrintWizard_Load, in the panel's child-index order.
		/// </summary>
		private ArrayList m_pagesCollection;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Read on each page change to choose between ShowAndAnimate and Show.
		/// </summary>
		private bool m_bAnimation = true;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public PrintWizard()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			// Enable the double buffering on this control 
			this.SetStyle( ControlStyles.DoubleBuffer | ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint, true);
			// Applies the new styles at once instead of waiting for the handle to be recreated.
			this.UpdateStyles();

			// Stays empty until Load runs.
			m_pagesCollection = new ArrayList();
			m_bAnimation = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintWizard));
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.cancelBtn = new Bradanor.SA.Gui.SkinButton();
			this.finishBtn = new Bradanor.SA.Gui.SkinButton();
			this.animationPanel = new Bradanor.SA.Gui.AnimationPanel();
			this.wizPrintOptionsPage = new WizPrintOptionsPage();
			this.wizPrintTemplatePage = new WizPrintTemplate();
			this.wizPrintStartPage = new WizPrintStartPage();
			this.nextBtn = new Bradanor.SA.Gui.SkinButton();
			this.prevBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.finishBtn)).BeginInit();
			this.animationPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nextBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prevBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gradientPanel.Caption = null;
			this.gradientPanel.CenterBackground = false;
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.Controls.Add(this.finishBtn);
			this.gradientPanel.Controls.Add(this.animationPanel);
			this.gradientPanel.Controls.Add(this.nextBtn);
			this.gradientPanel.Controls.Add(this.prevBtn);
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(232, 610);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.cancelBtn.Location = new System.Drawing.Point(21, 584);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.Size = new System.Drawing.Size(192, 24);
			this.cancelBtn.TabIndex = 9;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			this.cancelBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.cancelBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// finishBtn
			// 
			this.finishBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.finishBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.finishBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.finishBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.finishBtn.Location = new System.Drawing.Point(20, 583);
			this.finishBtn.LockResize = false;
			this.finishBtn.Name = "finishBtn";
			this.finishBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("finishBtn.NormalSkin")));
			this.finishBtn.ShowShadow = false;
			this.finishBtn.Size = new System.Drawing.Size(192, 24);
			this.finishBtn.TabIndex = 10;
			this.finishBtn.Text = "Finish";
			this.finishBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.finishBtn.Visible = false;
			this.finishBtn.Click += new System.EventHandler(this.finishBtn_Click);
			this.finishBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.finishBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.finishBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.animationPanel.Controls.Add(this.wizPrintOptionsPage);
			this.animationPanel.Controls.Add(this.wizPrintTemplatePage);
			this.animationPanel.Controls.Add(this.wizPrintStartPage);
			this.animationPanel.Location = new System.Drawing.Point(0, 8);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(232, 538);
			this.animationPanel.TabIndex = 8;
			// 
			// wizPrintOptionsPage
			// 
			this.wizPrintOptionsPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizPrintOptionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizPrintOptionsPage.Location = new System.Drawing.Point(0, 0);
			this.wizPrintOptionsPage.Name = "wizPrintOptionsPage";
			this.wizPrintOptionsPage.Size = new System.Drawing.Size(232, 538);
			this.wizPrintOptionsPage.TabIndex = 11;
			this.wizPrintOptionsPage.WorkArea = null;
			// 
			// wizPrintTemplatePage
			// 
			this.wizPrintTemplatePage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizPrintTemplatePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizPrintTemplatePage.Location = new System.Drawing.Point(0, 0);
			this.wizPrintTemplatePage.Name = "wizPrintTemplatePage";
			this.wizPrintTemplatePage.PrintDocument = null;
			this.wizPrintTemplatePage.SelectedSize = new System.Drawing.Size(0, 0);
			this.wizPrintTemplatePage.Size = new System.Drawing.Size(232, 538);
			this.wizPrintTemplatePage.TabIndex = 13;
			// 
			// wizPrintStartPage
			// 
			this.wizPrintStartPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.wizPrintStartPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizPrintStartPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.wizPrintStartPage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.wizPrintStartPage.Location = new System.Drawing.Point(0, 0);
			this.wizPrintStartPage.Name = "wizPrintStartPage";
			this.wizPrintStartPage.Size = new System.Drawing.Size(232, 538);
			this.wizPrintStartPage.TabIndex = 10;
			// 
			// nextBtn
			// 
			this.nextBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.nextBtn.BackColor = System.Drawing.Color.Transparent;
			this.nextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.nextBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.nextBtn.Location = new System.Drawing.Point(117, 552);
			this.nextBtn.LockResize = false;
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("nextBtn.NormalSkin")));
			this.nextBtn.ShowShadow = false;
			this.nextBtn.Size = new System.Drawing.Size(97, 30);
			this.nextBtn.TabIndex = 6;
			this.nextBtn.Text = "Next";
			this.nextBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.nextBtn.TextOffset = 15;
			this.nextBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			this.nextBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.nextBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.nextBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// prevBtn
			// 
			this.prevBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.prevBtn.BackColor = System.Drawing.Color.Transparent;
			this.prevBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prevBtn.Enabled = false;
			this.prevBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.prevBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.prevBtn.Location = new System.Drawing.Point(20, 552);
			this.prevBtn.LockResize = false;
			this.prevBtn.Name = "prevBtn";
			this.prevBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("prevBtn.NormalSkin")));
			this.prevBtn.ShowShadow = false;
			this.prevBtn.Size = new System.Drawing.Size(97, 30);
			this.prevBtn.TabIndex = 5;
			this.prevBtn.Text = "Previous";
			this.prevBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.prevBtn.TextOffset = -15;
			this.prevBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.prevBtn.Click += new System.EventHandler(this.prevBtn_Click);
			this.prevBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.prevBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.prevBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// PrintWizard
			// 
			this.Controls.Add(this.gradientPanel);
			this.Name = "PrintWizard";
			this.Size = new System.Drawing.Size(232, 610);
			this.Load += new System.EventHandler(this.PrintWizard_Load);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.finishBtn)).EndInit();
			this.animationPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nextBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prevBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A page's child index in animationPanel.Controls is its wizard position. NextActivePage,
		/// ShowAndAnimate and Show all address pages by this index, so the enum values must match
		/// the order the pages are meant to run in.
		/// </summary>
		public void SetPage(Control wizPage, PrintWizardPages pos)
		{
			animationPanel.Controls.SetChildIndex(wizPage, (Int32)pos);
		}	
		
		private void PrintWizard_Load(object sender, System.EventArgs e)
		{
			// Hides every child of the panel, so the start page shown next is the only visible one
			// and GetVisiblePage finds it.
			HideAllPages();
			
			wizPrintStartPage.BringToFront();
			wizPrintStartPage.Show();

			// BringToFront moved the start page to index 0. These calls then fix the final order
			// before Pages is filled, so Pages follows the same indexes.
			SetPage(wizPrintStartPage, PrintWizardPages.Start);
			SetPage(wizPrintOptionsPage, PrintWizardPages.Options);
			SetPage(wizPrintTemplatePage, PrintWizardPages.Templates);

			// Walks the children in the index order just set, so Pages[i] matches NextActivePage i
			// when every child is a page.
			foreach(Control ctrl in animationPanel.Controls)
			{
				// Only controls implementing IWizardPage go into Pages.
				if(ctrl is IWizardPage)
				{
					m_pagesCollection.Add(ctrl);
				}
			}
			// Finish sits in Cancel's slot. Only one of the two is shown at a time, and they swap
			// when the last page is reached or left.
			finishBtn.Bounds = cancelBtn.Bounds;
		}
		
		private void HideAllPages()
		{

			foreach(Control ctrl in animationPanel.Controls)
			{
				ctrl.Hide();
			}
		}

		/// <summary>
		/// Both button handlers use this to find the current page, which relies on exactly one page
		/// being visible at a time.
		/// </summary>
		private Control GetVisiblePage()
		{
			// This returns the first visible child in index order, or null when every page is
			// hidden.
			foreach(Control ctrl in animationPanel.Controls)
			{
				if(ctrl.Visible)
				{
					return ctrl;
				}
			}
			return null;
		}

		/// <summary>
		/// From the start page (index 0, NextActivePage 0) a click sets NextActivePage to 1, which
		/// shows Options, and Next stays enabled because 1 &lt; 2. From Options the value becomes
		/// 2, which disables Next, so Finish replaces Cancel in that same click.
		/// </summary>
		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			Control		visiblePage = GetVisiblePage();
			
			if(visiblePage == null)
			{
				return;
			}

			Int32 nWizardNextPage;

			if(visiblePage is IWizardPage )
			{
				nWizardNextPage = ((IWizardPage)visiblePage).OnWizardNext(this);
				// A return of -1 means the page refuses to leave, so nothing changes.
				if(nWizardNextPage == -1)
				{
					return;
				}
			}
	
			// The page's position is read after OnWizardNext, so a page that reorders nothing
			// still yields its own index.
			Int32 nVisiblePage = animationPanel.Controls.IndexOf(visiblePage);
			
			// A page's OnWizardNext may already have set NextActivePage itself. In that case the
			// value differs from the visible index and the default step of +1 is skipped.
			if(Math.Abs(this.NextActivePage - nVisiblePage) == 0)
			{
				NextActivePage = nVisiblePage + 1;
			}

			// nextBtn is disabled once the last index is reached, which is the moment Finish
			// replaces Cancel.
			if(!this.nextBtn.Enabled)
			{
				cancelBtn.Hide();
				finishBtn.Show();
				// Mono lays out only visible anchored controls, so once shown Finish takes Cancel's
				// slot as it is now.
				finishBtn.Bounds = cancelBtn.Bounds;
			}
		}

		/// <summary>
		/// Unlike Next, the page cannot veto going back; the step runs whatever OnWizardBack does.
		/// </summary>
		private void prevBtn_Click(object sender, System.EventArgs e)
		{
			Control		visiblePage = GetVisiblePage();
			
			if(visiblePage == null)
			{
				return;
			}
					
			Int32 nVisiblePage = animationPanel.Controls.IndexOf(visiblePage);

			if(visiblePage is IWizardPage )
			{
				((IWizardPage)visiblePage).OnWizardBack(this);
			}
	
			// As with Next, a page may redirect in OnWizardBack, and then the default step of -1
			// is skipped.
			if(Math.Abs(this.NextActivePage - nVisiblePage) == 0)
			{
				NextActivePage = nVisiblePage - 1;
			}

			// After stepping back the wizard is no longer on the last page, so Cancel returns in
			// Finish's place.
			cancelBtn.Show();
			finishBtn.Hide();
		}

		#region Properties

		/// <summary>
		/// Hidden from the designer's property grid; the value is write-only and goes straight to
		/// the options page.
		/// </summary>
		[Browsable(false)]
		public WorkArea WorkArea
		{
			set
			{
				wizPrintOptionsPage.WorkArea = value;
			}
		}

		#endregion Properties

		#region ILocalizable members

		/// <summary>
		/// Needs a parent, whose background image is copied onto this control and its panel.
		/// </summary>
		public void  Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves all texts and images unchanged.
				if (localizer == null)
				{
					return;
				}
	
				// The control and its panel take the parent's background, so the skin matches the
				// host.
				this.BackgroundImage = gradientPanel.TextureImage = Parent.BackgroundImage;
				
				// Pages localize themselves before the buttons are reskinned.
				wizPrintStartPage.Localize(localizer);
				wizPrintOptionsPage.Localize(localizer);
				wizPrintTemplatePage.Localize(localizer);
				
				prevBtn.NormalSkin = localizer.GetImage(XmlNodes.WizPrevButton, XmlAttributes.WizButtonNormalSkin);
				prevBtn.ActiveSkin = localizer.GetImage(XmlNodes.WizPrevButton, XmlAttributes.WizButtonActiveSkin);
				prevBtn.PressedSkin = localizer.GetImage(XmlNodes.WizPrevButton, XmlAttributes.WizButtonPressSkin);
				
				prevBtn.Text = localizer.GetString(XmlNodes.WizPrevButton);

				nextBtn.NormalSkin = localizer.GetImage(XmlNodes.WizNextButton, XmlAttributes.WizButtonNormalSkin);
				nextBtn.ActiveSkin = localizer.GetImage(XmlNodes.WizNextButton, XmlAttributes.WizButtonActiveSkin);
				nextBtn.PressedSkin = localizer.GetImage(XmlNodes.WizNextButton, XmlAttributes.WizButtonPressSkin);
				
				nextBtn.Text = localizer.GetString(XmlNodes.WizNextButton);

				finishBtn.NormalSkin = localizer.GetImage(XmlNodes.WizFinishButton, XmlAttributes.WizButtonNormalSkin);
				finishBtn.ActiveSkin = localizer.GetImage(XmlNodes.WizFinishButton, XmlAttributes.WizButtonActiveSkin);
				finishBtn.PressedSkin = localizer.GetImage(XmlNodes.WizFinishButton, XmlAttributes.WizButtonPressSkin);
				
				finishBtn.Text = localizer.GetString(XmlNodes.WizFinishButton);

				cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.WizCancelButton, XmlAttributes.WizButtonNormalSkin);
				cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.WizCancelButton, XmlAttributes.WizButtonActiveSkin);
				cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.WizCancelButton, XmlAttributes.WizButtonPressSkin);
				
				cancelBtn.Text = localizer.GetString(XmlNodes.WizCancelButton);

				// These hints are what finishBtn_MouseEnter reads back and forwards to the host
				// form.
				toolTip.SetToolTip(prevBtn, localizer.GetHint(XmlNodes.WizPrevButton));
				toolTip.SetToolTip(nextBtn, localizer.GetHint(XmlNodes.WizNextButton));
				toolTip.SetToolTip(finishBtn, localizer.GetHint(XmlNodes.WizFinishButton));
				toolTip.SetToolTip(cancelBtn, localizer.GetHint(XmlNodes.WizCancelButton));

			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		/// <summary>
		/// Finish and Cancel raise the same event with empty arguments, so a handler cannot tell
		/// from the event which button closed the wizard.
		/// </summary>
		private void finishBtn_Click(object sender, System.EventArgs e)
		{
			OnCloseWizardEvent(new EventArgs());
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			OnCloseWizardEvent(new EventArgs());
		}

		/// <summary>
		/// Runs only from the NextActivePage setter, after the field already holds the new index.
		/// </summary>
		private void OnNextActivePageChanged()
		{
			// The template page is laid out at 968 x 512. While it is the current page, the main
			// window's left panel that holds the wizard widens over the work area to give it that
			// room; any other page (PrintPanel goes back to the first one when hidden) gives the
			// panel back its 232 px.
			Parent.Parent.Width = (NextActivePage == (int)PrintWizardPages.Templates) ? 968 : 232;
			Parent.Parent.BringToFront();
			// The range check guards the indexer below; a page callback may set any value.
			if(NextActivePage >= 0 && NextActivePage < animationPanel.Controls.Count )
			{
				IWizardPage page = animationPanel.Controls[NextActivePage] as IWizardPage;
				page.OnPageSetActive(this);
				
				// Returning to the first page by any route resets the bottom slot to Cancel.
				if(NextActivePage == 0)
				{
					finishBtn.Hide();
					cancelBtn.Show();
				}
				// The switch is checked here on every change, so toggling it affects the next
				// transition only.
				if(AnimationSwitch)
				{
					animationPanel.ShowAndAnimate(NextActivePage);
				}
				else
				{
					animationPanel.Show(NextActivePage);
				}
			}

			// The buttons are updated even for an out-of-range index. With three pages, index 2
			// disables Next and enables Previous.
			prevBtn.Enabled = (NextActivePage > 0);
			// With three children Count - 1 is 2, so Next is disabled exactly on the templates
			// page.
			nextBtn.Enabled = (NextActivePage < animationPanel.Controls.Count - 1);
		}

		#region IWizardSheet Members

		/// <summary>
		/// Returns the wizard's own list, so changes a caller makes to it change the wizard's list
		/// too.
		/// </summary>
		public ArrayList Pages
		{
			get
			{
				return m_pagesCollection;
			}
		}

		/// <summary>
		/// Pages may assign this inside OnWizardNext or OnWizardBack to jump to another index
		/// instead of the default step.
		/// </summary>
		public Int32 NextActivePage
		{
			get
			{
				return m_nNextActivePage;
			}
			set
			{
				// The change handler runs only on a real change. The field starts at 0, the start
				// page, so setting 0 first does nothing.
				if(m_nNextActivePage != value)
				{
					m_nNextActivePage = value;
					OnNextActivePageChanged();
				}
			}
		}

		public event CloseWizardHandler CloseWizard;

		/// <summary>
		/// Raises CloseWizard only if a handler is attached; being virtual, a derived control can
		/// intercept closing.
		/// </summary>
		protected virtual void OnCloseWizardEvent(EventArgs e)
		{
			if(CloseWizard != null)
			{
				CloseWizard(this, e);
			}
		}

		#endregion

		/// <summary>
		/// Shared by all four buttons despite its name; the sender selects whose hint is shown.
		/// </summary>
		private void finishBtn_MouseEnter(object sender, System.EventArgs e)
		{
			Form parentForm = FindForm();
			if(parentForm != null && parentForm is IActionNotify)
			{
				// The tooltip is inactive, so its text serves only as hint storage for the host
				// form. Blank hints are not forwarded.
				String strHint = toolTip.GetToolTip(sender as Control);
				if(strHint.Trim().Length > 0)
				{
					((IActionNotify)parentForm).ShowHint(strHint);
				}
			}
		}

		/// <summary>
		/// Pressing any button hides the hint, as leaving it does.
		/// </summary>
		private void finishBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Form parentForm = FindForm();
			if(parentForm != null && parentForm is IActionNotify)
			{
				((IActionNotify)parentForm).HideHint();
			}
		}

		private void finishBtn_MouseLeave(object sender, System.EventArgs e)
		{
			Form parentForm = FindForm();
			if(parentForm != null && parentForm is IActionNotify  )
			{
				((IActionNotify)parentForm).HideHint();
			}
		}

		public Boolean AnimationSwitch
		{
			get
			{
				return m_bAnimation;
			}
			set
			{
				m_bAnimation = value;
			}
		}

		/// <summary>
		/// Needs a parent; its background image, if any, is tiled over this control so the wizard
		/// blends with the host.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if(Parent.BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}

			// TileFlipXY mirrors the parent image tile by tile. With no parent image, default
			// painting is used.
			using(TextureBrush brush = new TextureBrush(Parent.BackgroundImage, System.Drawing.Drawing2D.WrapMode.TileFlipXY))
			{
				// Fills only the display rectangle, the client area available for content.
				pe.Graphics.FillRectangle(brush, this.DisplayRectangle );
			}

		}

		/// <summary>
		/// Declared inside the class, so outside code names it PrintWizard.CloseWizardHandler.
		/// </summary>
		public delegate void CloseWizardHandler(object sender, EventArgs e);
	}
}
