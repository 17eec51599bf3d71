/*
 * A borderless form for a part's type and up to eight subtypes, in one of two modes chosen by
 * AsFilterDialog. The caller sets PartInfo and AsFilterDialog, then calls Localize before showing
 * the form. OnLoad then fills the nine check lists from localized lists, and in filter mode it
 * restores their check marks from PartInfo. In filter mode, each list that closes rebuilds
 * PartInfo as bit sets from the check marks and may raise FilterChanged. In edit mode, OK and
 * Apply copy the selected indices into PartInfo. With an active layer they may first save the
 * layer as a part file in a catalog folder, then write a parts_info row to an Access database
 * through OleDb.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Bradanor.SA.IO;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using System.Data.OleDb;
using Bradanor.SA.MarshalDialogs;

namespace Bradanor.SA.Tools
{
	/// <summary>
	/// Each button and combo is placed on gradientPanel. The form's own region is rounded in
	/// OnResize.
	/// </summary>
	public class PartInfoDlg : System.Windows.Forms.Form, ILocalizable
	{
		#region ControlMembers
		private Bradanor.SA.Gui.SkinButton okBtn;
		private Bradanor.SA.Gui.SkinButton closeBtn;
		private Bradanor.SA.Gui.SkinLabel captionLabel;
		private Bradanor.SA.Gui.GradientPanel gradientPanel;
		private Bradanor.SA.MarshalDialogs.ExSaveFileDialog saveDlg;
		#endregion
		/// <summary>
		/// Only Localize sets this. OnLoad fills the lists only when it is set, and OK and Apply
		/// read it for their save prompts, so Localize is expected to run before those.
		/// </summary>
		private Localizer		m_localizer;
		// layer info
		private SPartInfo		m_partInfo;
		/// <summary>
		/// comboSubTypeN always stands for subtype[N]. On screen, comboSubType1 sits above
		/// comboSubType2 even though it was declared after it.
		/// </summary>
		private Bradanor.SA.Gui.CheckComboBox comboSubType7;
		private Bradanor.SA.Gui.CheckComboBox comboSubType6;
		private Bradanor.SA.Gui.CheckComboBox comboSubType5;
		private Bradanor.SA.Gui.CheckComboBox comboSubType4;
		private Bradanor.SA.Gui.CheckComboBox comboSubType3;
		private Bradanor.SA.Gui.CheckComboBox comboSubType1;
		private Bradanor.SA.Gui.CheckComboBox comboSubType2;
		private Bradanor.SA.Gui.CheckComboBox comboSubType0;
		/// <summary>
		/// When editing, its selected index becomes the part type. In filter mode, its checked
		/// items form a bit set stored as the type.
		/// </summary>
		private Bradanor.SA.Gui.CheckComboBox comboType;
		/// <summary>
		/// The tooltip is inactive and is used only to store hint texts that the mouse handlers
		/// pass to the owner form.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// This list is empty until OnLoad fills it, so SetSubtypes, the selection repaint and the
		/// DropUp rebuild handle no subtype lists before then.
		/// </summary>
		private ArrayList m_comboList;
		private System.ComponentModel.IContainer components;
		private Bradanor.SA.Gui.SkinButton cancelBtn;
		private Bradanor.SA.Gui.SkinButton applyBtn;

		public PartInfoDlg()
		{
			InitializeComponent();

			// Starts from SPartInfo(0) so PartInfo is never null before a caller assigns one.
			PartInfo = new SPartInfo(0);
			m_comboList = new ArrayList();
			// This clears the caption tag, so the form starts in edit mode.
			AsFilterDialog = false;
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

		/// <summary>
		/// Designer layout. All nine combos share the ItemCheckChanged and DropUp handlers, and the
		/// okBtn_Mouse* handlers also serve the other buttons and comboSubType1. The comboType
		/// items set here are replaced in OnLoad once a localizer is present.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PartInfoDlg));
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.applyBtn = new Bradanor.SA.Gui.SkinButton();
			this.cancelBtn = new Bradanor.SA.Gui.SkinButton();
			this.captionLabel = new Bradanor.SA.Gui.SkinLabel();
			this.closeBtn = new Bradanor.SA.Gui.SkinButton();
			this.okBtn = new Bradanor.SA.Gui.SkinButton();
			this.comboSubType7 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboSubType6 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboSubType5 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboSubType4 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboSubType3 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboSubType1 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboSubType2 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboSubType0 = new Bradanor.SA.Gui.CheckComboBox();
			this.comboType = new Bradanor.SA.Gui.CheckComboBox();
			this.saveDlg = new Bradanor.SA.MarshalDialogs.ExSaveFileDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.okBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboType)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.applyBtn);
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.Controls.Add(this.captionLabel);
			this.gradientPanel.Controls.Add(this.closeBtn);
			this.gradientPanel.Controls.Add(this.okBtn);
			this.gradientPanel.Controls.Add(this.comboSubType7);
			this.gradientPanel.Controls.Add(this.comboSubType6);
			this.gradientPanel.Controls.Add(this.comboSubType5);
			this.gradientPanel.Controls.Add(this.comboSubType4);
			this.gradientPanel.Controls.Add(this.comboSubType3);
			this.gradientPanel.Controls.Add(this.comboSubType1);
			this.gradientPanel.Controls.Add(this.comboSubType2);
			this.gradientPanel.Controls.Add(this.comboSubType0);
			this.gradientPanel.Controls.Add(this.comboType);
			this.gradientPanel.CornerRadius = 5;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.gradientPanel.ShadowStyle = Bradanor.SA.Gui.ShadowStyle.Horizontal;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(208, 384);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(222, 229, 178);
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.applyBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.applyBtn.Location = new System.Drawing.Point(104, 324);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.ShowShadow = false;
			this.applyBtn.Size = new System.Drawing.Size(97, 30);
			this.applyBtn.TabIndex = 22;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			this.applyBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			this.applyBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.applyBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.cancelBtn.Location = new System.Drawing.Point(8, 356);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.Size = new System.Drawing.Size(194, 25);
			this.cancelBtn.TabIndex = 21;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			this.cancelBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			this.cancelBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			// 
			// captionLabel
			// 
			this.captionLabel.BackColor = System.Drawing.Color.Transparent;
			this.captionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.captionLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.captionLabel.Location = new System.Drawing.Point(12, 7);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.Size = new System.Drawing.Size(156, 16);
			this.captionLabel.TabIndex = 20;
			this.captionLabel.Text = "Information";
			// 
			// closeBtn
			// 
			this.closeBtn.ActiveSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.ActiveSkin")));
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Location = new System.Drawing.Point(179, 3);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.PressedSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.PressedSkin")));
			this.closeBtn.ShowShadow = false;
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 19;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.closeBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			this.closeBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.BackColor = System.Drawing.Color.Transparent;
			this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.okBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.okBtn.Location = new System.Drawing.Point(8, 324);
			this.okBtn.LockResize = false;
			this.okBtn.Name = "okBtn";
			this.okBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("okBtn.NormalSkin")));
			this.okBtn.ShowShadow = false;
			this.okBtn.Size = new System.Drawing.Size(97, 30);
			this.okBtn.TabIndex = 18;
			this.okBtn.Text = "OK";
			this.okBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			this.okBtn.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			this.okBtn.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.okBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			// 
			// comboSubType7
			// 
			this.comboSubType7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType7.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType7.DropDownWidth = 220;
			this.comboSubType7.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType7.ExpandButtonNormal")));
			this.comboSubType7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType7.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType7.ItemHeight = 26;
			this.comboSubType7.Location = new System.Drawing.Point(13, 288);
			this.comboSubType7.Name = "comboSubType7";
			this.comboSubType7.Size = new System.Drawing.Size(182, 32);
			this.comboSubType7.TabIndex = 17;
			this.comboSubType7.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType7.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType7.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType7.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboSubType6
			// 
			this.comboSubType6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType6.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType6.DropDownWidth = 220;
			this.comboSubType6.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType6.ExpandButtonNormal")));
			this.comboSubType6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType6.ItemHeight = 26;
			this.comboSubType6.Location = new System.Drawing.Point(13, 256);
			this.comboSubType6.Name = "comboSubType6";
			this.comboSubType6.Size = new System.Drawing.Size(182, 32);
			this.comboSubType6.TabIndex = 16;
			this.comboSubType6.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType6.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType6.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType6.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboSubType5
			// 
			this.comboSubType5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType5.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType5.DropDownWidth = 220;
			this.comboSubType5.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType5.ExpandButtonNormal")));
			this.comboSubType5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType5.ItemHeight = 26;
			this.comboSubType5.Location = new System.Drawing.Point(13, 224);
			this.comboSubType5.Name = "comboSubType5";
			this.comboSubType5.Size = new System.Drawing.Size(182, 32);
			this.comboSubType5.TabIndex = 15;
			this.comboSubType5.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType5.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType5.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType5.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboSubType4
			// 
			this.comboSubType4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType4.DropDownWidth = 220;
			this.comboSubType4.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType4.ExpandButtonNormal")));
			this.comboSubType4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType4.ItemHeight = 26;
			this.comboSubType4.Location = new System.Drawing.Point(13, 192);
			this.comboSubType4.Name = "comboSubType4";
			this.comboSubType4.Size = new System.Drawing.Size(182, 32);
			this.comboSubType4.TabIndex = 14;
			this.comboSubType4.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType4.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType4.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType4.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboSubType3
			// 
			this.comboSubType3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType3.DropDownWidth = 220;
			this.comboSubType3.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType3.ExpandButtonNormal")));
			this.comboSubType3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType3.ItemHeight = 26;
			this.comboSubType3.Location = new System.Drawing.Point(13, 160);
			this.comboSubType3.Name = "comboSubType3";
			this.comboSubType3.Size = new System.Drawing.Size(182, 32);
			this.comboSubType3.TabIndex = 13;
			this.comboSubType3.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType3.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType3.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType3.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboSubType1
			// 
			this.comboSubType1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType1.DropDownWidth = 220;
			this.comboSubType1.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType1.ExpandButtonNormal")));
			this.comboSubType1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType1.ItemHeight = 26;
			this.comboSubType1.Location = new System.Drawing.Point(13, 96);
			this.comboSubType1.Name = "comboSubType1";
			this.comboSubType1.Size = new System.Drawing.Size(182, 32);
			this.comboSubType1.TabIndex = 12;
			this.comboSubType1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.okBtn_MouseDown);
			this.comboSubType1.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType1.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType1.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType1.MouseEnter += new System.EventHandler(this.okBtn_MouseEnter);
			this.comboSubType1.MouseLeave += new System.EventHandler(this.okBtn_MouseLeave);
			this.comboSubType1.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboSubType2
			// 
			this.comboSubType2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType2.DropDownWidth = 220;
			this.comboSubType2.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType2.ExpandButtonNormal")));
			this.comboSubType2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType2.ItemHeight = 26;
			this.comboSubType2.Location = new System.Drawing.Point(13, 128);
			this.comboSubType2.Name = "comboSubType2";
			this.comboSubType2.Size = new System.Drawing.Size(182, 32);
			this.comboSubType2.TabIndex = 11;
			this.comboSubType2.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType2.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType2.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType2.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboSubType0
			// 
			this.comboSubType0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboSubType0.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboSubType0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubType0.DropDownWidth = 220;
			this.comboSubType0.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboSubType0.ExpandButtonNormal")));
			this.comboSubType0.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboSubType0.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboSubType0.ItemHeight = 26;
			this.comboSubType0.Location = new System.Drawing.Point(13, 64);
			this.comboSubType0.Name = "comboSubType0";
			this.comboSubType0.Size = new System.Drawing.Size(182, 32);
			this.comboSubType0.TabIndex = 10;
			this.comboSubType0.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboSubType0.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboSubType0.SelectedIndexChanged += new System.EventHandler(this.comboSubType_SelectedIndexChanged);
			this.comboSubType0.SelectionChangeCommitted += new System.EventHandler(this.comboSubType_SelectionChangeCommitted);
			// 
			// comboType
			// 
			this.comboType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comboType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboType.DropDownWidth = 220;
			this.comboType.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("comboType.ExpandButtonNormal")));
			this.comboType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.comboType.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.comboType.ItemHeight = 26;
			this.comboType.Items.AddRange(new object[] {
														   "First",
														   "Second",
														   "Third"});
			this.comboType.Location = new System.Drawing.Point(13, 32);
			this.comboType.Name = "comboType";
			this.comboType.Size = new System.Drawing.Size(182, 32);
			this.comboType.TabIndex = 9;
			this.comboType.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler(this.comboType_ItemCheckChanged);
			this.comboType.DropUp += new System.EventHandler(this.comboSubType5_DropUp);
			this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
			this.comboType.SelectionChangeCommitted += new System.EventHandler(this.comboType_SelectionChangeCommitted);
			// 
			// saveDlg
			// 
			this.saveDlg.ControlsCaptions = new Bradanor.SA.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.saveDlg.Layout = new Bradanor.SA.MarshalDialogs.DialogLayout("", "Bradanor.SA.Gui.PreviewPane", "", "");
			this.saveDlg.SelectionChanged += new System.EventHandler(this.saveDlg_SelectionChanged);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// PartInfoDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(208, 384);
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PartInfoDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Information";
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.okBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboSubType0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboType)).EndInit();
			this.ResumeLayout(false);

		}
		#region Events
		/// <summary>
		/// The button's own DialogResult is assigned before Click runs. It is cleared here before
		/// closing.
		/// </summary>
		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.None;
			// Close still runs after the result is reset, so the form closes with no result
			// instead of the button's Cancel.
			Close();
		}
		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			// Cancel is kept for the owner: GroupsPanel undoes the filter on it.
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
		#region Properties
		/// <summary>
		/// DefaultValue is designer metadata only. The constructor is what actually starts the form
		/// in edit mode.
		/// </summary>
		[DefaultValue(false)]
		public bool AsFilterDialog
		{
			get
			{
				// Any non-null Tag on the caption label marks filter mode. The tag's text is not
				// read.
				return captionLabel.Tag != null;
			}
			set
			{
				// The tag holds the state of this property. Any code that sets captionLabel.Tag
				// elsewhere also switches the mode.
				captionLabel.Tag = value ? "Filter" : null;
			}
		}

		/// <summary>
		/// OK and Apply write the selected indices into this value, and the DropUp handler replaces
		/// it with a new SPartInfo each time a list closes.
		/// </summary>
		public Bradanor.SA.IO.SPartInfo PartInfo
		{
			get
			{
				return m_partInfo;
			}
			set
			{
				m_partInfo = value;
			}
		}

		#endregion
		#region Localizing memberes
		public void Localize(Bradanor.SA.IO.Localizer localizer)
		{
			try
			{
				// A null localizer changes nothing and leaves m_localizer unset, so OnLoad will
				// not fill the lists.
				if (localizer == null) return;
				// Kept for OnLoad and for the prompts in OK and Apply.
				m_localizer = localizer;
				// internal controls
				comboType.ExpandButtonNormal =
					comboSubType0.ExpandButtonNormal =
					comboSubType1.ExpandButtonNormal =
					comboSubType2.ExpandButtonNormal =
					comboSubType3.ExpandButtonNormal =
					comboSubType4.ExpandButtonNormal =
					comboSubType5.ExpandButtonNormal =
					comboSubType6.ExpandButtonNormal =
					comboSubType7.ExpandButtonNormal = localizer.GetImage(XmlNodes.NODE_INFORMATION_DIALOG);
				// All nine lists share the same expand-button images: the normal, active and
				// pressed skins of the information dialog node.
				comboType.ExpandButtonActive =
					comboSubType0.ExpandButtonActive =
					comboSubType1.ExpandButtonActive =
					comboSubType2.ExpandButtonActive =
					comboSubType3.ExpandButtonActive =
					comboSubType4.ExpandButtonActive =
					comboSubType5.ExpandButtonActive =
					comboSubType6.ExpandButtonActive =
					comboSubType7.ExpandButtonActive = localizer.GetImage(XmlNodes.NODE_INFORMATION_DIALOG, XmlAttributes.ATTR_ACTIVE_SKIN);
				comboType.ExpandButtonPressed =
					comboSubType0.ExpandButtonPressed =
					comboSubType1.ExpandButtonPressed =
					comboSubType2.ExpandButtonPressed =
					comboSubType3.ExpandButtonPressed =
					comboSubType4.ExpandButtonPressed =
					comboSubType5.ExpandButtonPressed =
					comboSubType6.ExpandButtonPressed =
					comboSubType7.ExpandButtonPressed = localizer.GetImage(XmlNodes.NODE_INFORMATION_DIALOG, XmlAttributes.ATTR_PRESSED_SKIN);

				// Buttons
				okBtn.NormalSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_OK);
				okBtn.ActiveSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_OK, XmlAttributes.ATTR_ACTIVE_SKIN);
				okBtn.PressedSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_OK, XmlAttributes.ATTR_PRESSED_SKIN);
				// The localized text replaces the designer's "OK". applyBtn and cancelBtn are
				// handled the same way below.
				okBtn.Text = localizer.GetString(XmlNodes.NODE_INFORMATION_BTN_OK);
				toolTip.SetToolTip(okBtn, localizer.GetHint(XmlNodes.NODE_INFORMATION_BTN_OK));

				applyBtn.NormalSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_APPLY);
				applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_APPLY, XmlAttributes.ATTR_ACTIVE_SKIN);
				applyBtn.PressedSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_APPLY, XmlAttributes.ATTR_PRESSED_SKIN);
				applyBtn.Text = localizer.GetString(XmlNodes.NODE_INFORMATION_BTN_APPLY);
				toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.NODE_INFORMATION_BTN_APPLY));

				cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_CANCEL);
				cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_CANCEL, XmlAttributes.ATTR_ACTIVE_SKIN);
				cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_BTN_CANCEL, XmlAttributes.ATTR_PRESSED_SKIN);
				cancelBtn.Text = localizer.GetString(XmlNodes.NODE_INFORMATION_BTN_CANCEL);
				toolTip.SetToolTip(cancelBtn, localizer.GetHint(XmlNodes.NODE_INFORMATION_BTN_CANCEL));

				// The close button gets skins and a hint but no text.
				closeBtn.NormalSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_DIALOG_CLOSE);
				closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_DIALOG_CLOSE, XmlAttributes.ATTR_ACTIVE_SKIN);
				closeBtn.PressedSkin = localizer.GetImage(XmlNodes.NODE_INFORMATION_DIALOG_CLOSE, XmlAttributes.ATTR_PRESSED_SKIN);
				toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.NODE_INFORMATION_DIALOG_CLOSE));

				// caption
				captionLabel.Text = AsFilterDialog ? localizer.GetString(XmlNodes.NODE_FILTER_CAPDLG) : localizer.GetString(XmlNodes.NODE_INFORMATION_CAPDLG);

				// background
				gradientPanel.TextureImage = localizer.GetImage(XmlNodes.NODE_GRADIENTPANEL, XmlAttributes.ATTR_TEXTURE3);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}
		#endregion
		#region Events
		/// <summary>
		/// Raised only from the DropUp handler, and only when the list that closed reports
		/// IsChanged.
		/// </summary>
		public event EventHandler FilterChanged;

		protected virtual void OnFilterChanged(EventArgs e)
		{
			if (FilterChanged != null)
				FilterChanged(this, e);
		}

		#endregion
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Position i in this list must match subtype[i], because SetSubtypes and the filter
			// rebuild index both by it. The order here is 0..7, not the order the controls were
			// created in.
			m_comboList.AddRange( 
				new CheckComboBox[8] { comboSubType0, comboSubType1, comboSubType2, comboSubType3, 
										 comboSubType4, comboSubType5, comboSubType6, comboSubType7});

			// The filter has no OK or Apply, and its choices are reported through FilterChanged.
			okBtn.Visible = applyBtn.Visible = !AsFilterDialog;
			// Without Localize having run first, the lists are not rebuilt from the localizer and
			// keep their designer contents.
			if (m_localizer == null)
				return;
			// The lists are cleared first so that the designer items do not stay in front of the
			// localized ones.
			comboType.Items.Clear();
			foreach (CheckComboBox curCombo in m_comboList)
			{
				curCombo.Items.Clear();
			}
		
			// fill the combo boxes
			IniCombo(XmlNodes.NODE_INFORMATION_TYPELIST, comboType);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE0LIST, comboSubType0);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE1LIST, comboSubType1);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE2LIST, comboSubType2);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE3LIST, comboSubType3);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE4LIST, comboSubType4);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE5LIST, comboSubType5);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE6LIST, comboSubType6);
			IniCombo(XmlNodes.NODE_INFORMATION_SUBTYPE7LIST, comboSubType7);
			foreach (CheckComboBox curCombo in m_comboList)
			{
				// A list with no items from the localizer is disabled.
				curCombo.Enabled = (curCombo.Items.Count > 0);
			}
			// default state of combos if there are some items in type combo box
			if (comboType.Items.Count == 0)
				return;
			// Only the filter restores saved check marks, and only when the type list has items.
			if (AsFilterDialog)
			{
				SetSubtypes();
			}
		}

		/// <summary>
		/// Reads the columns used by the part's type into subtype slots. A NULL column becomes -1,
		/// which ToDB writes back as 0.
		/// </summary>
		private void PartInfoFromView(DataRowView drv, SPartInfo partInfo)
		{
			// Each type fills only the slots it uses. Other slots, and every slot for a type not
			// listed here, keep their current values. For hair, slots 0 to 5 follow the column
			// order subtype, style, type, size, color, option.
			switch ((Bradanor.SA.IO.EpiTypes)partInfo.type)
			{
				case EpiTypes.EPT_HAIR:
					partInfo.subtype[0] = DBNull.Value == drv["subtype_id"] ? -1 : Convert.ToInt32(drv["subtype_id"]); 
					partInfo.subtype[1] = DBNull.Value == drv["style_id"] ? -1 : Convert.ToInt32(drv["style_id"]); 
					partInfo.subtype[2] = DBNull.Value == drv["type_id"] ? -1 : Convert.ToInt32(drv["type_id"]); 
					partInfo.subtype[3] = DBNull.Value == drv["size_id"] ? -1 : Convert.ToInt32(drv["size_id"]); 
					partInfo.subtype[4] = DBNull.Value == drv["color_id"] ? -1 : Convert.ToInt32(drv["color_id"]); 
					partInfo.subtype[5] = DBNull.Value == drv["option_id"] ? -1 : Convert.ToInt32(drv["option_id"]); 
					break;
				// Earring and bracelet put size_id in slot 0. The hat group, including tie, puts
				// type_id in slot 0.
				case EpiTypes.EPT_EARRING :
					partInfo.subtype[0] = DBNull.Value == drv["size_id"] ? -1 : Convert.ToInt32(drv["size_id"]); 
					break;
				case EpiTypes.EPT_HAT :
				case EpiTypes.EPT_CHAINS :
				case EpiTypes.EPT_NOSERING :
				case EpiTypes.EPT_SUNGLASSES :
				case EpiTypes.EPT_SMOKING :
				case EpiTypes.EPT_TIE :
					partInfo.subtype[0] = DBNull.Value == drv["type_id"] ? -1 : Convert.ToInt32(drv["type_id"]); 
					break;
				case EpiTypes.EPT_EYETINT :
					partInfo.subtype[0] = DBNull.Value == drv["type_id"] ? -1 : Convert.ToInt32(drv["type_id"]); 
					partInfo.subtype[1] = DBNull.Value == drv["size_id"] ? -1 : Convert.ToInt32(drv["size_id"]); 
					break;
				case EpiTypes.EPT_BRACELET :
					partInfo.subtype[0] = DBNull.Value == drv["size_id"] ? -1 : Convert.ToInt32(drv["size_id"]); 
					break;
				// Cloth, dress, necklace and eye tint all read type_id into slot 0 and size_id
				// into slot 1.
				case EpiTypes.EPT_CLOTH :
					partInfo.subtype[0] = DBNull.Value == drv["type_id"] ? -1 : Convert.ToInt32(drv["type_id"]); 
					partInfo.subtype[1] = DBNull.Value == drv["size_id"] ? -1 : Convert.ToInt32(drv["size_id"]); 
					break;
				case EpiTypes.EPT_DRESS :
				case EpiTypes.EPT_NECKLACE :
					partInfo.subtype[0] = DBNull.Value == drv["type_id"] ? -1 : Convert.ToInt32(drv["type_id"]); 
					partInfo.subtype[1] = DBNull.Value == drv["size_id"] ? -1 : Convert.ToInt32(drv["size_id"]); 
					break;

			}
		}
		/// <summary>
		/// Used when filter check marks are restored from a PartInfo value. A value of zero or less
		/// means "All" only.
		/// </summary>
		private void SetComboValues(CheckComboBox cmb, int val)
		{
			// A positive value is a bit set where bit k checks item k+1. For example, 5 (binary
			// 101) checks items 1 and 3 and unchecks item 2. Items above the highest set bit are
			// left as they are, and the combo must hold an item for every bit up to that one.
			if (val > 0)
			{
				((CheckBox)cmb.Items[0]).Checked = false;	// unchecked by default
				// set subtypes items
				int t = 1;
				int p = val;
				// Example: p = 5 checks item 1. After one shift p = 2, which unchecks item 2.
				// After another p = 1, which checks item 3, and the next shift gives 0 and stops
				// the loop.
				for (; p != 0; p >>= 1)
				{
					((CheckBox)cmb.Items[t]).Checked = ((p & 1) == 1);
							t++;
				}
			}
			else
			{
				// Every CheckBox item is unchecked except item 0, so the list reads as "All".
				if (cmb.Items.Count > 0)
					for (int i = 0; i < cmb.Items.Count; i++)
						if (cmb.Items[i] is CheckBox)
							((CheckBox)cmb.Items[i]).Checked = (i == 0);	// "All" - checked
			}
		}
		/// <summary>
		/// This needs m_comboList, which OnLoad fills, and PartInfo.subtype must have at least as
		/// many entries as the list, which is eight.
		/// </summary>
		private void SetSubtypes()
		{
			SetComboValues(comboType, PartInfo.type);
			for (int i = 0; i < m_comboList.Count; i++)
			{
				SetComboValues(m_comboList[i] as CheckComboBox, PartInfo.subtype[i]);
			}
		}
		/// <summary>
		/// Loads the saved subtypes of a part file and shows them as check marks. The database row
		/// is looked up by the file name without its directory or extension.
		/// </summary>
		private void  SetSubtypes(string fileName)
		{
			if (fileName == null || fileName.Trim().Length == 0)
				return;
			string name = System.IO.Path.GetFileNameWithoutExtension(fileName);
			string path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			// Trims a trailing backslash, which GetDirectoryName keeps only for a drive root, so
			// the path below has no doubled separator.
			if (path.EndsWith("\\")) 
				path = path.Substring(0, path.Length - 1);
			// The database sits under Data\PartsInfo next to the executable and is opened with the
			// Jet 4.0 OLE DB provider.
			string connectStr = path + "\\Data\\PartsInfo\\parts_info.mdb";
			try 
			{ 
				OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + connectStr);
				// OleDb binds "?" placeholders by position, so the parameter name added below does
				// not matter, only its order.
				string SQLString = "SELECT * FROM parts_info WHERE file_name = ?";
				
				myConnection.Open(); 
				OleDbCommand myCommand = new OleDbCommand( SQLString, myConnection );
				myCommand.Parameters.AddWithValue("@file_name", name);
				DataTable dt = new DataTable();
				OleDbDataAdapter da = new OleDbDataAdapter(myCommand);
				da.Fill(dt);
				// If several rows share the file name, only the first one is read.
				DataView dv = dt.DefaultView;       
				// When no row matches, PartInfo keeps its current values, but the combos are still
				// refreshed from it.
				if (dv.Count > 0)
					PartInfoFromView(dv[0], PartInfo);
				// The combos are refreshed before the connection is closed. An exception thrown
				// here skips the cleanup lines below and goes to the catch.
				SetSubtypes();
				myConnection.Close(); 
				myConnection.Dispose();
				da.Dispose();
				dt.Dispose();
				dv.Dispose();
			} 
			catch (Exception excp) 
			{
				// Database errors are shown to the user and not rethrown, so the dialog stays
				// usable.
				MessageShower.ShowError(excp.Message);
			}		
		}
		/// <summary>
		/// Works like OK, but the form stays open. Apply is raised afterwards, in filter mode too,
		/// and the form's Tag is cleared.
		/// </summary>
		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			SPartInfo layerPartInfo = PartInfo;
			// Combo indices 0 to 7 become the type unchanged and indices from 8 up shift by one,
			// so index 8 gives type 9 and the combo never produces type 8.
			layerPartInfo.type = comboType.SelectedIndex > 7 ? comboType.SelectedIndex + 1 : comboType.SelectedIndex;
			// The other slots take the list's selected index unchanged, where index 0 is "All".
			layerPartInfo.subtype[0] = comboSubType0.SelectedIndex;
			// For hair, subtype[1] is a bit set of styles. The filter keeps only the one chosen
			// style, while editing ORs it in, so styles picked on earlier applies stay set.
			if (layerPartInfo.IsHair())
				if (AsFilterDialog)
					layerPartInfo.subtype[1] = IndexToBitPos(comboSubType1.SelectedIndex);
				else
					layerPartInfo.subtype[1] |= IndexToBitPos(comboSubType1.SelectedIndex);
			else
				layerPartInfo.subtype[1] = comboSubType1.SelectedIndex;
			layerPartInfo.subtype[2] = comboSubType2.SelectedIndex;
			layerPartInfo.subtype[3] = comboSubType3.SelectedIndex;
			layerPartInfo.subtype[4] = comboSubType4.SelectedIndex;
			layerPartInfo.subtype[5] = comboSubType5.SelectedIndex;
			layerPartInfo.subtype[6] = comboSubType6.SelectedIndex;
			layerPartInfo.subtype[7] = comboSubType7.SelectedIndex;
			
			// The layer is saved only in edit mode, and only when the shared work area has an
			// active layer.
			WorkArea workArea = WorkArea.Instance;
			// try to save to part gallery
			if (workArea != null && workArea.HasActiveLayer && !AsFilterDialog)
			{
				// check part name
				string partName = System.IO.Path.GetFileNameWithoutExtension(workArea.ActiveLayer.LayerInfo.m_strFileName);
				// check or create part catalog 
				string dirName = HMFilePart.CatalogFromPart(PartInfo);
				if (!System.IO.Directory.Exists(dirName))
					System.IO.Directory.CreateDirectory(dirName);
				// check if part exists in the catalog
				if (!System.IO.File.Exists(dirName + "\\" + System.IO.Path.GetFileName(partName) + ".hmp"))
				{
					DialogResult result;
					result = MessageShower.ShowInformYesNo1(
										System.String.Format(this.m_localizer.GetString(XmlNodes.NODE_PARTINFORMATION2), dirName));
					// Declining or cancelling the save returns before the layer and database are
					// updated and before Apply is raised.
					if (result == DialogResult.Yes)
					{
						saveDlg.Title = this.m_localizer.GetString(XmlNodes.NODE_SAVEAS_DLG);
						saveDlg.InitialDirectory = dirName;
						saveDlg.Filter = this.m_localizer.GetString(XmlNodes.NODE_FILE_FILTERS);
						string fileName = workArea.ActiveLayer.LayerInfo.m_strFileName;
						// A layer with no file name gets the localized "untitled" name in the save
						// dialog.
						if (fileName != String.Empty)
						{
							fileName = dirName + "\\" + System.IO.Path.GetFileNameWithoutExtension(fileName) + ".hmp";
							saveDlg.FileName = fileName; 
						}
						else 
							saveDlg.FileName = this.m_localizer.GetString(XmlNodes.NODE_UNTITLED) + ".hmp";
						if (saveDlg.ShowDialog() == DialogResult.OK)
							workArea.ActiveLayer.SaveAsPart(saveDlg.FileName);
						else 
							return;
					}
					else
						return;
				}
				// The database row is keyed on the layer file name without its extension.
				workArea.ActiveLayer.PartInfo = PartInfo;
				UpdateDB(partName);
			}
			// Raised whenever the save step is skipped or completes, including in filter mode.
			if (Apply != null)
				Apply(this, EventArgs.Empty);
			Tag = null;
		}

		public event EventHandler Apply;

		/// <summary>
		/// okBtn's DialogResult is already OK when this runs, so returning without resetting it
		/// would close the form. Each early return therefore sets None.
		/// </summary>
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			SPartInfo layerPartInfo = PartInfo;
			// (*) getting the current value
			layerPartInfo.type = comboType.SelectedIndex > 7 ? comboType.SelectedIndex + 1 : comboType.SelectedIndex;
			layerPartInfo.subtype[0] = comboSubType0.SelectedIndex;
			if (layerPartInfo.IsHair())
				if (AsFilterDialog)
					layerPartInfo.subtype[1] = IndexToBitPos(comboSubType1.SelectedIndex);
				else
					layerPartInfo.subtype[1] |= IndexToBitPos(comboSubType1.SelectedIndex);
			else
				layerPartInfo.subtype[1] = comboSubType1.SelectedIndex;
			layerPartInfo.subtype[2] = comboSubType2.SelectedIndex;
			layerPartInfo.subtype[3] = comboSubType3.SelectedIndex;
			layerPartInfo.subtype[4] = comboSubType4.SelectedIndex;
			layerPartInfo.subtype[5] = comboSubType5.SelectedIndex;
			layerPartInfo.subtype[6] = comboSubType6.SelectedIndex;
			layerPartInfo.subtype[7] = comboSubType7.SelectedIndex;
			WorkArea workArea = WorkArea.Instance;
			// try to save to part gallery
			if (workArea != null && workArea.HasActiveLayer && !AsFilterDialog)
			{
				// check part name
				string partName = System.IO.Path.GetFileNameWithoutExtension(workArea.ActiveLayer.LayerInfo.m_strFileName);
				// check or create part catalog 
				string dirName = HMFilePart.CatalogFromPart(PartInfo);
				if (!System.IO.Directory.Exists(dirName))
					System.IO.Directory.CreateDirectory(dirName);
				// check if part exists in the catalog
				if (!System.IO.File.Exists(dirName + "\\" + System.IO.Path.GetFileName(partName) + ".hmp"))
				{
					DialogResult result;
					result = MessageShower.ShowInformYesNo1(
						System.String.Format(this.m_localizer.GetString(XmlNodes.NODE_PARTINFORMATION2), dirName));
					if (result == DialogResult.Yes)
					{
						saveDlg.Title = this.m_localizer.GetString(XmlNodes.NODE_SAVEAS_DLG);
						saveDlg.InitialDirectory = dirName;
						saveDlg.Filter = this.m_localizer.GetString(XmlNodes.NODE_FILE_FILTERS);
						string fileName = workArea.ActiveLayer.LayerInfo.m_strFileName;
						if (fileName != String.Empty)
						{
							fileName = dirName + "\\" + System.IO.Path.GetFileNameWithoutExtension(fileName) + ".hmp";
							saveDlg.FileName = fileName; 
						}
						else 
							saveDlg.FileName = this.m_localizer.GetString(XmlNodes.NODE_UNTITLED) + ".hmp";
						// Declining or cancelling here returns before the layer and database are
						// updated, and the dialog stays open.
						if (saveDlg.ShowDialog() == DialogResult.OK)
							workArea.ActiveLayer.SaveAsPart(saveDlg.FileName);
						else 
						{
							DialogResult = DialogResult.None;
							return;
						}
					}
					else
					{
						DialogResult = DialogResult.None;
						return;
					}
				}
				workArea.ActiveLayer.PartInfo = PartInfo;
				UpdateDB(partName);
			}
			// Reached in filter mode or after a successful update, and the form closes with the
			// button's OK result.
			Close();
		}

		/// <summary>
		/// Shows a preview of the file the save dialog has selected in the PreviewPane that its
		/// Layout names as the right-hand control.
		/// </summary>
		private void saveDlg_SelectionChanged(object sender, System.EventArgs e)
		{
			ExFileDialog dialog = sender as ExFileDialog;
			PreviewPane previewPane = dialog.RightControl as PreviewPane;
			// Preview failures are logged and clear the picture, so a file that cannot be read
			// does not break the save dialog.
			if (dialog.FileName.Trim() != "" && previewPane != null)
			{
				try 
				{
					System.Drawing.Image source = HMImageLoader.ImageFromFile(dialog.FileName);
					// The loaded image is resampled to the pane's size before it is shown.
					System.Drawing.Image image = DrawHelper.GetResampleThumb(source, previewPane.Size);
					previewPane.pictureBox.Image = image;
				}
				catch (System.Exception ex)
				{
					System.Console.WriteLine(ex.Message);
					previewPane.pictureBox.Image = null; 
				}
			}
		}
		/// <summary>
		/// Builds the style hint for comboSubType1 from the bits stored in subtype[1], using the
		/// localizer held by the work area rather than m_localizer.
		/// </summary>
		private void SetHintStyles()
		{
			// setup clothing styles 
			string hintString = String.Empty;
			// Lists the names of the styles whose bits are set in subtype[1]. For example, 5 lists
			// items 1 and 3. The last comma is removed before formatting.
			if (PartInfo.IsHair() && !AsFilterDialog)
			{
				// Starts at 1 because "All" has no bit.
				for (int i = 1; i < comboSubType1.Items.Count; i++)
				{
					if ((IndexToBitPos(i) & PartInfo.subtype[1]) != 0)
					{
						hintString += comboSubType1.Items[i].ToString() + ",";
					}
				}
			}
			if (hintString != String.Empty)
			{
				hintString = 
					String.Format(WorkArea.Instance.Localizer.GetString(XmlNodes.NODE_PARTINFORMATION1), 
									hintString.Substring(0, hintString.Length - 1));
				toolTip.SetToolTip(comboSubType1, hintString);
			}
			else
				toolTip.SetToolTip(comboSubType1, String.Empty);
		}
		/// <summary>
		/// Updates the row for an existing file name and inserts one otherwise. Every number is
		/// written into the SQL text, and only the file name is a parameter. Returns true once the
		/// command runs.
		/// </summary>
		private bool UpdateDB(string fileName)
		{
			try 
			{
				string name = fileName;
				string path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
				if (path.EndsWith("\\")) 
					path = path.Substring(0, path.Length - 1);
				string connectStr = path + "\\Data\\PartsInfo\\parts_info.mdb";
				OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + connectStr);
				string SQLString = "SELECT COUNT(*) FROM parts_info WHERE file_name = ?";
				
				myConnection.Open(); 
				OleDbCommand myCommand = new OleDbCommand( SQLString, myConnection );
				myCommand.Parameters.AddWithValue("@file_name", name);
				// COUNT(*) comes back as an object, so it is converted before being compared with
				// zero.
				if (Convert.ToInt32(myCommand.ExecuteScalar()) == 0)
				{
					// The file name is the only bound parameter and goes to the first placeholder.
					// The numbers are written into the text as integers, with -1 stored as 0.
					SQLString = "INSERT INTO parts_info (file_name, part_id, subtype_id, style_id, type_id, size_id, color_id, option_id) ";
					// Example for an earring with type t and size 3: "VALUES(?,t,0,0,0,3,0,0)"
					// puts 3 into size_id, the fifth column after file_name.
					SQLString += "VALUES(?," + PartInfo.type.ToString();
					switch((Bradanor.SA.IO.EpiTypes)PartInfo.type)
					{
						case EpiTypes.EPT_HAIR :
							// With eight subtypes this writes six values, subtype[0]..[5], in the
							// order of the six columns named above.
							for (int i = 0; i < PartInfo.subtype.Length - 2; i++)
							{
								SQLString += " , " + ToDB(PartInfo.subtype[i]);
							}
							break;
						case EpiTypes.EPT_EARRING :
							SQLString += ",0,0,0," + ToDB(PartInfo.subtype[0]) + ",0,0"; 
							break;
						case EpiTypes.EPT_HAT :
						case EpiTypes.EPT_CHAINS :
						case EpiTypes.EPT_NOSERING :
						case EpiTypes.EPT_SUNGLASSES :
						case EpiTypes.EPT_SMOKING :
							// The single value lands in type_id, which is the third number after
							// part_id.
							SQLString += ",0,0," + ToDB(PartInfo.subtype[0]) + ",0,0,0"; 
							break;
						case EpiTypes.EPT_BRACELET :
							SQLString += ",0,0,0," + ToDB(PartInfo.subtype[0]) + ",0,0"; 
							break;
						case EpiTypes.EPT_EYETINT :
						case EpiTypes.EPT_CLOTH :
						case EpiTypes.EPT_DRESS :
						case EpiTypes.EPT_NECKLACE :
						case EpiTypes.EPT_TIE :
							// Type goes to type_id and slot 1 goes to size_id. The other columns
							// are written as 0.
							SQLString += ",0,0," + ToDB(PartInfo.subtype[0]) + ","; 
							SQLString += ToDB(PartInfo.subtype[1]) + ",0,0"; 
							break;
					}
					SQLString += ")";
				}
				else 
				{
					// Only the columns used by the type are set. Columns the type does not use
					// keep whatever the row already held.
					SQLString = "UPDATE parts_info SET part_id=" + PartInfo.type.ToString();
					switch((Bradanor.SA.IO.EpiTypes)PartInfo.type)
					{
						case EpiTypes.EPT_HAIR :
							SQLString += " , subtype_id=" + ToDB(PartInfo.subtype[0]);
							// With "All" selected for style, the stored style bits are left as
							// they are.
							if (comboSubType1.SelectedIndex > 0)
								SQLString += " , style_id=" + ToDB(PartInfo.subtype[1]);
							SQLString += " , type_id=" + ToDB(PartInfo.subtype[2]);
							SQLString += " , size_id=" + ToDB(PartInfo.subtype[3]);
							SQLString += " , color_id=" + ToDB(PartInfo.subtype[4]);
							SQLString += " , option_id=" + ToDB(PartInfo.subtype[5]);
							break;
						case EpiTypes.EPT_EARRING :
						case EpiTypes.EPT_BRACELET :
							SQLString += " , size_id=" + ToDB(PartInfo.subtype[0]); 
							break;
						case EpiTypes.EPT_HAT :
						case EpiTypes.EPT_CHAINS :
						case EpiTypes.EPT_NOSERING :
						case EpiTypes.EPT_SUNGLASSES :
						case EpiTypes.EPT_SMOKING :
							SQLString += " , type_id=" + ToDB(PartInfo.subtype[0]); 
							break;
						case EpiTypes.EPT_EYETINT :
						case EpiTypes.EPT_CLOTH :
						case EpiTypes.EPT_DRESS :
						case EpiTypes.EPT_NECKLACE :
						case EpiTypes.EPT_TIE :
							SQLString += " , type_id=" + ToDB(PartInfo.subtype[0]);
							SQLString += " , size_id=" + ToDB(PartInfo.subtype[1]); 
							break;
					}
					// This placeholder is the same single file-name parameter bound below for both
					// INSERT and UPDATE.
					SQLString += " WHERE file_name = ?";
				}
				// A fresh command is built for the final text, and its one parameter fills the
				// file-name placeholder of either statement.
				myCommand = new OleDbCommand( SQLString, myConnection );
				myCommand.Parameters.AddWithValue("@file_name", name);
				myCommand.ExecuteNonQuery(); 
				myConnection.Close(); 
				myConnection.Dispose();
				return true;
			} 
			catch (Exception excp) 
			{
				// A failure is reported here and returned as false. Callers go on regardless.
				MessageShower.ShowError(excp.Message);
				return false;
			}		
		}
		private int IndexToBitPos(int val) 
		{ 
			// Maps a list index to its flag bit: index 1 gives 1 and index 3 gives 4. Index 0
			// ("All") gives 2^-1 = 0.5, which Convert.ToInt32 rounds to even, so 0, and -1 gives 0
			// as well.
			return Convert.ToInt32(Math.Pow(2, val-1)); 
		}

		private string ToDB(int val) 
		{ 
			// -1 stands for an unset value and is stored as 0.
			return val == -1 ? "0" : val.ToString(); 
		}
		/// <summary>
		/// Returns false in design mode, which keeps the designer from reaching the localizer, or
		/// when the node gives no list, in which case the combo stays empty. Returns true once the
		/// list is filled.
		/// </summary>
		private bool IniCombo(XmlNodes node, CheckComboBox combo)
		{
			if (this.DesignMode)
				return false;
			// Items come from the shared Localizer.Instance, not from m_localizer. Item 0 is "All"
			// and starts checked.
			object[] items = 
					Localizer.Instance.GetSequentialAttributes(node, XmlAttributes.ATTR_ELEMENT);
			if (items == null) 
				return false;
			for (int i = 0; i < items.Length; i++ )
			{
				CheckBox box = new CheckBox();
				box.Text = items[i].ToString();
				box.Checked = (i == 0);
				combo.Items.Add(box);
			}
			// Starting on item 0 means a list left untouched reads as index 0 ("All").
			combo.SelectedIndex = 0;
			return true;
		}
		private void LoadSubtypes(SPartInfo partInfo)
		{
		}

		/// <summary>
		/// The owner's form must implement IActionNotify, or this cast throws. Hints go to the
		/// owner because this form's tooltip is inactive, and the tooltip only stores the hint
		/// texts.
		/// </summary>
		private void okBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (Owner != null)
			{
				Form dlg = Owner.FindForm();
				if (dlg != null)
					((Bradanor.SA.Core.IActionNotify)dlg).HideHint();
			}
		}

		/// <summary>
		/// The hint is the text stored for the control under the mouse. Controls with no stored
		/// hint pass an empty string.
		/// </summary>
		private void okBtn_MouseEnter(object sender, System.EventArgs e)
		{
			if (Owner != null)
			{
				Form dlg = this.Owner.FindForm();
				if (dlg != null)
					((Bradanor.SA.Core.IActionNotify)dlg).ShowHint(toolTip.GetToolTip(sender as Control));
			}
		}

		private void okBtn_MouseLeave(object sender, System.EventArgs e)
		{
			if (Owner != null)
			{
				Form dlg = Owner.FindForm();
				if (dlg != null)
					((Bradanor.SA.Core.IActionNotify)dlg).HideHint();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// A zero-sized form would get an empty region. Corners are rounded with a 10-pixel
			// ellipse.
			if (this.Width != 0 && this.Height != 0)
			{
				// Each resize builds a new rounded region. The GDI handle is deleted once
				// Region.FromHrgn has built the form's Region from it.
				System.IntPtr rgn = Bradanor.SA.Core.NativeMethods.CreateRoundRectRgn(0, 0, this.Width, this.Height, 10, 10);			
				this.Region = System.Drawing.Region.FromHrgn(rgn);
				Bradanor.SA.Core.NativeMethods.DeleteObject(rgn);
			}
			base.OnResize(e);
		}

		private void comboType_SelectionChangeCommitted(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Repaints every subtype list when any one of them changes selection.
		/// </summary>
		private void comboSubType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Repainting all eight lists keeps their owner-drawn text up to date with one another.
			for (int i = 0; i < m_comboList.Count; i++)
			{
				(((CheckComboBox)m_comboList[i]) as CheckComboBox).Invalidate();
			}
		}

		private void comboType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		private void comboSubType_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			comboType_SelectionChangeCommitted(sender, e);
		}

		/// <summary>
		/// Keeps "All" exclusive. Checking it clears every other item, checking any other item
		/// clears it, and if nothing else is left checked it is checked again, so at least one item
		/// is always checked.
		/// </summary>
		private void comboType_ItemCheckChanged(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			CheckComboBox box = sender as CheckComboBox;
			// The index of the CheckBox that changed decides which rule applies.
			if (box.Items.IndexOf(e.Control) == 0)	// "All" was changed
			{
				// Unchecking "All" directly leaves the other items alone. If none of them is
				// checked, the check at the end turns "All" back on.
				if ((e.Control as CheckBox).Checked)
					for (int i = 1; i < box.Items.Count; i++)
					{
						(box.Items[i] as CheckBox).Checked = false;
					}// in all other cases don't change any value
			}
			else
			{
				(box.Items[0] as CheckBox).Checked = false;
			}
			// check whether any of the items checked
			bool bOneChecked = false;
			// Example: if the last checked item is unchecked, bOneChecked stays false and "All" is
			// checked again.
			for (int i = 1; i < box.Items.Count; i++)
			{
				bOneChecked |= (box.Items[i] as CheckBox).Checked;
			}
			if (!bOneChecked)
				(box.Items[0] as CheckBox).Checked = true;
		}

		/// <summary>
		/// Rebuilds PartInfo from the check marks each time a list closes, the reverse of
		/// SetComboValues: checked items 1 and 3 give 1|4 = 5. Lists with no items keep the value
		/// SPartInfo(0) gave them. FilterChanged is raised only when the closing list reports a
		/// change.
		/// </summary>
		private void comboSubType5_DropUp(object sender, System.EventArgs e)
		{
			// get current part info and compare with previous one
			SPartInfo newPartInfo = new SPartInfo(0);
			CheckComboBox box = sender as CheckComboBox;
			int val = 0;
			// calc type
			for (int j = 1; j < comboType.Items.Count; j++)
			{
				if ((comboType.Items[j] as CheckBox).Checked)
					val |= Convert.ToInt32(Math.Pow(2, j - 1));	
			}
			newPartInfo.type = val;	
			// calc subtypes
			for (int i = 0; i < m_comboList.Count; i++)
			{
				val = 0;
				CheckComboBox curCombo = m_comboList[i] as CheckComboBox;
				// A list with no items is skipped, so a later SetComboValues call never indexes
				// into it.
				if (curCombo.Items.Count != 0)
				{
					for (int j = 1; j < curCombo.Items.Count; j++)
					{
						if ((curCombo.Items[j] as CheckBox).Checked)
							val |= Convert.ToInt32(Math.Pow(2, j - 1));	
					}
					newPartInfo.subtype[i] = val;
				}
			}
			// The new object replaces the old one, and a reference a caller took earlier does not
			// follow the change.
			PartInfo = newPartInfo;
			// The change flag comes from the list that closed, so closing a list without changing
			// it raises nothing.
			if (box.IsChanged)
				OnFilterChanged(EventArgs.Empty);
		
		}




	}

}
