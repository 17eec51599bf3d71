/*
 * Borderless skinned dialog for picking a color from 48 basic cells, 16 custom slots, a
 * hue/saturation selector, a luminance bar and six numeric edits. The chosen color lives only in
 * colorPanel.BackColor, and the SelectedColor setter converts it to HSL and pushes it into both
 * selectors and the RGB edits. A "1" in either selector's Tag is a shared flag that tells the
 * selector change handlers to refresh only the HSL edits and leave RGB alone. The window is
 * dragged by pressing on mat or basicColorLabel; m_prevPoint records the drag and an application
 * message filter, installed only while the form is visible, moves the form. Localize swaps skins,
 * captions and hint texts from a Localizer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Bradanor.SA.Core;
using Bradanor.SA.IO;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// Summary description for ColorPickerDlg.
	/// </summary>
	public class ColorPickerDlg : Form, ILocalizable, IMessageFilter
	{
		/// <summary>
		/// Windows message id for mouse movement, the only message PreFilterMessage acts on.
		/// </summary>
		private const int WM_MOUSEMOVE = 0x0200;

		/// <summary>
		/// Gradient background that fills the form; its mouse events start, move and end a window
		/// drag.
		/// </summary>
		private GradientPanel mat;
		private SkinButton okBtn;
		private SkinLabel basicColorLabel;
		private SkinButton cancelBtn;
		private SkinButton closeBtn;
		private Panel lumPanel;
		private SkinButton addCustomBtn;
		/// <summary>
		/// col48_Click casts every child of this panel to Panel, so only Panel cells may be added
		/// here.
		/// </summary>
		private Panel colorsPanel;
		private Panel col48;
		private Panel col47;
		private Panel col46;
		private Panel col45;
		private Panel col44;
		private Panel col43;
		private Panel col42;
		private Panel col41;
		private Panel col40;
		private Panel col39;
		private Panel col38;
		private Panel col37;
		private Panel col36;
		private Panel col35;
		private Panel col34;
		private Panel col33;
		private Panel col32;
		private Panel col31;
		private Panel col30;
		private Panel col29;
		private Panel col28;
		private Panel col27;
		private Panel col26;
		private Panel col25;
		private Panel col24;
		private Panel col23;
		private Panel col22;
		private Panel col21;
		private Panel col20;
		private Panel col19;
		private Panel col18;
		private Panel col17;
		private Panel col16;
		private Panel col15;
		private Panel col14;
		private Panel col13;
		private Panel col12;
		private Panel col11;
		private Panel col10;
		private Panel col9;
		private Panel col8;
		private Panel col7;
		private Panel col6;
		private Panel col5;
		private Panel col4;
		private Panel col3;
		private Panel col2;
		private Panel col1;
		private SkinLabel customColLabel;
		private Panel hueSatPanel;
		private HueSatSelector hueSatSelector;
		private SkinEdit hueEdit;
		private SkinEdit blueEdit;
		private SkinEdit greenEdit;
		private SkinEdit redEdit;
		private SkinEdit lumEdit;
		private SkinEdit satEdit;
		private SkinLabel selColorLabel;
		/// <summary>
		/// Its BackColor is the dialog's selected color; no separate field holds it.
		/// </summary>
		private Panel colorPanel;
		private LumSelector lumSelector;
		private System.Windows.Forms.ToolTip toolTip;
		private SkinLabel blueLabel;
		private SkinLabel greenLabel;
		private SkinLabel redLabel;
		private SkinLabel lumLabel;
		private SkinLabel satLabel;
		private SkinLabel hueLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// addCustomBtn_Click indexes this panel's Controls by slot number, so it must hold exactly
		/// the sixteen cells in order.
		/// </summary>
		private Panel customPanel;
		private Panel cust1;
		private Panel cust2;
		private Panel cust3;
		private Panel cust4;
		private Panel cust5;
		private Panel cust6;
		private Panel cust7;
		private Panel cust8;
		private Panel cust9;
		private Panel cust10;
		private Panel cust11;
		private Panel cust12;
		private Panel cust13;
		private Panel cust14;
		private Panel cust15;
		private Panel cust16;

		// custom fields
		private ArrayList	m_arrCustomColors;
		/// <summary>
		/// Zero-based number of the latest add; it keeps growing past 15 and the slot is taken
		/// modulo 16.
		/// </summary>
		private int			m_nCustIndex;

		private Color	m_getPix;
		/// <summary>
		/// Screen position of the last drag step, or Point.Empty when no drag is active; read by
		/// mat_MouseMove and PreFilterMessage.
		/// </summary>
		private Point	m_prevPoint;

		/// <summary>
		/// InitializeComponent must run before SelectedColor is set, because the setter writes to
		/// the selectors and edits it creates. colorPanel has no color of its own yet, so it
		/// differs from Silver and the setter does its full update.
		/// </summary>
		public ColorPickerDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			//
			// default value
			this.SelectedColor = Color.Silver;
			// The setter does not write lumEdit directly, so it is filled here once.
			this.lumEdit.Text = this.lumSelector.Lum.ToString();
			// Starting at -1 makes the first add land in slot 0.
			this.m_nCustIndex = -1;

			this.m_getPix = Color.Empty;
			this.m_prevPoint = Point.Empty;
			//
			this.m_arrCustomColors = new ArrayList();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components such as toolTip are released only on an explicit Dispose, not
			// from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColorPickerDlg));
			this.mat = new GradientPanel();
			this.customPanel = new System.Windows.Forms.Panel();
			this.cust1 = new System.Windows.Forms.Panel();
			this.cust2 = new System.Windows.Forms.Panel();
			this.cust3 = new System.Windows.Forms.Panel();
			this.cust4 = new System.Windows.Forms.Panel();
			this.cust5 = new System.Windows.Forms.Panel();
			this.cust6 = new System.Windows.Forms.Panel();
			this.cust7 = new System.Windows.Forms.Panel();
			this.cust8 = new System.Windows.Forms.Panel();
			this.cust9 = new System.Windows.Forms.Panel();
			this.cust10 = new System.Windows.Forms.Panel();
			this.cust11 = new System.Windows.Forms.Panel();
			this.cust12 = new System.Windows.Forms.Panel();
			this.cust13 = new System.Windows.Forms.Panel();
			this.cust14 = new System.Windows.Forms.Panel();
			this.cust15 = new System.Windows.Forms.Panel();
			this.cust16 = new System.Windows.Forms.Panel();
			this.colorPanel = new System.Windows.Forms.Panel();
			this.selColorLabel = new Bradanor.SA.Gui.SkinLabel();
			this.blueLabel = new Bradanor.SA.Gui.SkinLabel();
			this.blueEdit = new Bradanor.SA.Gui.SkinEdit();
			this.greenLabel = new Bradanor.SA.Gui.SkinLabel();
			this.greenEdit = new Bradanor.SA.Gui.SkinEdit();
			this.redLabel = new Bradanor.SA.Gui.SkinLabel();
			this.redEdit = new Bradanor.SA.Gui.SkinEdit();
			this.lumLabel = new Bradanor.SA.Gui.SkinLabel();
			this.lumEdit = new Bradanor.SA.Gui.SkinEdit();
			this.satLabel = new Bradanor.SA.Gui.SkinLabel();
			this.satEdit = new Bradanor.SA.Gui.SkinEdit();
			this.hueLabel = new Bradanor.SA.Gui.SkinLabel();
			this.hueEdit = new Bradanor.SA.Gui.SkinEdit();
			this.hueSatPanel = new System.Windows.Forms.Panel();
			this.hueSatSelector = new Bradanor.SA.Gui.HueSatSelector();
			this.colorsPanel = new System.Windows.Forms.Panel();
			this.col48 = new System.Windows.Forms.Panel();
			this.col47 = new System.Windows.Forms.Panel();
			this.col46 = new System.Windows.Forms.Panel();
			this.col45 = new System.Windows.Forms.Panel();
			this.col44 = new System.Windows.Forms.Panel();
			this.col43 = new System.Windows.Forms.Panel();
			this.col42 = new System.Windows.Forms.Panel();
			this.col41 = new System.Windows.Forms.Panel();
			this.col40 = new System.Windows.Forms.Panel();
			this.col39 = new System.Windows.Forms.Panel();
			this.col38 = new System.Windows.Forms.Panel();
			this.col37 = new System.Windows.Forms.Panel();
			this.col36 = new System.Windows.Forms.Panel();
			this.col35 = new System.Windows.Forms.Panel();
			this.col34 = new System.Windows.Forms.Panel();
			this.col33 = new System.Windows.Forms.Panel();
			this.col32 = new System.Windows.Forms.Panel();
			this.col31 = new System.Windows.Forms.Panel();
			this.col30 = new System.Windows.Forms.Panel();
			this.col29 = new System.Windows.Forms.Panel();
			this.col28 = new System.Windows.Forms.Panel();
			this.col27 = new System.Windows.Forms.Panel();
			this.col26 = new System.Windows.Forms.Panel();
			this.col25 = new System.Windows.Forms.Panel();
			this.col24 = new System.Windows.Forms.Panel();
			this.col23 = new System.Windows.Forms.Panel();
			this.col22 = new System.Windows.Forms.Panel();
			this.col21 = new System.Windows.Forms.Panel();
			this.col20 = new System.Windows.Forms.Panel();
			this.col19 = new System.Windows.Forms.Panel();
			this.col18 = new System.Windows.Forms.Panel();
			this.col17 = new System.Windows.Forms.Panel();
			this.col16 = new System.Windows.Forms.Panel();
			this.col15 = new System.Windows.Forms.Panel();
			this.col14 = new System.Windows.Forms.Panel();
			this.col13 = new System.Windows.Forms.Panel();
			this.col12 = new System.Windows.Forms.Panel();
			this.col11 = new System.Windows.Forms.Panel();
			this.col10 = new System.Windows.Forms.Panel();
			this.col9 = new System.Windows.Forms.Panel();
			this.col8 = new System.Windows.Forms.Panel();
			this.col7 = new System.Windows.Forms.Panel();
			this.col6 = new System.Windows.Forms.Panel();
			this.col5 = new System.Windows.Forms.Panel();
			this.col4 = new System.Windows.Forms.Panel();
			this.col3 = new System.Windows.Forms.Panel();
			this.col2 = new System.Windows.Forms.Panel();
			this.col1 = new System.Windows.Forms.Panel();
			this.addCustomBtn = new Bradanor.SA.Gui.SkinButton();
			this.lumPanel = new System.Windows.Forms.Panel();
			this.lumSelector = new Bradanor.SA.Gui.LumSelector();
			this.closeBtn = new Bradanor.SA.Gui.SkinButton();
			this.cancelBtn = new Bradanor.SA.Gui.SkinButton();
			this.okBtn = new Bradanor.SA.Gui.SkinButton();
			this.customColLabel = new Bradanor.SA.Gui.SkinLabel();
			this.basicColorLabel = new Bradanor.SA.Gui.SkinLabel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.mat.SuspendLayout();
			this.customPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.selColorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.blueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.blueEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.greenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.greenEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.redLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.redEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lumLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lumEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.satLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.satEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hueEdit)).BeginInit();
			this.hueSatPanel.SuspendLayout();
			this.colorsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.addCustomBtn)).BeginInit();
			this.lumPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.okBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.customColLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.basicColorLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// mat
			// 
			this.mat.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.mat.Caption = null;
			this.mat.Controls.Add(this.customPanel);
			this.mat.Controls.Add(this.colorPanel);
			this.mat.Controls.Add(this.selColorLabel);
			this.mat.Controls.Add(this.blueLabel);
			this.mat.Controls.Add(this.blueEdit);
			this.mat.Controls.Add(this.greenLabel);
			this.mat.Controls.Add(this.greenEdit);
			this.mat.Controls.Add(this.redLabel);
			this.mat.Controls.Add(this.redEdit);
			this.mat.Controls.Add(this.lumLabel);
			this.mat.Controls.Add(this.lumEdit);
			this.mat.Controls.Add(this.satLabel);
			this.mat.Controls.Add(this.satEdit);
			this.mat.Controls.Add(this.hueLabel);
			this.mat.Controls.Add(this.hueEdit);
			this.mat.Controls.Add(this.hueSatPanel);
			this.mat.Controls.Add(this.colorsPanel);
			this.mat.Controls.Add(this.addCustomBtn);
			this.mat.Controls.Add(this.lumPanel);
			this.mat.Controls.Add(this.closeBtn);
			this.mat.Controls.Add(this.cancelBtn);
			this.mat.Controls.Add(this.okBtn);
			this.mat.Controls.Add(this.customColLabel);
			this.mat.Controls.Add(this.basicColorLabel);
			this.mat.CornerRadius = 10;
			this.mat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mat.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.mat.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.mat.HorizontalScroll = false;
			this.mat.InnerShadow = false;
			this.mat.Location = new System.Drawing.Point(0, 0);
			this.mat.Name = "mat";
			this.mat.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.mat.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.Render;
			this.mat.ShowShadow = true;
			this.mat.Size = new System.Drawing.Size(432, 352);
			this.mat.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.mat.TabIndex = 0;
			this.mat.VerticalScroll = false;
			this.mat.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.mat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.mat.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// customPanel
			// 
			this.customPanel.BackColor = System.Drawing.Color.Transparent;
			this.customPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.customPanel.Controls.Add(this.cust1);
			this.customPanel.Controls.Add(this.cust2);
			this.customPanel.Controls.Add(this.cust3);
			this.customPanel.Controls.Add(this.cust4);
			this.customPanel.Controls.Add(this.cust5);
			this.customPanel.Controls.Add(this.cust6);
			this.customPanel.Controls.Add(this.cust7);
			this.customPanel.Controls.Add(this.cust8);
			this.customPanel.Controls.Add(this.cust9);
			this.customPanel.Controls.Add(this.cust10);
			this.customPanel.Controls.Add(this.cust11);
			this.customPanel.Controls.Add(this.cust12);
			this.customPanel.Controls.Add(this.cust13);
			this.customPanel.Controls.Add(this.cust14);
			this.customPanel.Controls.Add(this.cust15);
			this.customPanel.Controls.Add(this.cust16);
			this.customPanel.Location = new System.Drawing.Point(8, 266);
			this.customPanel.Name = "customPanel";
			this.customPanel.Size = new System.Drawing.Size(200, 48);
			this.customPanel.TabIndex = 171;
			// 
			// cust1
			// 
			this.cust1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust1.BackColor = System.Drawing.Color.White;
			this.cust1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust1.Location = new System.Drawing.Point(7, 3);
			this.cust1.Name = "cust1";
			this.cust1.Size = new System.Drawing.Size(16, 16);
			this.cust1.TabIndex = 1;
			this.cust1.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust2
			// 
			this.cust2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust2.BackColor = System.Drawing.Color.White;
			this.cust2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust2.Location = new System.Drawing.Point(7, 27);
			this.cust2.Name = "cust2";
			this.cust2.Size = new System.Drawing.Size(16, 16);
			this.cust2.TabIndex = 2;
			this.cust2.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust3
			// 
			this.cust3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust3.BackColor = System.Drawing.Color.White;
			this.cust3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust3.Location = new System.Drawing.Point(31, 3);
			this.cust3.Name = "cust3";
			this.cust3.Size = new System.Drawing.Size(16, 16);
			this.cust3.TabIndex = 3;
			this.cust3.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust4
			// 
			this.cust4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust4.BackColor = System.Drawing.Color.White;
			this.cust4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust4.Location = new System.Drawing.Point(31, 27);
			this.cust4.Name = "cust4";
			this.cust4.Size = new System.Drawing.Size(16, 16);
			this.cust4.TabIndex = 4;
			this.cust4.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust5
			// 
			this.cust5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust5.BackColor = System.Drawing.Color.White;
			this.cust5.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust5.Location = new System.Drawing.Point(55, 3);
			this.cust5.Name = "cust5";
			this.cust5.Size = new System.Drawing.Size(16, 16);
			this.cust5.TabIndex = 5;
			this.cust5.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust6
			// 
			this.cust6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust6.BackColor = System.Drawing.Color.White;
			this.cust6.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust6.Location = new System.Drawing.Point(55, 27);
			this.cust6.Name = "cust6";
			this.cust6.Size = new System.Drawing.Size(16, 16);
			this.cust6.TabIndex = 6;
			this.cust6.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust7
			// 
			this.cust7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust7.BackColor = System.Drawing.Color.White;
			this.cust7.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust7.Location = new System.Drawing.Point(79, 3);
			this.cust7.Name = "cust7";
			this.cust7.Size = new System.Drawing.Size(16, 16);
			this.cust7.TabIndex = 7;
			this.cust7.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust8
			// 
			this.cust8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust8.BackColor = System.Drawing.Color.White;
			this.cust8.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust8.Location = new System.Drawing.Point(79, 27);
			this.cust8.Name = "cust8";
			this.cust8.Size = new System.Drawing.Size(16, 16);
			this.cust8.TabIndex = 8;
			this.cust8.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust9
			// 
			this.cust9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust9.BackColor = System.Drawing.Color.White;
			this.cust9.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust9.Location = new System.Drawing.Point(103, 3);
			this.cust9.Name = "cust9";
			this.cust9.Size = new System.Drawing.Size(16, 16);
			this.cust9.TabIndex = 9;
			this.cust9.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust10
			// 
			this.cust10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust10.BackColor = System.Drawing.Color.White;
			this.cust10.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust10.Location = new System.Drawing.Point(103, 27);
			this.cust10.Name = "cust10";
			this.cust10.Size = new System.Drawing.Size(16, 16);
			this.cust10.TabIndex = 10;
			this.cust10.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust11
			// 
			this.cust11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust11.BackColor = System.Drawing.Color.White;
			this.cust11.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust11.Location = new System.Drawing.Point(127, 3);
			this.cust11.Name = "cust11";
			this.cust11.Size = new System.Drawing.Size(16, 16);
			this.cust11.TabIndex = 11;
			this.cust11.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust12
			// 
			this.cust12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust12.BackColor = System.Drawing.Color.White;
			this.cust12.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust12.Location = new System.Drawing.Point(127, 27);
			this.cust12.Name = "cust12";
			this.cust12.Size = new System.Drawing.Size(16, 16);
			this.cust12.TabIndex = 12;
			this.cust12.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust13
			// 
			this.cust13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust13.BackColor = System.Drawing.Color.White;
			this.cust13.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust13.Location = new System.Drawing.Point(151, 3);
			this.cust13.Name = "cust13";
			this.cust13.Size = new System.Drawing.Size(16, 16);
			this.cust13.TabIndex = 13;
			this.cust13.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust14
			// 
			this.cust14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust14.BackColor = System.Drawing.Color.White;
			this.cust14.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust14.Location = new System.Drawing.Point(151, 27);
			this.cust14.Name = "cust14";
			this.cust14.Size = new System.Drawing.Size(16, 16);
			this.cust14.TabIndex = 14;
			this.cust14.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust15
			// 
			this.cust15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust15.BackColor = System.Drawing.Color.White;
			this.cust15.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust15.Location = new System.Drawing.Point(175, 3);
			this.cust15.Name = "cust15";
			this.cust15.Size = new System.Drawing.Size(16, 16);
			this.cust15.TabIndex = 15;
			this.cust15.Click += new System.EventHandler(this.col48_Click);
			// 
			// cust16
			// 
			this.cust16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cust16.BackColor = System.Drawing.Color.White;
			this.cust16.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cust16.Location = new System.Drawing.Point(175, 27);
			this.cust16.Name = "cust16";
			this.cust16.Size = new System.Drawing.Size(16, 16);
			this.cust16.TabIndex = 16;
			this.cust16.Click += new System.EventHandler(this.col48_Click);
			// 
			// colorPanel
			// 
			this.colorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.colorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colorPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.colorPanel.Location = new System.Drawing.Point(104, 200);
			this.colorPanel.Name = "colorPanel";
			this.colorPanel.Size = new System.Drawing.Size(32, 32);
			this.colorPanel.TabIndex = 170;
			// 
			// selColorLabel
			// 
			this.selColorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.selColorLabel.BackColor = System.Drawing.Color.Transparent;
			this.selColorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selColorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.selColorLabel.Location = new System.Drawing.Point(8, 216);
			this.selColorLabel.Name = "selColorLabel";
			this.selColorLabel.Size = new System.Drawing.Size(96, 23);
			this.selColorLabel.TabIndex = 169;
			this.selColorLabel.Text = "Selected color:";
			this.selColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// blueLabel
			// 
			this.blueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.blueLabel.BackColor = System.Drawing.Color.Transparent;
			this.blueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.blueLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.blueLabel.Location = new System.Drawing.Point(322, 288);
			this.blueLabel.Name = "blueLabel";
			this.blueLabel.Size = new System.Drawing.Size(54, 16);
			this.blueLabel.TabIndex = 168;
			this.blueLabel.Text = "Blue:";
			this.blueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// blueEdit
			// 
			this.blueEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.blueEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(200)), ((System.Byte)(113)));
			this.blueEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.blueEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.blueEdit.Location = new System.Drawing.Point(376, 280);
			this.blueEdit.Name = "blueEdit";
			this.blueEdit.OnlyDigits = true;
			this.blueEdit.Size = new System.Drawing.Size(45, 32);
			this.blueEdit.TabIndex = 8;
			this.blueEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.blueEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
			this.blueEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.blueEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.blueEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// greenLabel
			// 
			this.greenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.greenLabel.BackColor = System.Drawing.Color.Transparent;
			this.greenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.greenLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.greenLabel.Location = new System.Drawing.Point(322, 256);
			this.greenLabel.Name = "greenLabel";
			this.greenLabel.Size = new System.Drawing.Size(54, 16);
			this.greenLabel.TabIndex = 166;
			this.greenLabel.Text = "Green:";
			this.greenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// greenEdit
			// 
			this.greenEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.greenEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(200)), ((System.Byte)(113)));
			this.greenEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.greenEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.greenEdit.Location = new System.Drawing.Point(376, 248);
			this.greenEdit.Name = "greenEdit";
			this.greenEdit.OnlyDigits = true;
			this.greenEdit.Size = new System.Drawing.Size(45, 32);
			this.greenEdit.TabIndex = 7;
			this.greenEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.greenEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
			this.greenEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.greenEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.greenEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// redLabel
			// 
			this.redLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.redLabel.BackColor = System.Drawing.Color.Transparent;
			this.redLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.redLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.redLabel.Location = new System.Drawing.Point(322, 224);
			this.redLabel.Name = "redLabel";
			this.redLabel.Size = new System.Drawing.Size(54, 16);
			this.redLabel.TabIndex = 164;
			this.redLabel.Text = "Red:";
			this.redLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// redEdit
			// 
			this.redEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.redEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(200)), ((System.Byte)(113)));
			this.redEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.redEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.redEdit.Location = new System.Drawing.Point(376, 216);
			this.redEdit.Name = "redEdit";
			this.redEdit.OnlyDigits = true;
			this.redEdit.Size = new System.Drawing.Size(45, 32);
			this.redEdit.TabIndex = 6;
			this.redEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.redEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
			this.redEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.redEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.redEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// lumLabel
			// 
			this.lumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lumLabel.BackColor = System.Drawing.Color.Transparent;
			this.lumLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lumLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.lumLabel.Location = new System.Drawing.Point(211, 288);
			this.lumLabel.Name = "lumLabel";
			this.lumLabel.Size = new System.Drawing.Size(62, 23);
			this.lumLabel.TabIndex = 162;
			this.lumLabel.Text = "Lum.:";
			this.lumLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lumEdit
			// 
			this.lumEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lumEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(200)), ((System.Byte)(113)));
			this.lumEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lumEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.lumEdit.Location = new System.Drawing.Point(272, 280);
			this.lumEdit.Name = "lumEdit";
			this.lumEdit.OnlyDigits = true;
			this.lumEdit.Size = new System.Drawing.Size(45, 32);
			this.lumEdit.TabIndex = 5;
			this.lumEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lumEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
			this.lumEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.lumEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.lumEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// satLabel
			// 
			this.satLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.satLabel.BackColor = System.Drawing.Color.Transparent;
			this.satLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.satLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.satLabel.Location = new System.Drawing.Point(211, 256);
			this.satLabel.Name = "satLabel";
			this.satLabel.Size = new System.Drawing.Size(62, 23);
			this.satLabel.TabIndex = 160;
			this.satLabel.Text = "Satur.:";
			this.satLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// satEdit
			// 
			this.satEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.satEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(200)), ((System.Byte)(113)));
			this.satEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.satEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.satEdit.Location = new System.Drawing.Point(272, 248);
			this.satEdit.Name = "satEdit";
			this.satEdit.OnlyDigits = true;
			this.satEdit.Size = new System.Drawing.Size(45, 32);
			this.satEdit.TabIndex = 4;
			this.satEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.satEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
			this.satEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.satEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.satEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// hueLabel
			// 
			this.hueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.hueLabel.BackColor = System.Drawing.Color.Transparent;
			this.hueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.hueLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.hueLabel.Location = new System.Drawing.Point(211, 224);
			this.hueLabel.Name = "hueLabel";
			this.hueLabel.Size = new System.Drawing.Size(62, 23);
			this.hueLabel.TabIndex = 158;
			this.hueLabel.Text = "Hue:";
			this.hueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// hueEdit
			// 
			this.hueEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.hueEdit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(200)), ((System.Byte)(113)));
			this.hueEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.hueEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.hueEdit.Location = new System.Drawing.Point(272, 216);
			this.hueEdit.Name = "hueEdit";
			this.hueEdit.OnlyDigits = true;
			this.hueEdit.Size = new System.Drawing.Size(45, 32);
			this.hueEdit.TabIndex = 3;
			this.hueEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.hueEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hueEdit_KeyUp);
			this.hueEdit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.hueEdit.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.hueEdit.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// hueSatPanel
			// 
			this.hueSatPanel.BackColor = System.Drawing.Color.Transparent;
			this.hueSatPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.hueSatPanel.Controls.Add(this.hueSatSelector);
			this.hueSatPanel.Location = new System.Drawing.Point(208, 32);
			this.hueSatPanel.Name = "hueSatPanel";
			this.hueSatPanel.Size = new System.Drawing.Size(178, 178);
			this.hueSatPanel.TabIndex = 156;
			// 
			// hueSatSelector
			// 
			this.hueSatSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hueSatSelector.Hue = 0;
			this.hueSatSelector.Location = new System.Drawing.Point(0, 0);
			this.hueSatSelector.Name = "hueSatSelector";
			this.hueSatSelector.Saturation = 255;
			this.hueSatSelector.SelectedColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(1)), ((System.Byte)(1)));
			this.hueSatSelector.Size = new System.Drawing.Size(176, 176);
			this.hueSatSelector.TabIndex = 157;
			this.hueSatSelector.PickerChanged += new System.EventHandler(this.hueSatSelector_PickerChanged);
			// 
			// colorsPanel
			// 
			this.colorsPanel.BackColor = System.Drawing.Color.Transparent;
			this.colorsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colorsPanel.Controls.Add(this.col48);
			this.colorsPanel.Controls.Add(this.col47);
			this.colorsPanel.Controls.Add(this.col46);
			this.colorsPanel.Controls.Add(this.col45);
			this.colorsPanel.Controls.Add(this.col44);
			this.colorsPanel.Controls.Add(this.col43);
			this.colorsPanel.Controls.Add(this.col42);
			this.colorsPanel.Controls.Add(this.col41);
			this.colorsPanel.Controls.Add(this.col40);
			this.colorsPanel.Controls.Add(this.col39);
			this.colorsPanel.Controls.Add(this.col38);
			this.colorsPanel.Controls.Add(this.col37);
			this.colorsPanel.Controls.Add(this.col36);
			this.colorsPanel.Controls.Add(this.col35);
			this.colorsPanel.Controls.Add(this.col34);
			this.colorsPanel.Controls.Add(this.col33);
			this.colorsPanel.Controls.Add(this.col32);
			this.colorsPanel.Controls.Add(this.col31);
			this.colorsPanel.Controls.Add(this.col30);
			this.colorsPanel.Controls.Add(this.col29);
			this.colorsPanel.Controls.Add(this.col28);
			this.colorsPanel.Controls.Add(this.col27);
			this.colorsPanel.Controls.Add(this.col26);
			this.colorsPanel.Controls.Add(this.col25);
			this.colorsPanel.Controls.Add(this.col24);
			this.colorsPanel.Controls.Add(this.col23);
			this.colorsPanel.Controls.Add(this.col22);
			this.colorsPanel.Controls.Add(this.col21);
			this.colorsPanel.Controls.Add(this.col20);
			this.colorsPanel.Controls.Add(this.col19);
			this.colorsPanel.Controls.Add(this.col18);
			this.colorsPanel.Controls.Add(this.col17);
			this.colorsPanel.Controls.Add(this.col16);
			this.colorsPanel.Controls.Add(this.col15);
			this.colorsPanel.Controls.Add(this.col14);
			this.colorsPanel.Controls.Add(this.col13);
			this.colorsPanel.Controls.Add(this.col12);
			this.colorsPanel.Controls.Add(this.col11);
			this.colorsPanel.Controls.Add(this.col10);
			this.colorsPanel.Controls.Add(this.col9);
			this.colorsPanel.Controls.Add(this.col8);
			this.colorsPanel.Controls.Add(this.col7);
			this.colorsPanel.Controls.Add(this.col6);
			this.colorsPanel.Controls.Add(this.col5);
			this.colorsPanel.Controls.Add(this.col4);
			this.colorsPanel.Controls.Add(this.col3);
			this.colorsPanel.Controls.Add(this.col2);
			this.colorsPanel.Controls.Add(this.col1);
			this.colorsPanel.Location = new System.Drawing.Point(8, 32);
			this.colorsPanel.Name = "colorsPanel";
			this.colorsPanel.Size = new System.Drawing.Size(192, 160);
			this.colorsPanel.TabIndex = 155;
			// 
			// col48
			// 
			this.col48.BackColor = System.Drawing.Color.White;
			this.col48.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col48.Location = new System.Drawing.Point(172, 132);
			this.col48.Name = "col48";
			this.col48.Size = new System.Drawing.Size(16, 16);
			this.col48.TabIndex = 178;
			this.col48.Click += new System.EventHandler(this.col48_Click);
			// 
			// col47
			// 
			this.col47.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.col47.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col47.Location = new System.Drawing.Point(148, 132);
			this.col47.Name = "col47";
			this.col47.Size = new System.Drawing.Size(16, 16);
			this.col47.TabIndex = 177;
			this.col47.Click += new System.EventHandler(this.col48_Click);
			// 
			// col46
			// 
			this.col46.BackColor = System.Drawing.Color.Silver;
			this.col46.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col46.Location = new System.Drawing.Point(124, 132);
			this.col46.Name = "col46";
			this.col46.Size = new System.Drawing.Size(16, 16);
			this.col46.TabIndex = 176;
			this.col46.Click += new System.EventHandler(this.col48_Click);
			// 
			// col45
			// 
			this.col45.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.col45.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col45.Location = new System.Drawing.Point(100, 132);
			this.col45.Name = "col45";
			this.col45.Size = new System.Drawing.Size(16, 16);
			this.col45.TabIndex = 175;
			this.col45.Click += new System.EventHandler(this.col48_Click);
			// 
			// col44
			// 
			this.col44.BackColor = System.Drawing.Color.Gray;
			this.col44.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col44.Location = new System.Drawing.Point(76, 132);
			this.col44.Name = "col44";
			this.col44.Size = new System.Drawing.Size(16, 16);
			this.col44.TabIndex = 174;
			this.col44.Click += new System.EventHandler(this.col48_Click);
			// 
			// col43
			// 
			this.col43.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(64)));
			this.col43.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col43.Location = new System.Drawing.Point(52, 132);
			this.col43.Name = "col43";
			this.col43.Size = new System.Drawing.Size(16, 16);
			this.col43.TabIndex = 173;
			this.col43.Click += new System.EventHandler(this.col48_Click);
			// 
			// col42
			// 
			this.col42.BackColor = System.Drawing.Color.Olive;
			this.col42.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col42.Location = new System.Drawing.Point(28, 132);
			this.col42.Name = "col42";
			this.col42.Size = new System.Drawing.Size(16, 16);
			this.col42.TabIndex = 172;
			this.col42.Click += new System.EventHandler(this.col48_Click);
			// 
			// col41
			// 
			this.col41.BackColor = System.Drawing.Color.Black;
			this.col41.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col41.Location = new System.Drawing.Point(4, 132);
			this.col41.Name = "col41";
			this.col41.Size = new System.Drawing.Size(16, 16);
			this.col41.TabIndex = 171;
			this.col41.Click += new System.EventHandler(this.col48_Click);
			// 
			// col40
			// 
			this.col40.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(0)), ((System.Byte)(128)));
			this.col40.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col40.Location = new System.Drawing.Point(172, 108);
			this.col40.Name = "col40";
			this.col40.Size = new System.Drawing.Size(16, 16);
			this.col40.TabIndex = 170;
			this.col40.Click += new System.EventHandler(this.col48_Click);
			// 
			// col39
			// 
			this.col39.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.col39.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col39.Location = new System.Drawing.Point(148, 108);
			this.col39.Name = "col39";
			this.col39.Size = new System.Drawing.Size(16, 16);
			this.col39.TabIndex = 169;
			this.col39.Click += new System.EventHandler(this.col48_Click);
			// 
			// col38
			// 
			this.col38.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.col38.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col38.Location = new System.Drawing.Point(124, 108);
			this.col38.Name = "col38";
			this.col38.Size = new System.Drawing.Size(16, 16);
			this.col38.TabIndex = 168;
			this.col38.Click += new System.EventHandler(this.col48_Click);
			// 
			// col37
			// 
			this.col37.BackColor = System.Drawing.Color.Navy;
			this.col37.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col37.Location = new System.Drawing.Point(100, 108);
			this.col37.Name = "col37";
			this.col37.Size = new System.Drawing.Size(16, 16);
			this.col37.TabIndex = 167;
			this.col37.Click += new System.EventHandler(this.col48_Click);
			// 
			// col36
			// 
			this.col36.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.col36.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col36.Location = new System.Drawing.Point(76, 108);
			this.col36.Name = "col36";
			this.col36.Size = new System.Drawing.Size(16, 16);
			this.col36.TabIndex = 166;
			this.col36.Click += new System.EventHandler(this.col48_Click);
			// 
			// col35
			// 
			this.col35.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.col35.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col35.Location = new System.Drawing.Point(52, 108);
			this.col35.Name = "col35";
			this.col35.Size = new System.Drawing.Size(16, 16);
			this.col35.TabIndex = 165;
			this.col35.Click += new System.EventHandler(this.col48_Click);
			// 
			// col34
			// 
			this.col34.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.col34.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col34.Location = new System.Drawing.Point(28, 108);
			this.col34.Name = "col34";
			this.col34.Size = new System.Drawing.Size(16, 16);
			this.col34.TabIndex = 164;
			this.col34.Click += new System.EventHandler(this.col48_Click);
			// 
			// col33
			// 
			this.col33.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.col33.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col33.Location = new System.Drawing.Point(4, 108);
			this.col33.Name = "col33";
			this.col33.Size = new System.Drawing.Size(16, 16);
			this.col33.TabIndex = 163;
			this.col33.Click += new System.EventHandler(this.col48_Click);
			// 
			// col32
			// 
			this.col32.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(0)), ((System.Byte)(255)));
			this.col32.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col32.Location = new System.Drawing.Point(172, 84);
			this.col32.Name = "col32";
			this.col32.Size = new System.Drawing.Size(16, 16);
			this.col32.TabIndex = 162;
			this.col32.Click += new System.EventHandler(this.col48_Click);
			// 
			// col31
			// 
			this.col31.BackColor = System.Drawing.Color.Purple;
			this.col31.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col31.Location = new System.Drawing.Point(148, 84);
			this.col31.Name = "col31";
			this.col31.Size = new System.Drawing.Size(16, 16);
			this.col31.TabIndex = 161;
			this.col31.Click += new System.EventHandler(this.col48_Click);
			// 
			// col30
			// 
			this.col30.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(160)));
			this.col30.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col30.Location = new System.Drawing.Point(124, 84);
			this.col30.Name = "col30";
			this.col30.Size = new System.Drawing.Size(16, 16);
			this.col30.TabIndex = 160;
			this.col30.Click += new System.EventHandler(this.col48_Click);
			// 
			// col29
			// 
			this.col29.BackColor = System.Drawing.Color.Blue;
			this.col29.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col29.Location = new System.Drawing.Point(100, 84);
			this.col29.Name = "col29";
			this.col29.Size = new System.Drawing.Size(16, 16);
			this.col29.TabIndex = 159;
			this.col29.Click += new System.EventHandler(this.col48_Click);
			// 
			// col28
			// 
			this.col28.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(64)));
			this.col28.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col28.Location = new System.Drawing.Point(76, 84);
			this.col28.Name = "col28";
			this.col28.Size = new System.Drawing.Size(16, 16);
			this.col28.TabIndex = 158;
			this.col28.Click += new System.EventHandler(this.col48_Click);
			// 
			// col27
			// 
			this.col27.BackColor = System.Drawing.Color.Green;
			this.col27.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col27.Location = new System.Drawing.Point(52, 84);
			this.col27.Name = "col27";
			this.col27.Size = new System.Drawing.Size(16, 16);
			this.col27.TabIndex = 157;
			this.col27.Click += new System.EventHandler(this.col48_Click);
			// 
			// col26
			// 
			this.col26.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.col26.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col26.Location = new System.Drawing.Point(28, 84);
			this.col26.Name = "col26";
			this.col26.Size = new System.Drawing.Size(16, 16);
			this.col26.TabIndex = 156;
			this.col26.Click += new System.EventHandler(this.col48_Click);
			// 
			// col25
			// 
			this.col25.BackColor = System.Drawing.Color.Maroon;
			this.col25.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col25.Location = new System.Drawing.Point(4, 84);
			this.col25.Name = "col25";
			this.col25.Size = new System.Drawing.Size(16, 16);
			this.col25.TabIndex = 155;
			this.col25.Click += new System.EventHandler(this.col48_Click);
			// 
			// col24
			// 
			this.col24.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(128)));
			this.col24.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col24.Location = new System.Drawing.Point(172, 60);
			this.col24.Name = "col24";
			this.col24.Size = new System.Drawing.Size(16, 16);
			this.col24.TabIndex = 154;
			this.col24.Click += new System.EventHandler(this.col48_Click);
			// 
			// col23
			// 
			this.col23.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.col23.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col23.Location = new System.Drawing.Point(148, 60);
			this.col23.Name = "col23";
			this.col23.Size = new System.Drawing.Size(16, 16);
			this.col23.TabIndex = 153;
			this.col23.Click += new System.EventHandler(this.col48_Click);
			// 
			// col22
			// 
			this.col22.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.col22.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col22.Location = new System.Drawing.Point(124, 60);
			this.col22.Name = "col22";
			this.col22.Size = new System.Drawing.Size(16, 16);
			this.col22.TabIndex = 152;
			this.col22.Click += new System.EventHandler(this.col48_Click);
			// 
			// col21
			// 
			this.col21.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(128)));
			this.col21.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col21.Location = new System.Drawing.Point(100, 60);
			this.col21.Name = "col21";
			this.col21.Size = new System.Drawing.Size(16, 16);
			this.col21.TabIndex = 151;
			this.col21.Click += new System.EventHandler(this.col48_Click);
			// 
			// col20
			// 
			this.col20.BackColor = System.Drawing.Color.Teal;
			this.col20.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col20.Location = new System.Drawing.Point(76, 60);
			this.col20.Name = "col20";
			this.col20.Size = new System.Drawing.Size(16, 16);
			this.col20.TabIndex = 150;
			this.col20.Click += new System.EventHandler(this.col48_Click);
			// 
			// col19
			// 
			this.col19.BackColor = System.Drawing.Color.Lime;
			this.col19.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col19.Location = new System.Drawing.Point(52, 60);
			this.col19.Name = "col19";
			this.col19.Size = new System.Drawing.Size(16, 16);
			this.col19.TabIndex = 149;
			this.col19.Click += new System.EventHandler(this.col48_Click);
			// 
			// col18
			// 
			this.col18.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(64)));
			this.col18.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col18.Location = new System.Drawing.Point(28, 60);
			this.col18.Name = "col18";
			this.col18.Size = new System.Drawing.Size(16, 16);
			this.col18.TabIndex = 148;
			this.col18.Click += new System.EventHandler(this.col48_Click);
			// 
			// col17
			// 
			this.col17.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.col17.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col17.Location = new System.Drawing.Point(4, 60);
			this.col17.Name = "col17";
			this.col17.Size = new System.Drawing.Size(16, 16);
			this.col17.TabIndex = 147;
			this.col17.Click += new System.EventHandler(this.col48_Click);
			// 
			// col16
			// 
			this.col16.BackColor = System.Drawing.Color.Fuchsia;
			this.col16.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col16.Location = new System.Drawing.Point(172, 36);
			this.col16.Name = "col16";
			this.col16.Size = new System.Drawing.Size(16, 16);
			this.col16.TabIndex = 146;
			this.col16.Click += new System.EventHandler(this.col48_Click);
			// 
			// col15
			// 
			this.col15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(192)));
			this.col15.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col15.Location = new System.Drawing.Point(148, 36);
			this.col15.Name = "col15";
			this.col15.Size = new System.Drawing.Size(16, 16);
			this.col15.TabIndex = 145;
			this.col15.Click += new System.EventHandler(this.col48_Click);
			// 
			// col14
			// 
			this.col14.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(192)));
			this.col14.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col14.Location = new System.Drawing.Point(124, 36);
			this.col14.Name = "col14";
			this.col14.Size = new System.Drawing.Size(16, 16);
			this.col14.TabIndex = 144;
			this.col14.Click += new System.EventHandler(this.col48_Click);
			// 
			// col13
			// 
			this.col13.BackColor = System.Drawing.Color.Cyan;
			this.col13.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col13.Location = new System.Drawing.Point(100, 36);
			this.col13.Name = "col13";
			this.col13.Size = new System.Drawing.Size(16, 16);
			this.col13.TabIndex = 143;
			this.col13.Click += new System.EventHandler(this.col48_Click);
			// 
			// col12
			// 
			this.col12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(64)));
			this.col12.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col12.Location = new System.Drawing.Point(76, 36);
			this.col12.Name = "col12";
			this.col12.Size = new System.Drawing.Size(16, 16);
			this.col12.TabIndex = 142;
			this.col12.Click += new System.EventHandler(this.col48_Click);
			// 
			// col11
			// 
			this.col11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(0)));
			this.col11.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col11.Location = new System.Drawing.Point(52, 36);
			this.col11.Name = "col11";
			this.col11.Size = new System.Drawing.Size(16, 16);
			this.col11.TabIndex = 141;
			this.col11.Click += new System.EventHandler(this.col48_Click);
			// 
			// col10
			// 
			this.col10.BackColor = System.Drawing.Color.Yellow;
			this.col10.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col10.Location = new System.Drawing.Point(28, 36);
			this.col10.Name = "col10";
			this.col10.Size = new System.Drawing.Size(16, 16);
			this.col10.TabIndex = 140;
			this.col10.Click += new System.EventHandler(this.col48_Click);
			// 
			// col9
			// 
			this.col9.BackColor = System.Drawing.Color.Red;
			this.col9.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col9.Location = new System.Drawing.Point(4, 36);
			this.col9.Name = "col9";
			this.col9.Size = new System.Drawing.Size(16, 16);
			this.col9.TabIndex = 139;
			this.col9.Click += new System.EventHandler(this.col48_Click);
			// 
			// col8
			// 
			this.col8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.col8.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col8.Location = new System.Drawing.Point(172, 12);
			this.col8.Name = "col8";
			this.col8.Size = new System.Drawing.Size(16, 16);
			this.col8.TabIndex = 138;
			this.col8.Click += new System.EventHandler(this.col48_Click);
			// 
			// col7
			// 
			this.col7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(192)));
			this.col7.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col7.Location = new System.Drawing.Point(148, 12);
			this.col7.Name = "col7";
			this.col7.Size = new System.Drawing.Size(16, 16);
			this.col7.TabIndex = 137;
			this.col7.Click += new System.EventHandler(this.col48_Click);
			// 
			// col6
			// 
			this.col6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.col6.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col6.Location = new System.Drawing.Point(124, 12);
			this.col6.Name = "col6";
			this.col6.Size = new System.Drawing.Size(16, 16);
			this.col6.TabIndex = 136;
			this.col6.Click += new System.EventHandler(this.col48_Click);
			// 
			// col5
			// 
			this.col5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.col5.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col5.Location = new System.Drawing.Point(100, 12);
			this.col5.Name = "col5";
			this.col5.Size = new System.Drawing.Size(16, 16);
			this.col5.TabIndex = 135;
			this.col5.Click += new System.EventHandler(this.col48_Click);
			// 
			// col4
			// 
			this.col4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.col4.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col4.Location = new System.Drawing.Point(76, 12);
			this.col4.Name = "col4";
			this.col4.Size = new System.Drawing.Size(16, 16);
			this.col4.TabIndex = 134;
			this.col4.Click += new System.EventHandler(this.col48_Click);
			// 
			// col3
			// 
			this.col3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.col3.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col3.Location = new System.Drawing.Point(52, 12);
			this.col3.Name = "col3";
			this.col3.Size = new System.Drawing.Size(16, 16);
			this.col3.TabIndex = 133;
			this.col3.Click += new System.EventHandler(this.col48_Click);
			// 
			// col2
			// 
			this.col2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.col2.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col2.Location = new System.Drawing.Point(28, 12);
			this.col2.Name = "col2";
			this.col2.Size = new System.Drawing.Size(16, 16);
			this.col2.TabIndex = 132;
			this.col2.Click += new System.EventHandler(this.col48_Click);
			// 
			// col1
			// 
			this.col1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.col1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.col1.Location = new System.Drawing.Point(4, 12);
			this.col1.Name = "col1";
			this.col1.Size = new System.Drawing.Size(16, 16);
			this.col1.TabIndex = 131;
			this.col1.Click += new System.EventHandler(this.col48_Click);
			// 
			// addCustomBtn
			// 
			this.addCustomBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.addCustomBtn.BackColor = System.Drawing.Color.Transparent;
			this.addCustomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.addCustomBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.addCustomBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.addCustomBtn.Location = new System.Drawing.Point(224, 321);
			this.addCustomBtn.LockResize = false;
			this.addCustomBtn.Name = "addCustomBtn";
			this.addCustomBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("addCustomBtn.NormalSkin")));
			this.addCustomBtn.ShowShadow = false;
			this.addCustomBtn.Size = new System.Drawing.Size(194, 25);
			this.addCustomBtn.TabIndex = 9;
			this.addCustomBtn.Text = "Add to custom colors";
			this.addCustomBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.addCustomBtn.Click += new System.EventHandler(this.addCustomBtn_Click);
			this.addCustomBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.addCustomBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.addCustomBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// lumPanel
			// 
			this.lumPanel.BackColor = System.Drawing.Color.Transparent;
			this.lumPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lumPanel.Controls.Add(this.lumSelector);
			this.lumPanel.Location = new System.Drawing.Point(392, 32);
			this.lumPanel.Name = "lumPanel";
			this.lumPanel.Size = new System.Drawing.Size(32, 176);
			this.lumPanel.TabIndex = 153;
			// 
			// lumSelector
			// 
			this.lumSelector.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.lumSelector.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lumSelector.Location = new System.Drawing.Point(0, 0);
			this.lumSelector.Lum = 0;
			this.lumSelector.Name = "lumSelector";
			this.lumSelector.SelectedColor = System.Drawing.Color.Red;
			this.lumSelector.Size = new System.Drawing.Size(30, 174);
			this.lumSelector.TabIndex = 0;
			this.lumSelector.LumChanged += new System.EventHandler(this.lumSelector_LumChanged);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.closeBtn.Location = new System.Drawing.Point(401, 6);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.ShowShadow = false;
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 151;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.closeBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.closeBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.cancelBtn.Location = new System.Drawing.Point(112, 318);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.Size = new System.Drawing.Size(97, 30);
			this.cancelBtn.TabIndex = 10;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.cancelBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.cancelBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.okBtn.BackColor = System.Drawing.Color.Transparent;
			this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.okBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.okBtn.Location = new System.Drawing.Point(8, 318);
			this.okBtn.LockResize = false;
			this.okBtn.Name = "okBtn";
			this.okBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("okBtn.NormalSkin")));
			this.okBtn.ShowShadow = false;
			this.okBtn.Size = new System.Drawing.Size(97, 30);
			this.okBtn.TabIndex = 1;
			this.okBtn.Text = "OK";
			this.okBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.okBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.okBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.okBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			// 
			// customColLabel
			// 
			this.customColLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.customColLabel.BackColor = System.Drawing.Color.Transparent;
			this.customColLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.customColLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.customColLabel.Location = new System.Drawing.Point(8, 244);
			this.customColLabel.Name = "customColLabel";
			this.customColLabel.Size = new System.Drawing.Size(184, 23);
			this.customColLabel.TabIndex = 148;
			this.customColLabel.Text = "Custom colors:";
			this.customColLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// basicColorLabel
			// 
			this.basicColorLabel.BackColor = System.Drawing.Color.Transparent;
			this.basicColorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.basicColorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.basicColorLabel.Location = new System.Drawing.Point(8, 5);
			this.basicColorLabel.Name = "basicColorLabel";
			this.basicColorLabel.Size = new System.Drawing.Size(192, 23);
			this.basicColorLabel.TabIndex = 131;
			this.basicColorLabel.Text = "Basic colors:";
			this.basicColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.basicColorLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.basicColorLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.basicColorLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// ColorPickerDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(432, 352);
			this.ControlBox = false;
			this.Controls.Add(this.mat);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ColorPickerDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ColorPickerDlg";
			this.SizeChanged += new System.EventHandler(this.ColorPickerDlg_SizeChanged);
			this.VisibleChanged += new System.EventHandler(this.ColorPickerDlg_VisibleChanged);
			this.Load += new System.EventHandler(this.ColorPickerDlg_Load);
			this.mat.ResumeLayout(false);
			this.customPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.selColorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.blueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.blueEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.greenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.greenEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.redLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.redEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lumLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lumEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.satLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.satEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hueEdit)).EndInit();
			this.hueSatPanel.ResumeLayout(false);
			this.colorsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.addCustomBtn)).EndInit();
			this.lumPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.okBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customColLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.basicColorLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ColorPickerDlg_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The width and height check skips building a region for a zero-size window. The 10-pixel
		/// corners match mat.CornerRadius.
		/// </summary>
		private void ColorPickerDlg_SizeChanged(object sender, System.EventArgs e)
		{
			// form has been resized
			if (this.Width != 0 && this.Height != 0)
				this.Region = NativeMethods.CreateRoundRectRgn(this.ClientRectangle, 10, 10);
		}

		#region Properties

		public Color[] CustomColors
		{
			// The getter returns a copy, so callers cannot change the stored list. It holds 0..16
			// colors in slot order, which after wrapping is not the order they were added.
			get
			{
				Color[] colors = new Color[this.m_arrCustomColors.Count];
				this.m_arrCustomColors.CopyTo(colors);
				return colors;
			}
		}

		/// <summary>
		/// Read this after the dialog closes to get the result; writing it moves both selectors and
		/// rewrites the RGB edits.
		/// </summary>
		public Color SelectedColor
		{
			get{return this.colorPanel.BackColor;}
			set 
			{
				// Setting the current color again is a no-op, so the edits are not rewritten.
				// Color equality also compares the named state, so Color.Silver differs from
				// FromArgb(192,192,192).
				if (this.SelectedColor != value)
				{
					// The HSL result is packed into a Color: R is hue, G is saturation and B is
					// luminance, each 0..255.
					Color hslColor = ColorHelper.RGBtoHSL(value);
					this.hueSatSelector.Hue = hslColor.R;
					this.hueSatSelector.Saturation = hslColor.G;
					// The luminance bar receives the full RGB color here, while
					// hueSatSelector_PickerChanged gives it the hue/saturation color instead.
					this.lumSelector.SelectedColor = value;
					this.lumSelector.Lum = hslColor.B;

					// trick for avoid recall
					this.hueSatSelector.Tag = "1";
					this.lumSelector.Tag = "1";

					// Only the RGB edits are written here. Hue, saturation and luminance reach
					// their edits through the selector change handlers.
					this.redEdit.Text = value.R.ToString();
					this.greenEdit.Text = value.G.ToString();
					this.blueEdit.Text = value.B.ToString();
					this.colorPanel.BackColor = value;

					// Clearing both flags restores normal behavior, in which a selector change
					// rebuilds RGB from HSL.
					this.hueSatSelector.Tag = null;
					this.lumSelector.Tag = null;
				}
			}
		}

		#endregion

		/// <summary>
		/// closeBtn also carries DialogResult.Cancel, so a modal ShowDialog ends with Cancel either
		/// way.
		/// </summary>
		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// This is the shared click handler for all 48 basic cells and all 16 custom cells. Only
		/// the clicked cell keeps a Fixed3D border.
		/// </summary>
		private void col48_Click(object sender, System.EventArgs e)
		{
			// clear the selection marks of all color cells
			foreach (Panel panel in this.colorsPanel.Controls)
				panel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			foreach (Panel panel in this.customPanel.Controls)
				panel.BorderStyle = System.Windows.Forms.BorderStyle.None;

			// mark the clicked cell and take its color
			Panel selPanel = (Panel)sender;
			selPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

			// A "1" Tag tells the selector handlers not to rebuild RGB from HSL. The exact cell
			// color then survives, instead of one rounded through the byte HSL conversion.
			this.hueSatSelector.Tag = "1";
			this.lumSelector.Tag = "1";
			// Going through the edits drops any known-color name: clicking col9 (Color.Red) gives
			// FromArgb(255,0,0), with alpha 255.
			this.redEdit.Text = selPanel.BackColor.R.ToString();
			this.greenEdit.Text = selPanel.BackColor.G.ToString();
			this.blueEdit.Text = selPanel.BackColor.B.ToString();

			// The flags are still "1" during this call, so selector handlers triggered by it leave
			// the RGB edits just written unchanged.
			this.SelectedColor = Color.FromArgb(
				Convert.ToInt32(this.redEdit.Text),
				Convert.ToInt32(this.greenEdit.Text),
				Convert.ToInt32(this.blueEdit.Text));
			this.hueSatSelector.Tag = null;
			this.lumSelector.Tag = null;
		}

		#region Localizable Members

		public void Localize(Localizer localizer)
		{
			// Any exception from the localizer shows a single warning and stops there, so the
			// controls after the failing call keep their earlier skins and text.
			try
			{
				// With no localizer, the designer captions and skins stay in place.
				if (localizer == null) return;

				// mat gets its texture from the backgroundImage attribute of the dialog's node.
				this.mat.TextureImage = localizer.GetImage(XmlNodes.ColorPickerDlg, XmlAttributes.backgroundImage);

				// Child control Localize methods
				this.lumSelector.Localize(localizer);
				// -Main buttons-
				this.okBtn.NormalSkin = localizer.GetImage(XmlNodes.okBtn);
				// Each skinned button takes three images from one node, default, active and
				// pressed; closeBtn gets images but no caption.
				this.okBtn.ActiveSkin = localizer.GetImage(XmlNodes.okBtn, XmlAttributes.activeImage);
				this.okBtn.PressedSkin = localizer.GetImage(XmlNodes.okBtn, XmlAttributes.pressedImage);
				this.okBtn.Text = localizer.GetString(XmlNodes.okBtn);
				//
				this.cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.cancelBtn);
				this.cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.cancelBtn, XmlAttributes.activeImage);
				this.cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.cancelBtn, XmlAttributes.pressedImage);
				this.cancelBtn.Text = localizer.GetString(XmlNodes.cancelBtn);
				//
				this.addCustomBtn.NormalSkin = localizer.GetImage(XmlNodes.addCustomBtn);
				this.addCustomBtn.ActiveSkin = localizer.GetImage(XmlNodes.addCustomBtn, XmlAttributes.activeImage);
				this.addCustomBtn.PressedSkin = localizer.GetImage(XmlNodes.addCustomBtn, XmlAttributes.pressedImage);
				this.addCustomBtn.Text = localizer.GetString(XmlNodes.addCustomBtn);
				//
				this.closeBtn.NormalSkin = localizer.GetImage(XmlNodes.cpCloseBtn);
				this.closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.cpCloseBtn, XmlAttributes.activeImage);
				this.closeBtn.PressedSkin = localizer.GetImage(XmlNodes.cpCloseBtn, XmlAttributes.pressedImage);
				// -Labels-
				this.basicColorLabel.Text = localizer.GetString(XmlNodes.basicColLabel);
				this.selColorLabel.Text = localizer.GetString(XmlNodes.editColor);
				this.customColLabel.Text = localizer.GetString(XmlNodes.customColLabel);
				this.hueLabel.Text = localizer.GetString(XmlNodes.hueLabel);
				this.satLabel.Text = localizer.GetString(XmlNodes.saturLabel);
				this.lumLabel.Text = localizer.GetString(XmlNodes.lumLabel);
				this.redLabel.Text = localizer.GetString(XmlNodes.redLabel);
				this.greenLabel.Text = localizer.GetString(XmlNodes.greenLabel);
				this.blueLabel.Text = localizer.GetString(XmlNodes.blueLabel);
				//
				// -Tooltip-
				this.toolTip.SetToolTip(this.okBtn, localizer.GetHint(XmlNodes.okBtn));
				// The strings stored here are not shown by toolTip itself; okBtn_MouseEnter reads
				// them back and passes them to the owner.
				this.toolTip.SetToolTip(this.cancelBtn, localizer.GetHint(XmlNodes.cancelBtn));
				this.toolTip.SetToolTip(this.addCustomBtn, localizer.GetHint(XmlNodes.addCustomBtn));
				this.toolTip.SetToolTip(this.closeBtn, localizer.GetHint(XmlNodes.cpCloseBtn));
				// Each edit takes its hint from the node of its matching label.
				this.toolTip.SetToolTip(this.hueEdit, localizer.GetHint(XmlNodes.hueLabel));
				this.toolTip.SetToolTip(this.satEdit, localizer.GetHint(XmlNodes.saturLabel));
				this.toolTip.SetToolTip(this.lumEdit, localizer.GetHint(XmlNodes.lumLabel));
				this.toolTip.SetToolTip(this.redEdit, localizer.GetHint(XmlNodes.redLabel));
				this.toolTip.SetToolTip(this.greenEdit, localizer.GetHint(XmlNodes.greenLabel));
				this.toolTip.SetToolTip(this.blueEdit, localizer.GetHint(XmlNodes.blueLabel));
			}
			catch (Exception ex)
			{
				// Only the exception message reaches the user, through a warning box with an OK
				// button.
				MessageShower.ShowWarningOK(ex.Message);
			}
		}

		#endregion

		/// <summary>
		/// The hue and saturation edits are always refreshed, while RGB and colorPanel are
		/// refreshed only when Tag is clear.
		/// </summary>
		private void hueSatSelector_PickerChanged(object sender, System.EventArgs e)
		{
			this.hueEdit.Text = this.hueSatSelector.Hue.ToString();
			this.satEdit.Text = this.hueSatSelector.Saturation.ToString();

			// col48_Click and the RGB branch of hueEdit_KeyUp set Tag to "1" around their
			// SelectedColor call, which skips this rebuild.
			if (this.hueSatSelector.Tag == null)
			{
				// Hue, saturation and luminance all use a 0..255 scale, so the byte casts do not
				// truncate.
				Color selColor = ColorHelper.HSLtoRGB((byte)this.hueSatSelector.Hue, (byte)this.hueSatSelector.Saturation, (byte)this.lumSelector.Lum);
				this.redEdit.Text = selColor.R.ToString();
				this.greenEdit.Text = selColor.G.ToString();
				this.blueEdit.Text = selColor.B.ToString();
				this.colorPanel.BackColor = selColor;
			}

			// This keeps the luminance bar showing the current hue and saturation.
			this.lumSelector.SelectedColor = this.hueSatSelector.SelectedColor;
		}

		/// <summary>
		/// Recomputes RGB from the current hue and saturation together with the new luminance, the
		/// same way hueSatSelector_PickerChanged does.
		/// </summary>
		private void lumSelector_LumChanged(object sender, System.EventArgs e)
		{
			if (this.lumSelector.Tag == null)
			{
				// update color panel
				Color selColor = ColorHelper.HSLtoRGB((byte)this.hueSatSelector.Hue, (byte)this.hueSatSelector.Saturation, (byte)this.lumSelector.Lum);
				this.redEdit.Text = selColor.R.ToString();
				this.greenEdit.Text = selColor.G.ToString();
				this.blueEdit.Text = selColor.B.ToString();
				this.colorPanel.BackColor = selColor;
			}

			// lumEdit is written after the Tag check, so it follows the bar even when RGB is left
			// alone.
			this.lumEdit.Text = this.lumSelector.Lum.ToString();
		}

		/// <summary>
		/// This is the shared KeyUp handler for all six edits. Values are clamped to 0..255: "300"
		/// becomes "255". Text that does not parse, or overflows int, becomes "0". Either case
		/// selects all so the next keystroke replaces it.
		/// </summary>
		private void hueEdit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool invalid = false;
			try
			{
				// An empty edit, for example after backspacing the last digit, throws here and is
				// reset to "0" by the catch below.
				int val = Convert.ToInt32(((SkinEdit)sender).Text);
				if (val > 255)
				{
					val = 255; invalid = true;
				}
				if (val < 0)
				{
					val = 0; invalid = true;
				}

				((SkinEdit)sender).Text = val.ToString();
			}
			catch
			{
				((SkinEdit)sender).Text = "0";
				invalid = true;
			}
			// SelectAll runs only after a correction, so normal typing keeps the caret where it
			// is.
			if (invalid) ((SkinEdit)sender).SelectAll();

			// HSL edits drive the selectors with Tag null, so their handlers recompute RGB. RGB
			// edits set Tag first so the typed RGB is not overwritten.
			if (sender.Equals(this.hueEdit) || sender.Equals(this.satEdit) || sender.Equals(this.lumEdit))
			{
				// change the color in panels
				this.hueSatSelector.Hue = Convert.ToInt32(this.hueEdit.Text);
				// Every KeyUp in an HSL edit reads all three HSL edits, not only the one that sent
				// it, and sets hue, saturation and luminance together.
				this.hueSatSelector.Saturation = Convert.ToInt32(this.satEdit.Text);
				this.lumSelector.Lum = Convert.ToInt32(this.lumEdit.Text);
			}
			else
			{
				// change the color in the hue and lum panels
				this.hueSatSelector.Tag = "1";
				this.lumSelector.Tag = "1";
				// The color is built from all three RGB edits with alpha 255, then goes through
				// SelectedColor, which moves the selectors.
				Color c = Color.FromArgb(
					Convert.ToInt32(this.redEdit.Text),
					Convert.ToInt32(this.greenEdit.Text),
					Convert.ToInt32(this.blueEdit.Text));

				this.SelectedColor = c;
				this.hueSatSelector.Tag = null;
				this.lumSelector.Tag = null;
			}
		}

		/// <summary>
		/// Shared by the buttons and the edits: pressing any of them hides the owner's hint.
		/// </summary>
		private void okBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// hide the tip if the owner implements IActionNotify
			if (this.Owner != null && this.Owner is IActionNotify)
				((IActionNotify)this.Owner).HideHint();
		}

		/// <summary>
		/// Leaving a control also hides the hint, so one never outlives the pointer.
		/// </summary>
		private void okBtn_MouseLeave(object sender, System.EventArgs e)
		{
			// hide the tip if the owner implements IActionNotify
			if (this.Owner != null && this.Owner is IActionNotify)
				((IActionNotify)this.Owner).HideHint();
		}

		/// <summary>
		/// toolTip is inactive and only stores text. Hints are shown through the owner when it
		/// implements IActionNotify, otherwise not at all.
		/// </summary>
		private void okBtn_MouseEnter(object sender, System.EventArgs e)
		{
			// show the tip if the owner implements IActionNotify
			if (this.Owner != null && this.Owner is IActionNotify)
				((IActionNotify)this.Owner).ShowHint(toolTip.GetToolTip(sender as Control));
		}

		/// <summary>
		/// Custom colors fill a ring of sixteen slots. The first sixteen adds append, and after
		/// that each add overwrites the oldest slot. With m_nCustIndex at 16 (the 17th add), wraps is
		/// 1 and index is 0, so cust1 is replaced.
		/// </summary>
		private void addCustomBtn_Click(object sender, System.EventArgs e)
		{
			this.m_nCustIndex++;

			// The color is read from the RGB edits, which hold the same values as colorPanel after
			// every update path above.
			Color color = Color.FromArgb(
				Convert.ToInt32(this.redEdit.Text),
				Convert.ToInt32(this.greenEdit.Text),
				Convert.ToInt32(this.blueEdit.Text));

			// Adds 1 to 16 have indexes 0 to 15 and wraps 0, so they append; the 33rd add has
			// index 32 and wraps 2, so it goes to slot 0 again.
			int wraps = this.m_nCustIndex/16;
			if (wraps == 0)
			{
				// Appending only while wraps is 0 keeps the list count equal to the number of
				// filled cells, up to sixteen.
				this.m_arrCustomColors.Add(color);
				// customPanel.Controls keeps the order cust1..cust16 from InitializeComponent, so
				// list index and cell index stay matched.
				this.customPanel.Controls[this.m_nCustIndex].BackColor = color;
			}
			else
			{
				int index = this.m_nCustIndex%16;
				// The list entry and the cell are overwritten at the same slot, so CustomColors
				// stays matched to the cells.
				this.m_arrCustomColors[index] = color;
				this.customPanel.Controls[index].BackColor = color;
			}
		}

		#region Draging

		/// <summary>
		/// Shared with basicColorLabel, so a press on either starts a drag.
		/// </summary>
		private void mat_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The move cursor is set on the whole form for the length of the drag.
			this.Cursor = Cursors.SizeAll;
			// Screen coordinates are stored, so each move only needs the delta from the previous
			// position.
			this.m_prevPoint = Cursor.Position;
		}

		private void mat_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Cursor = Cursors.Default;
			// Resetting to Point.Empty ends the drag for both mat_MouseMove and PreFilterMessage.
			this.m_prevPoint = Point.Empty;
		}

		private void mat_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Point.Empty marks "not dragging". A press exactly at screen (0,0) therefore reads as
			// no drag.
			if (!this.m_prevPoint.IsEmpty)
			{
				Point point = Cursor.Position;
				int dx = point.X - m_prevPoint.X;
				int dy = point.Y - m_prevPoint.Y;
				// Moves the form by the cursor delta: a cursor going from (100,100) to (105,98)
				// shifts the form by (5,-2).
				point = this.DesktopLocation;
				point.Offset(dx, dy);
				this.DesktopLocation = point;
				// Taking the position again means the next move is measured from where this step
				// ended.
				m_prevPoint = Cursor.Position;
			}
		}

		#endregion


		#region IMessageFilter Members

		/// <summary>
		/// This filter is application-wide. While a drag is in progress it consumes every
		/// WM_MOUSEMOVE on the thread, so no control, including mat_MouseMove, sees mouse moves
		/// until mouse-up clears m_prevPoint.
		/// </summary>
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			// This overide is being used for a hack. It would be better to set Capture
			// to true. The major problem with this is that all other window events are not 
			// being received while Capture is true, including the close button and all the 
			// menus ...
			if (m.Msg == WM_MOUSEMOVE && !m_prevPoint.IsEmpty)
			{
                // Cursor.Position is in screen coordinates whichever window the message was aimed
                // at, unlike the message's own client coordinates.
                Point point = Cursor.Position;

				// while draggin around my form, set the data to
				// my form's location... no fancy image dragging
				int dx = point.X - m_prevPoint.X;
				int dy = point.Y - m_prevPoint.Y;
				Point location = this.Location;
				location.Offset(dx, dy);
				this.Location = location;
				m_prevPoint = point;
				// Returning true consumes the message, so no window receives this move.
				return true;
			}
			// Other messages, and moves while no drag is active, pass through unchanged.
			return false;
		}

		#endregion

		/// <summary>
		/// The filter is installed only while the dialog is shown, so a hidden dialog never
		/// intercepts the application's mouse moves.
		/// </summary>
		private void ColorPickerDlg_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
				Application.AddMessageFilter(this);
			else
				Application.RemoveMessageFilter(this);
		}

	}
}
