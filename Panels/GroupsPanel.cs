/*
 * A side panel of six style buttons, an Apply Filter button and a thumbnail view for applying
 * stored styles to the work area. A style click sets m_eCurrentStyle, and LoadStyles then reads
 * the style table named in preferences.dat. It keeps the rows whose Type column matches that style
 * in m_selStyles and queues one preview per row into thumbView. Clicking a thumbnail finds its row
 * again in m_selStyles, removes the work area's defined-part layers and adds the row's existing
 * part files as new layers. A single non-modal PartInfoDlg, owned by the parent form, drives
 * thumbView's filter through its FilterChanged and Closed events.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections;
using System.Drawing.Drawing2D;

using Bradanor.SA.Gui;
using Bradanor.SA.Tools;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Panels
{
	/// <summary>
	/// Summary description for GroupsPanel.
	/// </summary>
	public class GroupsPanel : UserControl, ILocalizable
	{
		#region class variables

		#region Members

		private System.Drawing.Color m_startColor;
		private System.Drawing.Color m_endColor;
		private Bradanor.SA.Gui.SkinButton applyFilterBtn;
		private Bradanor.SA.Gui.GradientPanel gradientPanel;
		private WorkArea workArea;
		private System.Windows.Forms.ToolTip toolTips;
		private ThumbView thumbView;
		private Bradanor.SA.Gui.SkinButton romanticBtn;
		private Bradanor.SA.Gui.SkinButton relaxBtn;
		private Bradanor.SA.Gui.SkinButton partyBtn;
		private Bradanor.SA.Gui.SkinButton extremeBtn;
		private Bradanor.SA.Gui.SkinButton everyDayBtn;
		private Bradanor.SA.Gui.SkinButton businessBtn;
		private Bradanor.SA.Gui.GradientPanel stylesPanel;
		#endregion

		#region Enums

		/// <summary>
		/// Unknown means no style rows are loaded; OnVisibleChanged and UpdatePreviews use it to
		/// force a reload. Each other member pairs with one style button, and its ToString() text
		/// is the Type value LoadStyles selects rows by, so renaming a member changes which rows
		/// match.
		/// </summary>
		public enum StyleType
		{
			Unknown,
			Business,
			EveryDay,
			Extreme,
			Party,
			Relax,
			Romantic
		}

		/// <summary>
		/// Converted to part descriptors by GroupTypeToSPartInfo; Tattoo, Eyelid and Unknown have
		/// no case there and keep the default descriptor.
		/// </summary>
		public enum GroupType
		{
			HairsFemale,
			HairsMale,
			HairsChild,
			HairPins,
			Beards,
			EarRings,
			Glasses,
			Eyebrow,
			Hats,
			Tattoo,
			EyeLash,
			Lips,
			Eyeshade,
			Lens,
			Rouge,
			NeckLaces,
			Access,
			Eyelid,
			Unknown,
		}
		#endregion

		#region Fields
		/// <summary>
		/// Which style's rows are loaded. styleBtn_Click returns early when the clicked style
		/// equals this, so setting it to Unknown is how a reload of the same style is forced.
		/// </summary>
		private StyleType m_eCurrentStyle;
		/// <summary>
		/// The constructor sets this to hairs with subtype 1, and filterDialog_Closed overwrites it
		/// with the dialog's last PartInfo, whether or not the dialog was cancelled.
		/// </summary>
		private SPartInfo m_partInfo = new SPartInfo( 0 );
		#endregion

		#region Variables

		/// <summary>
		/// Rows from the last LoadStyles call; null until a style has loaded. thumbView_ThumbClick
		/// maps a clicked preview back to its row here, so a click before any load adds no layers.
		/// </summary>
		private System.Data.DataRow[] m_selStyles = null;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#endregion

		#region class properties

		/// <summary>
		/// This property sets or gets the color from Start Color property of Gradient Painter Configure Dialog
		/// </summary>
		public System.Drawing.Color GradientStartColor
		{
			get { return this.m_startColor; }
			set
			{
				// Comparing first means assigning the current color causes no repaint.
				if (value != this.m_startColor)
				{
					this.m_startColor = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// This property sets or gets the color  from End Color property of Gradient Painter Configure Dialog
		/// </summary>
		public System.Drawing.Color GradientEndColor
		{
			get { return this.m_endColor; }
			set
			{
				if (value != this.m_endColor)
				{
					this.m_endColor = value;
					this.Invalidate();
				}
			}
		}

		public StyleType CurrentStyle
		{
			get { return m_eCurrentStyle; }
		}
		#endregion

		#region class methods

		#region class constructors

		/// <summary>
		/// Handlers such as styleBtn_Click and applyFilterBtn_Click dereference workArea without a
		/// null check, so the panel expects a real work area here.
		/// </summary>
		public GroupsPanel( WorkArea workArea )
		{
			InitializeComponent();
			// Makes every resize invalidate the whole control so the gradient is repainted at the
			// new size.
			this.ResizeRedraw = true;

			this.workArea = workArea;
			m_eCurrentStyle = StyleType.Unknown;
			// Same descriptor that GroupTypeToSPartInfo builds for HairsFemale: type Hairs with
			// subtype[0] set to 1.
			m_partInfo = new SPartInfo( (int)HMFileStructure.Hairs );
			m_partInfo.subtype[0] = 1;
		}

		#endregion

		#region other class methods
		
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( GroupsPanel ) );
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.stylesPanel = new Bradanor.SA.Gui.GradientPanel();
			this.romanticBtn = new Bradanor.SA.Gui.SkinButton();
			this.relaxBtn = new Bradanor.SA.Gui.SkinButton();
			this.partyBtn = new Bradanor.SA.Gui.SkinButton();
			this.extremeBtn = new Bradanor.SA.Gui.SkinButton();
			this.everyDayBtn = new Bradanor.SA.Gui.SkinButton();
			this.businessBtn = new Bradanor.SA.Gui.SkinButton();
			this.applyFilterBtn = new Bradanor.SA.Gui.SkinButton();
			this.thumbView = new ThumbView();
			this.toolTips = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel.SuspendLayout();
			this.stylesPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.romanticBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.relaxBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.partyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.extremeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.everyDayBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.businessBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyFilterBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.CenterBackground = false;
			this.gradientPanel.Controls.Add(this.stylesPanel);
			this.gradientPanel.Controls.Add(this.applyFilterBtn);
			this.gradientPanel.Controls.Add(this.thumbView);
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(224, 512);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// stylesPanel
			// 
			this.stylesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.stylesPanel.BackColor = System.Drawing.Color.Transparent;
			this.stylesPanel.Caption = null;
			this.stylesPanel.Controls.Add(this.romanticBtn);
			this.stylesPanel.Controls.Add(this.relaxBtn);
			this.stylesPanel.Controls.Add(this.partyBtn);
			this.stylesPanel.Controls.Add(this.extremeBtn);
			this.stylesPanel.Controls.Add(this.everyDayBtn);
			this.stylesPanel.Controls.Add(this.businessBtn);
			this.stylesPanel.CornerRadius = 0;
			this.stylesPanel.EndColor = System.Drawing.Color.Transparent;
			this.stylesPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.stylesPanel.HorizontalScroll = false;
			this.stylesPanel.InnerShadow = false;
			this.stylesPanel.Location = new System.Drawing.Point(8, 8);
			this.stylesPanel.Name = "stylesPanel";
			this.stylesPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.stylesPanel.ShowShadow = false;
			this.stylesPanel.Size = new System.Drawing.Size(208, 136);
			this.stylesPanel.StartColor = System.Drawing.Color.Transparent;
			this.stylesPanel.TabIndex = 19;
			this.stylesPanel.VerticalScroll = false;
			// 
			// romanticBtn
			// 
			this.romanticBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.romanticBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.romanticBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.romanticBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.romanticBtn.Location = new System.Drawing.Point(140, 68);
			this.romanticBtn.LockResize = false;
			this.romanticBtn.Name = "romanticBtn";
			this.romanticBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("romanticBtn.NormalSkin")));
			this.romanticBtn.ShowPushing = true;
			this.romanticBtn.ShowShadow = false;
			this.romanticBtn.Size = new System.Drawing.Size(65, 63);
			this.romanticBtn.TabIndex = 48;
			this.romanticBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.romanticBtn.Click += new System.EventHandler(this.styleBtn_Click);
			this.romanticBtn.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.romanticBtn.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.romanticBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// relaxBtn
			// 
			this.relaxBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.relaxBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.relaxBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.relaxBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.relaxBtn.Location = new System.Drawing.Point(73, 68);
			this.relaxBtn.LockResize = false;
			this.relaxBtn.Name = "relaxBtn";
			this.relaxBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("relaxBtn.NormalSkin")));
			this.relaxBtn.ShowPushing = true;
			this.relaxBtn.ShowShadow = false;
			this.relaxBtn.Size = new System.Drawing.Size(65, 64);
			this.relaxBtn.TabIndex = 47;
			this.relaxBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.relaxBtn.Click += new System.EventHandler(this.styleBtn_Click);
			this.relaxBtn.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.relaxBtn.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.relaxBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// partyBtn
			// 
			this.partyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.partyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.partyBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.partyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.partyBtn.Location = new System.Drawing.Point(4, 68);
			this.partyBtn.LockResize = false;
			this.partyBtn.Name = "partyBtn";
			this.partyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("partyBtn.NormalSkin")));
			this.partyBtn.ShowPushing = true;
			this.partyBtn.ShowShadow = false;
			this.partyBtn.Size = new System.Drawing.Size(64, 64);
			this.partyBtn.TabIndex = 46;
			this.partyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.partyBtn.Click += new System.EventHandler(this.styleBtn_Click);
			this.partyBtn.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.partyBtn.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.partyBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// extremeBtn
			// 
			this.extremeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.extremeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.extremeBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.extremeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.extremeBtn.Location = new System.Drawing.Point(140, 4);
			this.extremeBtn.LockResize = false;
			this.extremeBtn.Name = "extremeBtn";
			this.extremeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("extremeBtn.NormalSkin")));
			this.extremeBtn.ShowPushing = true;
			this.extremeBtn.ShowShadow = false;
			this.extremeBtn.Size = new System.Drawing.Size(64, 64);
			this.extremeBtn.TabIndex = 45;
			this.extremeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.extremeBtn.Click += new System.EventHandler(this.styleBtn_Click);
			this.extremeBtn.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.extremeBtn.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.extremeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// everyDayBtn
			// 
			this.everyDayBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.everyDayBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.everyDayBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.everyDayBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.everyDayBtn.Location = new System.Drawing.Point(73, 4);
			this.everyDayBtn.LockResize = false;
			this.everyDayBtn.Name = "everyDayBtn";
			this.everyDayBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("everyDayBtn.NormalSkin")));
			this.everyDayBtn.ShowPushing = true;
			this.everyDayBtn.ShowShadow = false;
			this.everyDayBtn.Size = new System.Drawing.Size(64, 63);
			this.everyDayBtn.TabIndex = 44;
			this.everyDayBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.everyDayBtn.Click += new System.EventHandler(this.styleBtn_Click);
			this.everyDayBtn.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.everyDayBtn.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.everyDayBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// businessBtn
			// 
			this.businessBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.businessBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.businessBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.businessBtn.Location = new System.Drawing.Point(4, 4);
			this.businessBtn.LockResize = false;
			this.businessBtn.Name = "businessBtn";
			this.businessBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("businessBtn.NormalSkin")));
			this.businessBtn.ShowPushing = true;
			this.businessBtn.ShowShadow = false;
			this.businessBtn.Size = new System.Drawing.Size(64, 63);
			this.businessBtn.TabIndex = 43;
			this.businessBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.businessBtn.Click += new System.EventHandler(this.styleBtn_Click);
			this.businessBtn.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.businessBtn.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.businessBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// applyFilterBtn
			// 
			this.applyFilterBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.applyFilterBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyFilterBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyFilterBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyFilterBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.applyFilterBtn.Location = new System.Drawing.Point(17, 144);
			this.applyFilterBtn.LockResize = false;
			this.applyFilterBtn.Name = "applyFilterBtn";
			this.applyFilterBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyFilterBtn.NormalSkin")));
			this.applyFilterBtn.ShowShadow = false;
			this.applyFilterBtn.Size = new System.Drawing.Size(194, 25);
			this.applyFilterBtn.TabIndex = 15;
			this.applyFilterBtn.Text = "Apply Filter";
			this.applyFilterBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.applyFilterBtn.Click += new System.EventHandler(this.applyFilterBtn_Click);
			this.applyFilterBtn.MouseEnter += new System.EventHandler(this.button_MouseEnter);
			this.applyFilterBtn.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.applyFilterBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
			// 
			// thumbView
			// 
			this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.thumbView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.thumbView.CornerRadius = 10;
			this.thumbView.EndColor = System.Drawing.Color.Transparent;
			this.thumbView.FirstVisibleRow = 0;
			this.thumbView.Location = new System.Drawing.Point(0, 184);
			this.thumbView.Name = "thumbView";
			this.thumbView.Size = new System.Drawing.Size(224, 328);
			this.thumbView.StartColor = System.Drawing.Color.Transparent;
			this.thumbView.TabIndex = 18;
			this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
			this.thumbView.ThumbClick += new Bradanor.SA.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
			// 
			// toolTips
			// 
			this.toolTips.Active = false;
			// 
			// GroupsPanel
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.gradientPanel);
			this.Name = "GroupsPanel";
			this.Size = new System.Drawing.Size(224, 512);
			this.gradientPanel.ResumeLayout(false);
			this.stylesPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.romanticBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.relaxBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.partyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.extremeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.everyDayBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.businessBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyFilterBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


		#region instance methods

		/// <summary>
		/// Switches to Business only when it isn't already current and the work area has layers.
		/// The button is pushed only on the first choice, when the style was still Unknown, and
		/// never inside the designer.
		/// </summary>
		private void businessItem_Click( object sender, EventArgs e )
		{
			if ( m_eCurrentStyle != StyleType.Business &&
				this.workArea.HasLayers )
			{
				if ( m_eCurrentStyle == StyleType.Unknown && !this.DesignMode )	businessBtn.Pushed = true;

				m_eCurrentStyle = StyleType.Business;
				LoadThumbImages();
			}
		}

		/// <summary>
		/// Starts from a default SPartInfo(0) and sets only the type, except for the three hair
		/// groups, which also set subtype[0]: 1 female, 2 male, 3 child. Access and HairPins both
		/// map to Accessories, so the result can't tell them apart. Tattoo, Eyelid and Unknown
		/// match no case and return the default descriptor unchanged.
		/// </summary>
		private SPartInfo GroupTypeToSPartInfo( GroupType grType )
		{
			SPartInfo parInfo = new SPartInfo( 0 );
			switch ( grType )
			{
				case GroupType.HairsFemale:
					parInfo.type = (int)HMFileStructure.Hairs;
					parInfo.subtype[0] = 1;
					break;

				case GroupType.HairsMale:
					parInfo.type = (int)HMFileStructure.Hairs;
					parInfo.subtype[0] = 2;
					break;

				case GroupType.HairsChild:
					parInfo.type = (int)HMFileStructure.Hairs;
					parInfo.subtype[0] = 3;
					break;

				case GroupType.Beards:
					parInfo.type = (int)HMFileStructure.Beards;
					break;
				case GroupType.Eyebrow:
					parInfo.type = (int)HMFileStructure.Eyebrows;
					break;
				case GroupType.NeckLaces:
					parInfo.type = (int)HMFileStructure.Necklace;
					break;
				case GroupType.Hats:
					parInfo.type = (int)HMFileStructure.Hats;
					break;
				case GroupType.Access:
				case GroupType.HairPins:
					parInfo.type = (int)HMFileStructure.Accessories;
					break;
				case GroupType.Eyeshade:
					parInfo.type = (int)HMFileStructure.Eyeshade;
					break;
				case GroupType.Glasses:
					parInfo.type = (int)HMFileStructure.Glasses;
					break;
				case GroupType.Lens:
					parInfo.type = (int)HMFileStructure.Lens;
					break;
				case GroupType.EyeLash:
					parInfo.type = (int)HMFileStructure.Eyelashs;
					break;
				case GroupType.Lips:
					parInfo.type = (int)HMFileStructure.Lips;
					break;
				case GroupType.Rouge:
					parInfo.type = (int)HMFileStructure.Rouge;
					break;
				case GroupType.EarRings:
					parInfo.type = (int)HMFileStructure.Earrings;
					break;
			}
			return parInfo;
		}

		#endregion

		#region methods of ILocalizable interface

		/// <summary>
		/// Loads each style button's skins in four states (normal, active, pressed, selected); the
		/// Apply Filter button gets three, with no selected skin. The designer leaves toolTips
		/// inactive, so these hints never pop up themselves; they only store the text that
		/// button_MouseEnter forwards to the form's hint area.
		/// </summary>
		public void Localize( Localizer localizer )
		{
			try
			{
				// A null localizer leaves every text, image and hint as it was.
				if ( localizer == null )	return;

				// Set text
				localizer.Description = localizer.GetString(
					XmlNodes.ControlPanelDesciption );

				// Set images
				gradientPanel.TextureImage = localizer.GetImage(
					XmlNodes.ThumbnailsImage, XmlAttributes.Texture );

				// Images
				thumbView.ThumbBackImage = localizer.GetImage(
					XmlNodes.ThumbImage, XmlAttributes.Skin );

				// Skin button images
				businessBtn.NormalSkin = localizer.GetImage( XmlNodes.BusinessBtn );
				businessBtn.ActiveSkin = localizer.GetImage( XmlNodes.BusinessBtn, XmlAttributes.Active );
				businessBtn.PressedSkin = localizer.GetImage( XmlNodes.BusinessBtn, XmlAttributes.Pressed );
				businessBtn.SelectedSkin = localizer.GetImage( XmlNodes.BusinessBtn, XmlAttributes.Selected );

				everyDayBtn.NormalSkin = localizer.GetImage( XmlNodes.EveryDayBtn );
				everyDayBtn.ActiveSkin = localizer.GetImage( XmlNodes.EveryDayBtn, XmlAttributes.Active );
				everyDayBtn.PressedSkin = localizer.GetImage( XmlNodes.EveryDayBtn, XmlAttributes.Pressed );
				everyDayBtn.SelectedSkin = localizer.GetImage( XmlNodes.EveryDayBtn, XmlAttributes.Selected );

				extremeBtn.NormalSkin = localizer.GetImage( XmlNodes.ExtremeBtn );
				extremeBtn.ActiveSkin = localizer.GetImage( XmlNodes.ExtremeBtn, XmlAttributes.Active );
				extremeBtn.PressedSkin = localizer.GetImage( XmlNodes.ExtremeBtn, XmlAttributes.Pressed );
				extremeBtn.SelectedSkin = localizer.GetImage( XmlNodes.ExtremeBtn, XmlAttributes.Selected );

				partyBtn.NormalSkin = localizer.GetImage( XmlNodes.PartyBtn );
				partyBtn.ActiveSkin = localizer.GetImage( XmlNodes.PartyBtn, XmlAttributes.Active );
				partyBtn.PressedSkin = localizer.GetImage( XmlNodes.PartyBtn, XmlAttributes.Pressed );
				partyBtn.SelectedSkin = localizer.GetImage( XmlNodes.PartyBtn, XmlAttributes.Selected );

				relaxBtn.NormalSkin = localizer.GetImage( XmlNodes.RelaxBtn );
				relaxBtn.ActiveSkin = localizer.GetImage( XmlNodes.RelaxBtn, XmlAttributes.Active );
				relaxBtn.PressedSkin = localizer.GetImage( XmlNodes.RelaxBtn, XmlAttributes.Pressed );
				relaxBtn.SelectedSkin = localizer.GetImage( XmlNodes.RelaxBtn, XmlAttributes.Selected );

				romanticBtn.NormalSkin = localizer.GetImage( XmlNodes.RomanticBtn );
				romanticBtn.ActiveSkin = localizer.GetImage( XmlNodes.RomanticBtn, XmlAttributes.Active );
				romanticBtn.PressedSkin = localizer.GetImage( XmlNodes.RomanticBtn, XmlAttributes.Pressed );
				romanticBtn.SelectedSkin = localizer.GetImage( XmlNodes.RomanticBtn, XmlAttributes.Selected );

				// ToolTips
				toolTips.SetToolTip( this.businessBtn, localizer.GetHint( XmlNodes.BusinessBtn ) );
				toolTips.SetToolTip( this.everyDayBtn, localizer.GetHint( XmlNodes.EveryDayBtn ) );
				toolTips.SetToolTip( this.extremeBtn, localizer.GetHint( XmlNodes.ExtremeBtn ) );
				toolTips.SetToolTip( this.partyBtn, localizer.GetHint( XmlNodes.PartyBtn ) );
				toolTips.SetToolTip( this.relaxBtn, localizer.GetHint( XmlNodes.RelaxBtn ) );
				toolTips.SetToolTip( this.romanticBtn, localizer.GetHint( XmlNodes.RomanticBtn ) );
				
				// Apply Filter button
				applyFilterBtn.Text = localizer.GetString( XmlNodes.AdvancedBtn );
				applyFilterBtn.NormalSkin = localizer.GetImage( XmlNodes.AdvancedBtn );
				applyFilterBtn.ActiveSkin = localizer.GetImage( XmlNodes.AdvancedBtn, XmlAttributes.Active );
				applyFilterBtn.PressedSkin = localizer.GetImage( XmlNodes.AdvancedBtn, XmlAttributes.Pressed );
				toolTips.SetToolTip( this.applyFilterBtn, localizer.GetHint( XmlNodes.AdvancedBtn ) );

				//Localize other objects
				thumbView.Localize( localizer );
			}
			catch ( Exception e )
			{
				throw e;
			}
		}
		#endregion

		/// <summary>
		/// Left-pads the decimal text of val with zeros to four characters. For example, 7 gives
		/// "0007", 42 gives "0042" and 123 gives "0123". Values of four or more characters are
		/// returned unchanged, so 12345 stays "12345". The padding counts characters rather than
		/// digits, so -5 (two characters) becomes "00-5".
		/// </summary>
		private string ToTetraPos( int val )
		{
			string strRes = val.ToString();
			if ( strRes.Length == 1 )
			{
				strRes = "000" + strRes;
			}
			else if ( strRes.Length == 2 )
			{
				strRes = "00" + strRes;
			}
			else if ( strRes.Length == 3 )
			{
				strRes = "0" + strRes;
			}

			return strRes;
		}

		/// <summary>
		/// Returns true once previews are queued and any open filter is reapplied. It returns false
		/// when preferences.dat names no style table or when anything throws. The wait dialog is
		/// closed in finally, so it also closes on the early false return. DoEvents lets the dialog
		/// paint before the blocking file work starts.
		/// </summary>
		private bool LoadStyles()
		{
			WaitDlg waitDlg = new WaitDlg();
			waitDlg.Owner = this.FindForm();
			waitDlg.InfoText = Localizer.Instance.GetString( XmlNodes.Loading );
			waitDlg.Show();
			Application.DoEvents();

			try
			{
				string strAppLocation = Path.GetDirectoryName(
					Application.ExecutablePath );
				// Path.GetDirectoryName keeps the trailing backslash for a drive root, so it is
				// trimmed here to keep the later "\Data\..." concatenations from doubling it.
				if ( strAppLocation.EndsWith( "\\" ) )
				{
					strAppLocation = strAppLocation.Substring( 0, 
						strAppLocation.Length - 1 );
				}

				// The style table's path, relative to the application folder, is the Src attribute
				// of the ThumbImage node in preferences.dat.
				object styleViewLocation = Localizer.GetAttributeFromXmlFile(
					strAppLocation + @"\Data\preferences.dat",
					XmlNodes.ThumbImage.ToString(),
					XmlAttributes.Src );

				if ( styleViewLocation == null ) return false;

				using( DataSet details = new DataSet() )
				{
					// Only the first table of the XML is used. For the Party style, for example,
					// the filter expression becomes Type='Party'.
					details.ReadXml( strAppLocation + "\\" + styleViewLocation );
					m_selStyles = details.Tables[0].Select(
						"Type='" + this.CurrentStyle.ToString() + "'" );

					thumbView.BeginInit();

					// The filter looks at the style's parts where thumbView_ThumbClick loads them
					// from: every cell of its row that names a part file.
					string dataLocation = HMFilePart.DataLocationInReg == null ? 
						strAppLocation : HMFilePart.DataLocationInReg.ToString().TrimEnd( '\\' );
					// Each row is queued inside its own try, so a bad row is logged and skipped
					// while the remaining rows are still queued. A missing Preview or Name column
					// is one such case.
					for ( int i = 0; i < m_selStyles.Length; ++i )
					{
						try
						{
							ArrayList parts = new ArrayList();
							foreach( object cell in m_selStyles[i].ItemArray )
								parts.Add( dataLocation + @"\Data\Parts\" + cell.ToString() );
							// Previews come from the application's Data\Styles folder, while the
							// part paths use the data location, which may be a separate folder
							// taken from the registry.
							thumbView.AddImageInQueue( 
								strAppLocation + @"\Data\Styles\" + 
								m_selStyles[i]["Preview"].ToString(), 
								string.Empty, 
								m_selStyles[i]["Name"].ToString(), 
								(string[])parts.ToArray( typeof( string ) ) );
						}
						catch ( Exception ev )
						{
							Console.WriteLine( ev.Message );
						}
					}
					thumbView.EndInit();
				}

				// Apply filter if PartInfo Filter Dialog is opened
				Form parentForm = this.FindForm();
				PartInfoDlg filterDialog;
				if (parentForm != null)
				{
					filterDialog = null;
					foreach( Form frm in parentForm.OwnedForms )
					{
						if ( frm is PartInfoDlg )	filterDialog = frm as PartInfoDlg;
					}
					if ( filterDialog != null )	thumbView.ApplyFilter( filterDialog.PartInfo );
				}
				return true;
			}
			catch ( Exception ev )
			{
				Console.WriteLine( ev.Message );
				return false;
			}
			finally
			{
				waitDlg.Close();
			}
		}

		private void LoadThumbImages()
		{
		}

		/// <summary>
		/// Reloads the style whose button is pushed. Resetting the style to Unknown first stops
		/// styleBtn_Click from returning early on an unchanged style. Normally at most one button
		/// is pushed, because styleBtn_Click clears the others. The loop's cast relies on
		/// stylesPanel holding only SkinButtons.
		/// </summary>
		public void UpdatePreviews()
		{
			foreach( SkinButton styleBtn in this.stylesPanel.Controls )
			{
				if ( styleBtn.Pushed )
				{
					m_eCurrentStyle = StyleType.Unknown;
					styleBtn.InvokeClick();
				}
			}
		}
		
		/// <summary>
		/// The first branch runs only when the parent is an AnimationPanel that isn't animating and
		/// the work area has layers. With a style loaded, a changed lips, ears or eyes position
		/// triggers a reload. With no style yet and the panel visible, Business is selected
		/// automatically. Independently, a visible panel over an empty work area clears its
		/// thumbnails, and hiding the panel closes any filter dialog.
		/// </summary>
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			bool bAnimationIdle = this.Parent is AnimationPanel &&
				!((AnimationPanel)this.Parent).IsAnimate;

			// start non- first time actions
			if ( bAnimationIdle &&
				this.workArea.HasLayers )
			{
				// Every time Delete, Undo or Redo actions are performed
				// while the head of model style panel is visible all previews
				// (for all groups) are updated with respect to Animation mode 
				// and some Fill with colors shades
				if ( m_eCurrentStyle != StyleType.Unknown )
				{
					// no changes about ears & eyes made. Otherwise - update
					if ( workArea.IsLipsPositionChanged ||
						workArea.IsEarsPositionChanged ||
						workArea.IsEyesPositionChanged )
					{
						this.UpdatePreviews();
					}
				}

				// Because thunmbnails occasionally lost frozen the 
				// style panel should be updated if it were called
				// while nothing was loaded to work area
				if ( this.Visible &&
					m_eCurrentStyle == StyleType.Unknown &&
					workArea != null &&
					workArea.HasLayers )
				{
					if ( bAnimationIdle )
						styleBtn_Click( businessBtn, EventArgs.Empty );
				}
			} // stop non- first time actions

			// If the work area contains no layers -> reset preview
			if ( this.Visible && workArea != null &&
				!workArea.HasLayers )
			{
				// Without layers the previews have nothing to apply to, and m_eCurrentStyle is
				// left unchanged.
				thumbView.ClearItems();
			}

			// Destroy Filter dialog if is exist
			if ( !Visible && this.FindForm() != null )
			{
				Form parentForm = this.FindForm();
				foreach( Form frm in parentForm.OwnedForms )
				{
					if ( frm is PartInfoDlg &&
						((PartInfoDlg)frm).AsFilterDialog )
						frm.Close();
				}
			}

			// The base call comes after this panel's work, so VisibleChanged subscribers see the
			// already updated panel.
			base.OnVisibleChanged (e);
		}

		/// <summary>
		/// The hint goes to the parent form's hint area only if the form implements IActionNotify;
		/// blank or whitespace-only hints are not shown.
		/// </summary>
		private void button_MouseEnter(object sender, System.EventArgs e)
		{
			Form frm = this.FindForm();
			if ( frm != null && frm is IActionNotify )
			{
				string strHint = toolTips.GetToolTip( sender as Control );
				if ( strHint.Trim().Length > 0 )
					((IActionNotify)frm).ShowHint( strHint );
			}
		}

		private void button_MouseLeave(object sender, System.EventArgs e)
		{
			Form frm = this.FindForm();
			if ( frm != null && frm is IActionNotify )
				((IActionNotify)frm).HideHint();
		}

		/// <summary>
		/// Hiding on mouse down as well as on leave keeps the hint from staying up while the button
		/// is pressed.
		/// </summary>
		private void button_MouseDown(object sender, MouseEventArgs e)
		{
			Form frm = this.FindForm();
			if ( frm != null && frm is IActionNotify )
				((IActionNotify)frm).HideHint();
		}

		/// <summary>
		/// Allows one filter dialog at a time; if an owned PartInfoDlg is already marked as a
		/// filter dialog, nothing happens. The new dialog starts from thumbView's current filter.
		/// It sits two pixels right of the work area parent's left edge, with its bottom at the
		/// form's bottom. Both event subscriptions made here are removed again in
		/// filterDialog_Closed.
		/// </summary>
		private void applyFilterBtn_Click(object sender, System.EventArgs e)
		{
			Form parentForm = this.FindForm();
			if (parentForm != null)
			{
				// Return if Filter dialog is already opened
				foreach( Form frm in parentForm.OwnedForms )
				{
					if ( frm is PartInfoDlg &&
						((PartInfoDlg)frm).AsFilterDialog )
						return;
				}
				PartInfoDlg partDlg = new PartInfoDlg();
				partDlg.AsFilterDialog = true;
				partDlg.PartInfo = thumbView.Filter;
				partDlg.Owner = parentForm; 
				partDlg.Location = new Point( 
					this.workArea.Parent.Left + 2, 
					parentForm.Bottom - partDlg.Height);
				partDlg.Localize( this.workArea.Localizer );
				partDlg.Closed +=new EventHandler(filterDialog_Closed);
				partDlg.FilterChanged +=new EventHandler( filterDialog_FilterChanged );
				partDlg.Show();
			}
		}

		/// <summary>
		/// Setting Tag marks that at least one filter was applied, so filterDialog_Closed knows a
		/// Cancel must restore the unfiltered view. The wait dialog shares the filter dialog's
		/// owner and stays up while ApplyFilter runs.
		/// </summary>
		private void filterDialog_FilterChanged(object sender, EventArgs e)
		{
			PartInfoDlg dlgFilter = sender as PartInfoDlg;
			dlgFilter.Tag = "Changed";
			{
				WaitDlg waitDlg = new WaitDlg();
				waitDlg.Owner = dlgFilter.Owner;
				waitDlg.InfoText = Localizer.Instance.GetString( XmlNodes.Loading );
				waitDlg.Show();
				thumbView.ApplyFilter( dlgFilter.PartInfo );
				waitDlg.Close();
				
				// Set focus on active form
				Form parentForm = this.FindForm();
				if ( parentForm != null )
				{
					parentForm.BringToFront();
					parentForm.Activate();
					// Windows keeps an owned form above its owner; without a window manager
					// nothing does, and the dialog would be left under the main window.
					dlgFilter.BringToFront();
				}
			}
		}
		
		/// <summary>
		/// Unsubscribing with a new delegate works because C# delegates compare equal by target and
		/// method. A Cancel resets the view to an empty SPartInfo(0) filter only if FilterChanged
		/// fired at least once (Tag set). A Cancel with no applied change leaves thumbView as it
		/// was.
		/// </summary>
		private void filterDialog_Closed( object sender, EventArgs e )
		{
			if ( sender is PartInfoDlg )
			{
				PartInfoDlg dlgFilter = sender as PartInfoDlg;
				dlgFilter.Closed -= new EventHandler(filterDialog_Closed);
				dlgFilter.FilterChanged -= new EventHandler(filterDialog_FilterChanged);
				m_partInfo = dlgFilter.PartInfo;

				if ( dlgFilter.DialogResult == DialogResult.Cancel &&
					dlgFilter.Tag != null )
				{
					// Reset Filter
					SPartInfo sPartInfo = new SPartInfo( 0 );

					WaitDlg waitDlg = new WaitDlg();
					waitDlg.Owner = dlgFilter.Owner;
					waitDlg.InfoText = WorkArea.Instance.Localizer.GetString(
						XmlNodes.Loading );
					waitDlg.Show();
					thumbView.ApplyFilter( sPartInfo );
					waitDlg.Close();

					// Set focus on active form
					Form parentForm = this.FindForm();
					if ( parentForm != null )
					{
						parentForm.BringToFront();
						parentForm.Activate();
					}
				}
			}
		}

		/// <summary>
		/// The warning appears unless the work area is loading or all three positions (ears, eyes,
		/// lips) have changed. With ears and eyes changed but lips unchanged, for example, the
		/// warning is shown. The layers are then replaced whether or not the warning was shown.
		/// </summary>
		private void thumbView_ThumbClick( 
			object sender, 
			ThumbClickEventArgs args )
		{
			// To prevent double loading
			if ( !workArea.IsLoading )
			{				
				//Show warning
				if ( !workArea.IsEarsPositionChanged ||
					!workArea.IsEyesPositionChanged ||
					!workArea.IsLipsPositionChanged )
				{
					MessageShower.ShowWarningOK( 
						Localizer.Instance.GetString( XmlNodes.RebuildModelWarning ) );
				}
			}

			// Delete unnecessary layers
			if ( workArea != null )
			{
				// Layers to remove are collected first, so workArea.Layers isn't enumerated while
				// RemoveLayer changes it. Only layers whose PartInfo is defined are removed;
				// undefined ones stay.
				ArrayList listLayersToRemove = new ArrayList();
				foreach( Layer lay in workArea.Layers )
				{
					if ( !lay.PartInfo.IsUndefined() )
						listLayersToRemove.Add( lay );
				}
				while ( listLayersToRemove.Count > 0 )
				{
					Layer layer = listLayersToRemove[0] as Layer;
					workArea.RemoveLayer( layer, false );
					listLayersToRemove.RemoveAt( 0 );
				}

				// Work area load partition by thumb view Click event
				{
					string strAppLocation = Path.GetDirectoryName(
						Application.ExecutablePath );
					if ( strAppLocation.EndsWith( "\\" ) )
					{
						strAppLocation = strAppLocation.Substring( 0, 
							strAppLocation.Length - 1 );
					}

					// Find datarow which describe selected layers
					if ( m_selStyles != null )
					{
						DataRow resDataRow = null;
						foreach( DataRow row in m_selStyles )
						{
							// Matching ignores folder, extension and letter case, so a Preview of
							// "Biz01.PNG" matches a clicked path ending in "biz01.png". The first
							// matching row wins.
							if ( System.IO.Path.GetFileNameWithoutExtension(
								row["Preview"].ToString()).ToUpper() ==
								System.IO.Path.GetFileNameWithoutExtension(
								args.Path.ToString().ToUpper() ) )
							{
								resDataRow = row;
								break;
							}
						}

						// Get ordered parts list
						if ( resDataRow != null )
						{
							// This opens the parts database on every thumbnail click, and database
							// errors aren't caught here.
							bool bIsMaleStyle = IsMaleStyle(resDataRow["Name"].ToString());

							// Layers are added in the order LayerComparer gives to column names.
							// Column names in a DataTable are unique, so SortedList.Add never
							// meets a duplicate key.
							SortedList listSortedNames = new SortedList( new LayerComparer() );
							string dataLocation = 
								HMFilePart.DataLocationInReg == null ? 
								strAppLocation : 
								HMFilePart.DataLocationInReg.ToString();
							if ( dataLocation.EndsWith( "\\" ) )
							{
								dataLocation = dataLocation.Substring( 0, dataLocation.Length - 1 );
							}

							// Any cell, including non-part columns, becomes a layer only when a
							// file with that name exists under Data\Parts.
							for( int i = 0; i < resDataRow.Table.Columns.Count; ++i )
							{
								// Skip if file Not exist
								if ( File.Exists( dataLocation + @"\Data\Parts\" + resDataRow[i].ToString() ) && 
									resDataRow[i] != System.DBNull.Value )	
									listSortedNames.Add( 
										resDataRow.Table.Columns[i].ColumnName, 
										dataLocation + @"\Data\Parts\" + resDataRow[i].ToString() );
							}

							// Load parts
							for ( int i = 0; i < listSortedNames.Count; ++i )
							{
								// The third argument is true for every style that IsMaleStyle
								// doesn't report as male.
								this.workArea.AddLayer( listSortedNames.GetByIndex(i).ToString(),
									true, !bIsMaleStyle );
							}
						}
					}
				}
			}
		}

		private bool IsMaleStyle( string styleName )
		{
			string strAppLocation = Path.GetDirectoryName(
				Application.ExecutablePath );
			if ( strAppLocation.EndsWith( "\\" ) )
			{
				strAppLocation = strAppLocation.Substring( 0, 
					strAppLocation.Length - 1 );
			}

			object databasePath = Localizer.GetAttributeFromXmlFile(
				strAppLocation + @"\Data\preferences.dat",
				XmlNodes.DataBase,
				XmlAttributes.Src );
			
			string dbLocation = string.Empty;
			if ( databasePath != null )
			{
				dbLocation = strAppLocation + "\\" + databasePath.ToString();
			}
			else
			{
				dbLocation = strAppLocation + @"\Data\PartsInfo\templates_info.mdb";
			}
			object subtypeValue = null;
			string sql = "SELECT subtype FROM templates_info WHERE file_name = ?";

			using( OleDbConnection conn = new OleDbConnection( @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + dbLocation ) )
			{
				conn.Open();
				using ( OleDbCommand command = new OleDbCommand( sql, conn ) )
				{
					command.Parameters.AddWithValue( "@file_name", (object)styleName ?? System.DBNull.Value );
					subtypeValue = command.ExecuteScalar();
				}
			}

			return ( subtypeValue != System.DBNull.Value &&
				Convert.ToInt32( subtypeValue ) == (int)SubTypes.Male );
		}

		/// <summary>
		/// Clears every button in stylesPanel; the cast relies on the panel holding only
		/// SkinButtons.
		/// </summary>
		private void ResetPushButtons()
		{
			foreach ( Control control in stylesPanel.Controls )
			{
				((SkinButton)control).Pushed = false;
			}
		}

		#region styleButtons handlers
		/// <summary>
		/// Does nothing, not even changing the button state, while the work area is empty.
		/// thumbView's filter is reset only when no PartInfoDlg of any kind is owned. The clicked
		/// button is pushed before the same-style check, so clicking the active style re-pushes it
		/// without reloading. LoadStyles runs only when the style actually changes, including from
		/// Unknown.
		/// </summary>
		private void styleBtn_Click( object sender, System.EventArgs e )
		{
			// Nothing to do if no layers are added to work area
			if ( !workArea.HasLayers )
				return;

			// Apply Filter to sender
			Form parentForm = this.FindForm();
			if (parentForm != null)
			{
				// find opened filter dialog
				PartInfoDlg filterDialog = null;
				foreach( Form frm in parentForm.OwnedForms )
				{
					if ( frm is PartInfoDlg )	filterDialog = frm as PartInfoDlg;
				}
				// Apply filter to sender thumb view only if Filter dialog is nonexistent
				if ( filterDialog == null )
				{
					thumbView.ResetFilter();
				}
			}
			ResetPushButtons();
			((SkinButton)sender).Pushed = true;

			if ( sender.Equals( businessBtn ) )
			{
				if ( m_eCurrentStyle == StyleType.Business )	return;
				m_eCurrentStyle = StyleType.Business;
			}
			else if ( sender.Equals( everyDayBtn ) )
			{
				if ( m_eCurrentStyle == StyleType.EveryDay )	return;
				m_eCurrentStyle = StyleType.EveryDay;
			}
			else if ( sender.Equals( extremeBtn ) )
			{
				if ( m_eCurrentStyle == StyleType.Extreme )	return;
				m_eCurrentStyle = StyleType.Extreme;
			}
			else if ( sender.Equals( partyBtn ) )
			{
				if ( m_eCurrentStyle == StyleType.Party )	return;
				m_eCurrentStyle = StyleType.Party;
			}
			else if ( sender.Equals( relaxBtn ) )
			{
				if ( m_eCurrentStyle == StyleType.Relax )	return;
				m_eCurrentStyle = StyleType.Relax;
			}
			else if ( sender.Equals( romanticBtn ) )
			{
				if ( m_eCurrentStyle == StyleType.Romantic )	return;
				m_eCurrentStyle = StyleType.Romantic;
			}

			LoadStyles();
		}
		#endregion

		#endregion

		#endregion
	}
}
