/*
 * A borderless, skinned dialog that shows the work area's layers as a list of thumbnails, topmost
 * layer first, and lets the user select, delete and restack them. SetWorkArea binds the dialog to
 * a WorkArea and subscribes to its layer and mouse events; each of those handlers rebuilds the
 * list through FillWithLayers and keeps the current scroll row. Thumbnail row r always stands for
 * layer index Layers.Count - r - 1. Localize swaps in skins, captions and hints and keeps the
 * Localizer for the layer captions. The button handlers gather every Selected or Focused layer,
 * ask the work area to move or remove them, repaint it, refill the list and adjust FirstVisibleRow
 * so the moved layers stay in view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using Bradanor.SA.Core;

namespace Bradanor.SA
{
	public class LayersManagerDlg : Bradanor.SA.MarshalDialogs.ExCommonDialog, ILocalizable
	{
		/// <summary>
		/// Null until Localize runs; FillWithLayers passes it to each layer's PartInfo.ToString to
		/// build the thumbnail captions.
		/// </summary>
		Localizer m_localizer = null;

		private Bradanor.SA.Gui.SkinButton closeBtn;
		/// <summary>
		/// The work area whose layers are listed. It is dereferenced by the Load handler without a
		/// check, so SetWorkArea is expected to run before the dialog is first shown.
		/// </summary>
		WorkArea m_workArea = null;
		private System.Windows.Forms.ToolTip toolTip;
		private Bradanor.SA.Gui.SkinButton layerDelBtn;
		private Bradanor.SA.Gui.SkinButton layerFrontBtn;
		private Bradanor.SA.Gui.SkinButton layerBackBtn;
		private Bradanor.SA.Gui.SkinButton layerUpBtn;
		private Bradanor.SA.Gui.SkinButton layerDownBtn;
		private Bradanor.SA.Gui.ThumbView layersView;
		private Bradanor.SA.Gui.SkinButton smallCloseBtn;
		private System.ComponentModel.IContainer components;

		public LayersManagerDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets work area
		/// </summary>
		/// <param name="workArea"></param>
		public void SetWorkArea(WorkArea workArea)
		{
			// A null work area is just stored and no events are touched.
			m_workArea = workArea;

			if (m_workArea != null) 
			{
				// Removing the handlers before adding them keeps repeated calls with the same work
				// area from subscribing each handler twice. Both MouseDown and MouseUp end up in
				// the same refresh handler.
				m_workArea.ActiveLayerChanged -=
					new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.LayerAdded -=
					new EventHandler(workArea_LayerAdded);
				m_workArea.MouseDown -=
					new MouseEventHandler(workArea_MouseDown);
				m_workArea.MouseUp -=
					new MouseEventHandler(workArea_MouseDown);
				


				m_workArea.ActiveLayerChanged +=
					new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.LayerAdded +=
					new EventHandler(workArea_LayerAdded);
				m_workArea.MouseDown +=
					new MouseEventHandler(workArea_MouseDown);
				m_workArea.MouseUp +=
					new MouseEventHandler(workArea_MouseDown);
			}
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();

				// Detaching here stops the work area's events from reaching a disposed dialog and
				// from holding it through their delegates.
				if (m_workArea != null) 
				{
					m_workArea.ActiveLayerChanged -=
						new Bradanor.SA.Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
					m_workArea.LayerAdded -=
						new EventHandler(workArea_LayerAdded);
					m_workArea.MouseDown -=
						new MouseEventHandler(workArea_MouseDown);
					m_workArea.MouseUp -=
						new MouseEventHandler(workArea_MouseDown);
				}
			}
			base.Dispose( disposing );
		}

		#region Visual Studio generated code
		/// <summary>
		/// Designer-built layout. The ToolTip is created inactive, so it never pops up itself; its
		/// texts serve only as hint strings that the hover handlers forward to the owner form.
		/// Every button routes MouseEnter, MouseLeave and MouseDown to those shared hint handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LayersManagerDlg));
			this.layerDelBtn = new Bradanor.SA.Gui.SkinButton();
			this.closeBtn = new Bradanor.SA.Gui.SkinButton();
			this.layerFrontBtn = new Bradanor.SA.Gui.SkinButton();
			this.layerBackBtn = new Bradanor.SA.Gui.SkinButton();
			this.layerUpBtn = new Bradanor.SA.Gui.SkinButton();
			this.layerDownBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.smallCloseBtn = new Bradanor.SA.Gui.SkinButton();
			this.layersView = new Bradanor.SA.Gui.ThumbView();
			((System.ComponentModel.ISupportInitialize)(this.layerDelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerFrontBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerBackBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerUpBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerDownBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layersView)).BeginInit();
			this.SuspendLayout();
			// 
			// layerDelBtn
			// 
			this.layerDelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.layerDelBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerDelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerDelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerDelBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.layerDelBtn.Location = new System.Drawing.Point(8, 408);
			this.layerDelBtn.LockResize = false;
			this.layerDelBtn.Name = "layerDelBtn";
			this.layerDelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerDelBtn.NormalSkin")));
			this.layerDelBtn.ShowShadow = false;
			this.layerDelBtn.Size = new System.Drawing.Size(89, 24);
			this.layerDelBtn.TabIndex = 19;
			this.layerDelBtn.Text = "Delete";
			this.toolTip.SetToolTip(this.layerDelBtn, "Delete layer");
			this.layerDelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.layerDelBtn.Click += new System.EventHandler(this.delBtn_Click);
			this.layerDelBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.layerDelBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.layerDelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.closeBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.closeBtn.Location = new System.Drawing.Point(108, 408);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.ShowShadow = false;
			this.closeBtn.Size = new System.Drawing.Size(89, 24);
			this.closeBtn.TabIndex = 21;
			this.closeBtn.Text = "Close";
			this.toolTip.SetToolTip(this.closeBtn, "Close");
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.closeBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.closeBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// layerFrontBtn
			// 
			this.layerFrontBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.layerFrontBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerFrontBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerFrontBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerFrontBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.layerFrontBtn.Location = new System.Drawing.Point(0, 344);
			this.layerFrontBtn.LockResize = false;
			this.layerFrontBtn.Name = "layerFrontBtn";
			this.layerFrontBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerFrontBtn.NormalSkin")));
			this.layerFrontBtn.ShowShadow = false;
			this.layerFrontBtn.Size = new System.Drawing.Size(97, 30);
			this.layerFrontBtn.TabIndex = 22;
			this.layerFrontBtn.Text = "Front";
			this.layerFrontBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.layerFrontBtn.TextOffset = -15;
			this.toolTip.SetToolTip(this.layerFrontBtn, "Bring layer to front");
			this.layerFrontBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.layerFrontBtn.Click += new System.EventHandler(this.layerFrontBtn_Click);
			this.layerFrontBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.layerFrontBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.layerFrontBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// layerBackBtn
			// 
			this.layerBackBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.layerBackBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerBackBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerBackBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerBackBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.layerBackBtn.Location = new System.Drawing.Point(104, 344);
			this.layerBackBtn.LockResize = false;
			this.layerBackBtn.Name = "layerBackBtn";
			this.layerBackBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerBackBtn.NormalSkin")));
			this.layerBackBtn.ShowShadow = false;
			this.layerBackBtn.Size = new System.Drawing.Size(97, 30);
			this.layerBackBtn.TabIndex = 23;
			this.layerBackBtn.Text = "Back";
			this.layerBackBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.layerBackBtn.TextOffset = 15;
			this.toolTip.SetToolTip(this.layerBackBtn, "Send layer to back");
			this.layerBackBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.layerBackBtn.Click += new System.EventHandler(this.layerBackBtn_Click);
			this.layerBackBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.layerBackBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.layerBackBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// layerUpBtn
			// 
			this.layerUpBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.layerUpBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerUpBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerUpBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerUpBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.layerUpBtn.Location = new System.Drawing.Point(0, 376);
			this.layerUpBtn.LockResize = false;
			this.layerUpBtn.Name = "layerUpBtn";
			this.layerUpBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerUpBtn.NormalSkin")));
			this.layerUpBtn.ShowShadow = false;
			this.layerUpBtn.Size = new System.Drawing.Size(97, 30);
			this.layerUpBtn.TabIndex = 24;
			this.layerUpBtn.Text = "Up";
			this.layerUpBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.layerUpBtn.TextOffset = -15;
			this.toolTip.SetToolTip(this.layerUpBtn, "Bring layer up at one position");
			this.layerUpBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.layerUpBtn.Click += new System.EventHandler(this.layerUpBtn_Click);
			this.layerUpBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.layerUpBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.layerUpBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// layerDownBtn
			// 
			this.layerDownBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.layerDownBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerDownBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerDownBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerDownBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.layerDownBtn.Location = new System.Drawing.Point(108, 376);
			this.layerDownBtn.LockResize = false;
			this.layerDownBtn.Name = "layerDownBtn";
			this.layerDownBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerDownBtn.NormalSkin")));
			this.layerDownBtn.ShowShadow = false;
			this.layerDownBtn.Size = new System.Drawing.Size(97, 30);
			this.layerDownBtn.TabIndex = 25;
			this.layerDownBtn.Text = "Down";
			this.layerDownBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.layerDownBtn.TextOffset = 15;
			this.toolTip.SetToolTip(this.layerDownBtn, "Send layer down at one position");
			this.layerDownBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.layerDownBtn.Click += new System.EventHandler(this.layerDownBtn_Click);
			this.layerDownBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.layerDownBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.layerDownBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// smallCloseBtn
			// 
			this.smallCloseBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.smallCloseBtn.BackColor = System.Drawing.Color.Transparent;
			this.smallCloseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.smallCloseBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.smallCloseBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(66)), ((System.Byte)(114)), ((System.Byte)(0)));
			this.smallCloseBtn.Location = new System.Drawing.Point(184, -1);
			this.smallCloseBtn.LockResize = false;
			this.smallCloseBtn.Name = "smallCloseBtn";
			this.smallCloseBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("smallCloseBtn.NormalSkin")));
			this.smallCloseBtn.ShowShadow = false;
			this.smallCloseBtn.Size = new System.Drawing.Size(24, 24);
			this.smallCloseBtn.TabIndex = 27;
			this.toolTip.SetToolTip(this.smallCloseBtn, "Close");
			this.smallCloseBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.smallCloseBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.smallCloseBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
			this.smallCloseBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
			this.smallCloseBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
			// 
			// layersView
			// 
			this.layersView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.layersView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.layersView.CornerRadius = 10;
			this.layersView.EndColor = System.Drawing.Color.Transparent;
			this.layersView.FirstVisibleRow = 0;
			this.layersView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layersView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.layersView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.layersView.LoadFromDirectory = false;
			this.layersView.Location = new System.Drawing.Point(0, 24);
			this.layersView.Name = "layersView";
			this.layersView.ShowHeader = true;
			this.layersView.Size = new System.Drawing.Size(208, 320);
			this.layersView.StartColor = System.Drawing.Color.Transparent;
			this.layersView.TabIndex = 26;
			this.layersView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("layersView.ThumbBackImage")));
			this.layersView.ThumbTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.layersView.ThumbClick += new Bradanor.SA.Gui.ThumbView.ThumbClickHandler(this.layersView_ThumbClick);
			// 
			// LayersManagerDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(208, 440);
			this.Controls.Add(this.smallCloseBtn);
			this.Controls.Add(this.layersView);
			this.Controls.Add(this.layerDownBtn);
			this.Controls.Add(this.layerUpBtn);
			this.Controls.Add(this.layerBackBtn);
			this.Controls.Add(this.layerFrontBtn);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.layerDelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LayersManagerDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Layers Manager";
			this.Load += new System.EventHandler(this.LayersManagerDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.layerDelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerFrontBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerBackBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerUpBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerDownBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layersView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable Members

		/// <summary>
		/// Localizes the dialog
		/// </summary>
		/// <param name="localizer"></param>
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves every skin, caption and the stored m_localizer
				// unchanged.
				if (localizer == null) 
				{
					return;
				}

				// Store localizer
				m_localizer = localizer;

				// Background image
				this.BackgroundImage = localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_BACKIMAGE); 

				// Thumbview
				layersView.Localize(localizer);
				// Each button below gets its normal, active and pressed skins, its caption and its
				// hint from the same node key, with the skin state chosen by the attribute
				// argument.
				layersView.ThumbBackImage = localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_THUMBIMAGE);
				layersView.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_HEADERSTR);

				// Layer up button
				layerUpBtn.NormalSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNUP);
				layerUpBtn.ActiveSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNUP, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_ACTIVEIMAGE);
				layerUpBtn.PressedSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNUP, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_PRESSEDIMAGE);
				layerUpBtn.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNUP);
				toolTip.SetToolTip(layerUpBtn, localizer.GetHint(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNUP));

				// Layer down button
				layerDownBtn.NormalSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDOWN);
				layerDownBtn.ActiveSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDOWN, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_ACTIVEIMAGE);
				layerDownBtn.PressedSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDOWN, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_PRESSEDIMAGE);
				layerDownBtn.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDOWN);
				toolTip.SetToolTip(layerDownBtn, localizer.GetHint(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDOWN));

				// Layer front button
				layerFrontBtn.NormalSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNFRONT);
				layerFrontBtn.ActiveSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNFRONT, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_ACTIVEIMAGE);
				layerFrontBtn.PressedSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNFRONT, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_PRESSEDIMAGE);
				layerFrontBtn.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNFRONT);
				toolTip.SetToolTip(layerFrontBtn, localizer.GetHint(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNFRONT));

				// Layer back button
				layerBackBtn.NormalSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNBACK);
				layerBackBtn.ActiveSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNBACK, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_ACTIVEIMAGE);
				layerBackBtn.PressedSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNBACK, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_PRESSEDIMAGE);
				layerBackBtn.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNBACK);
				toolTip.SetToolTip(layerBackBtn, localizer.GetHint(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNBACK));

				// Layer delete button
				layerDelBtn.NormalSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDEL);
				layerDelBtn.ActiveSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDEL, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_ACTIVEIMAGE);
				layerDelBtn.PressedSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDEL, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_PRESSEDIMAGE);
				layerDelBtn.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDEL);
				toolTip.SetToolTip(layerDelBtn, localizer.GetHint(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNDEL));

				// Close button
				closeBtn.NormalSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNCLOSE);
				closeBtn.ActiveSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNCLOSE, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_ACTIVEIMAGE);
				closeBtn.PressedSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNCLOSE, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_PRESSEDIMAGE);
				closeBtn.Text = localizer.GetString(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNCLOSE);
				toolTip.SetToolTip(closeBtn, localizer.GetHint(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNCLOSE));

				// Small close button
				smallCloseBtn.NormalSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_SMALLCLOSEBTN);
				smallCloseBtn.ActiveSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_SMALLCLOSEBTN, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_ACTIVEIMAGE);
				smallCloseBtn.PressedSkin = 
					localizer.GetImage(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_SMALLCLOSEBTN, Bradanor.SA.IO.XmlAttributes.XMLATTRIBUTE_PRESSEDIMAGE);
				// The small close button has no caption and reuses the close button's hint key.
				toolTip.SetToolTip(smallCloseBtn, localizer.GetHint(Bradanor.SA.IO.XmlNodes.XMLNODE_LAYERSMANAGERDLG_BTNCLOSE));

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		/// <summary>
		/// Paints the background image tiled with flipped copies, which avoids visible seams
		/// between tiles.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if (this.BackgroundImage != null) 
			{
				using (Brush brush = new TextureBrush(this.BackgroundImage, WrapMode.TileFlipXY)) 
				{
					// Region is the rounded shape set in OnResize; filling only that area keeps
					// the clipped corners unpainted.
					if (this.Region != null) 
					{
						pe.Graphics.FillRegion(brush, this.Region);
					}
					else 
					{
						pe.Graphics.FillRectangle(brush, ClientRectangle);
					}
				}			
			}
			else 
			{
				base.OnPaintBackground (pe);
			}
		}

		/// <summary>
		/// Adds thumbs for each layer
		/// </summary>
		private void FillWithLayers()
		{
			// Rebuilds the whole thumbnail list from scratch; any exception is written to the
			// console and swallowed, so the list may stay partly filled.
			try 
			{
				if (m_workArea != null) 
				{
					layersView.ClearItems();

					Size itemSize = layersView.ItemSize;
			
					// Walks the layers from the last index down to 0, so the layer at the highest
					// index becomes row 0. With 3 layers, layer 2 lands in row 0 and layer 0 in
					// row 2.
					for (int i = m_workArea.Layers.Count - 1; i >= 0; i--) 
					{
						Layer layer = m_workArea.Layers[i];
						// The thumbnail gets a clone of the paint image rather than the layer's
						// own image. With an ItemSize of 200x60 the picture area is 50x48.
						layersView.AddItem((layer.PaintImage.Clone() as Image),
							layer.PartInfo.ToString(m_localizer),
							new Size(itemSize.Width/4, itemSize.Height - 12)); 
						if (layer.Selected || layer.Focused)
						{
							// Row of the item just added: with 3 layers, i = 2 gives row 0.
							// Selected or focused layers are marked HOT, which the click handler
							// treats as the selected look.
							layersView.SetItemState(m_workArea.Layers.Count - i - 1,
								ThumbItem.ThumbState.THUMB_STATE_HOT);
						}
					}
				}
			}
			catch (Exception ex) 
			{
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// LayersManagerDlg Load handler
		/// </summary>
		private void LayersManagerDlg_Load(object sender, System.EventArgs e)
		{
			// The list and all layer buttons are enabled only when the work area has layers; the
			// close buttons stay usable.
			FillWithLayers();

			// Enable/disable buttons
			layersView.Enabled = layerUpBtn.Enabled = layerBackBtn.Enabled = layerDelBtn.Enabled = layerDownBtn.Enabled = layerFrontBtn.Enabled =  m_workArea.HasLayers;
		}

		/// <summary>
		/// WorkArea MouseDown handler
		/// </summary>
		private void workArea_MouseDown(object sender, MouseEventArgs e)
		{
			if (Visible) 
			{
				// Refreshes only while the dialog is shown, and saves and restores the first
				// visible row so the rebuild does not move the user's scroll position.
				int begin = layersView.FirstVisibleRow;
				FillWithLayers();
				layersView.FirstVisibleRow = begin;
			}
		}

		/// <summary>
		/// WorkArea active layer changed handler
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			// Also skipped while a multi-select is in progress on the static WorkArea.Instance,
			// which is read here instead of m_workArea.
			if (!WorkArea.Instance.MultiSelectStarted && Visible) 
			{
				int begin = layersView.FirstVisibleRow;
				FillWithLayers();
				layersView.FirstVisibleRow = begin;
			}
		}

		/// <summary>
		/// WorkArea layer added handler
		/// </summary>
		private void workArea_LayerAdded(object sender, EventArgs e)
		{
			if (Visible) 
			{
				// Same refresh pattern as the mouse handler, for newly added layers.
				int begin = layersView.FirstVisibleRow;
				FillWithLayers();
				layersView.FirstVisibleRow = begin;
			}
		}

		/// <summary>
		/// Close button handler
		/// </summary>
		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Thumb view ItemClicked handler
		/// </summary>
		private void layersView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			// Clicking a FOCUSED thumbnail changes nothing.
			if (layersView.GetItemState(args.ThumbIndex) == ThumbItem.ThumbState.THUMB_STATE_FOCUSED) 
			{
				return;
			}
		
			// A HOT thumbnail is toggled off to SELECTED and its layer deselected; any other state
			// becomes HOT and its layer is selected.
			bool selectLayer = false;

			// Mark as selected
			if(layersView.GetItemState(args.ThumbIndex) == ThumbItem.ThumbState.THUMB_STATE_HOT)
			{
				layersView.SetItemState(args.ThumbIndex, ThumbItem.ThumbState.THUMB_STATE_SELECTED );
			}
			else
			{
				layersView.SetItemState(args.ThumbIndex, ThumbItem.ThumbState.THUMB_STATE_HOT);
				selectLayer = true;
			}

			// Select or redraw layer
			int index = m_workArea.Layers.Count-args.ThumbIndex-1;
			// Maps the row back to a layer index, e.g. row 0 of 5 layers is layer 4; out-of-range
			// rows are ignored.
			if (m_workArea != null && index >=0 && index < m_workArea.Layers.Count) 
			{
				Layer layer = m_workArea.Layers[index];
				layer.Selected = selectLayer;
				if (!selectLayer) m_workArea.CapturedLayers.Remove(layer);
				
				// When another layer becomes active, the old active layer is kept marked as
				// selected so it stays part of the selection.
				if (selectLayer &&  !layer.Equals(m_workArea.ActiveLayer) && m_workArea.HasActiveLayer)
				{
					m_workArea.ActiveLayer.Selected = true;				
				}

				// Deselecting a thumbnail leaves the work area with no active layer.
				m_workArea.ActiveLayer = ( selectLayer ? layer : null);

				// Clear selection
				m_workArea.CapturedLayers.Clear();
				
				// CapturedLayers is rebuilt from scratch. Unless exactly the Ctrl key is held
				// (Ctrl plus another modifier does not count), every other layer is deselected and
				// unfocused; the clicked layer, or with Ctrl any layer, is captured only if it is
				// selected or focused.
				foreach (Layer curlayer in m_workArea.Layers) 
				{
					if (!curlayer.Equals (layer) && Control.ModifierKeys != Keys.Control) 
					{
						curlayer.Selected = false;
						curlayer.Focused  = false;
					}
					else if (curlayer.Selected || curlayer.Focused) 
					{
						if (!m_workArea.CapturedLayers.Contains(curlayer))
						{
							m_workArea.CapturedLayers.Add(curlayer);
						}
					}
				}

				// Unmark layers (multi-select)
				if (Control.ModifierKeys != Keys.Control) 
				{
					// Without Ctrl, every thumbnail's state is resynced from its layer: selected
					// or focused gives HOT, everything else DEFAULT.
					for (int i = 0; i < layersView.ThumbsCount; i++) 
					{
						Layer curLayer = m_workArea.Layers[m_workArea.Layers.Count-i-1];
						if (curLayer.Selected || curLayer.Focused) 
						{
							layersView.SetItemState(i, ThumbItem.ThumbState.THUMB_STATE_HOT);
						}
						else 
						{
							layersView.SetItemState(i, ThumbItem.ThumbState.THUMB_STATE_DEFAULT);
						}
					} // for
				}

				m_workArea.Invalidate();
			} // if 
		}

		/// <summary>
		/// Delete layer button handler
		/// </summary>
		private void delBtn_Click(object sender, System.EventArgs e)
		{
			if (m_workArea != null) 
			{
				// Enumerate layers
				ArrayList layersToDelete = new ArrayList();
				// All targets are collected first and removed afterwards, so removals cannot shift
				// indices during the scan.
				for (int i=0; i < m_workArea.Layers.Count; i++) 
				{
					if (m_workArea.Layers[i].Focused || m_workArea.Layers[i].Selected) 
					{
						layersToDelete.Add(m_workArea.Layers[i]);
					}
				}


				// Remove layers
				for (int i=0; i < layersToDelete.Count; i++) 
				{
					// The list is then refilled without restoring the scroll row.
					m_workArea.RemoveLayer(layersToDelete[i] as Layer);
				}

				// Fill list with layers
				FillWithLayers();				
			}
		}

		/// <summary>
		/// Bring to front button handler
		/// </summary>
		private void layerFrontBtn_Click(object sender, System.EventArgs e)
		{
			// Brings every selected or focused layer to the front in bottom-to-top order.
			if (m_workArea != null) 
			{
				// Enumerate layers
				ArrayList layersToBringToFront = new ArrayList();
				int i;
				// Collects from index 0 upward, so the last entry is the highest selected layer.
				for (i = 0; i < m_workArea.Layers.Count; i++) 
				{
					if (m_workArea.Layers[i].Focused || m_workArea.Layers[i].Selected) 
					{
						layersToBringToFront.Add(m_workArea.Layers[i]);
					}
				}

				// Forward layers
				for (i=0; i < layersToBringToFront.Count; i++) 
				{
					// The highest selected layer is processed last.
					m_workArea.BringToFront(layersToBringToFront[i] as Layer);
				}

				// Redraw
				m_workArea.Invalidate();
				
				// Update views
				int firstvisible = layersView.FirstVisibleRow;
				FillWithLayers();
				// The row of the last layer moved is Count - 1 - its index. With 10 layers, if it
				// ends at index 9 it sits in row 0, so a view scrolled to row 4 is moved back to
				// row 0; a view already at or above that row is left alone.
				if (layersToBringToFront.Count > 0) 
				{
					// Logic to keep layers in view until the front layer reaches the top of the list
					int index = m_workArea.Layers.Count - 1 - m_workArea.Layers.IndexOf(layersToBringToFront[layersToBringToFront.Count-1] as Layer);
					if (firstvisible > index) 
					{
						layersView.FirstVisibleRow = index;
					}
					else 
					{
						layersView.FirstVisibleRow = firstvisible;
					}

				}
			}		
		}

		/// <summary>
		/// Send to back button handler
		/// </summary>
		private void layerBackBtn_Click(object sender, System.EventArgs e)
		{
			// Layers are collected from the top down and then sent to the back in that order.
			if (m_workArea != null) 
			{
				// Enumerate layers
				ArrayList layersToSendToBack = new ArrayList();
				int i;
				// Collects from the top index downward, so the last entry is the lowest selected
				// layer.
				for (i = m_workArea.Layers.Count-1; i >= 0; i--) 
				{
					if (m_workArea.Layers[i].Focused || m_workArea.Layers[i].Selected) 
					{
						layersToSendToBack.Add(m_workArea.Layers[i]);
					}
				}

				// Send layers
				for (i=0; i < layersToSendToBack.Count; i++) 
				{
					// The lowest selected layer is processed last.
					m_workArea.SendToBack(layersToSendToBack[i] as Layer);
				}

				// Redraw
				m_workArea.Invalidate();

				// Update views
				int firstvisible = layersView.FirstVisibleRow;
				FillWithLayers();
				// Here index is one past the moved layer's row, i.e. Count - its index. With 10
				// layers, a layer ending at index 0 gives 10; with 4 visible rows, any first row
				// below 6 is raised to 6 so rows 6 to 9, including that layer's row 9, are shown.
				if (layersToSendToBack.Count > 0) 
				{
					// Logic to keep layers in view until the front layer reaches the bottom of the list
					int index = m_workArea.Layers.Count - m_workArea.Layers.IndexOf(layersToSendToBack[layersToSendToBack.Count-1] as Layer);
					if (firstvisible < index-layersView.VisibleRows) 
					{
						layersView.FirstVisibleRow = index-layersView.VisibleRows;
					}
					else 
					{
						layersView.FirstVisibleRow = firstvisible;
					}
				}
			}		
		}

		/// <summary>
		/// Layer up button handler
		/// </summary>
		private void layerUpBtn_Click(object sender, System.EventArgs e)
		{
			if (m_workArea != null) 
			{
				// Enumerate layers
				ArrayList layersToBringToFront = new ArrayList();
				int i;
				// Collects from index 0 upward, i.e. lowest selected layer first.
				for (i = 0; i < m_workArea.Layers.Count; i++) 
				{
					if (m_workArea.Layers[i].Focused || m_workArea.Layers[i].Selected) 
					{
						layersToBringToFront.Add(m_workArea.Layers[i]);
					}
				}

				// Forward layers
				for (i=layersToBringToFront.Count-1; i >= 0; i--) 
				{
					// Moves the layers one step each, starting with the highest selected one.
					m_workArea.BringToFrontOnePosition(layersToBringToFront[i] as Layer);
				}

				// Redraw
				m_workArea.Invalidate();
				
				// Update views
				int firstvisible = layersView.FirstVisibleRow;
				FillWithLayers();
				// Scrolls up to the highest selected layer's new row if the view starts below it,
				// using the same row arithmetic as the front button.
				if (layersToBringToFront.Count > 0) 
				{
					// Logic to keep layers in view until the front layer reaches the top of the list
					int index = m_workArea.Layers.Count - 1 - m_workArea.Layers.IndexOf(layersToBringToFront[layersToBringToFront.Count-1] as Layer);
					if (firstvisible > index) 
					{
						layersView.FirstVisibleRow = index;
					}
					else 
					{
						layersView.FirstVisibleRow = firstvisible;
					}
				}
			}		
		}

		/// <summary>
		/// Layer down button handler
		/// </summary>
		private void layerDownBtn_Click(object sender, System.EventArgs e)
		{
			if (m_workArea != null) 
			{
				// Enumerate layers
				ArrayList layersToSendToBack = new ArrayList();
				int i;
				// Collects from index 0 upward, so entry 0 is the lowest selected layer.
				for (i = 0; i < m_workArea.Layers.Count; i++) 
				{
					if (m_workArea.Layers[i].Focused || m_workArea.Layers[i].Selected) 
					{
						layersToSendToBack.Add(m_workArea.Layers[i]);
					}
				}

				// Send layers
				for (i=0; i < layersToSendToBack.Count; i++) 
				{
					// Moves the layers one step down each, lowest selected first.
					m_workArea.SendToBackOnePosition(layersToSendToBack[i] as Layer);
				}

				// Redraw
				m_workArea.Invalidate();

				// Update views
				int firstvisible = layersView.FirstVisibleRow;
				FillWithLayers();
				// Uses the lowest selected layer (entry 0) with the same one-past-the-row
				// arithmetic as the back button, scrolling down just enough for its row to be the
				// last visible one.
				if (layersToSendToBack.Count > 0) 
				{
					// Logic to keep layers in view until the front layer reaches the bottom of the list
					int index = m_workArea.Layers.Count - m_workArea.Layers.IndexOf(layersToSendToBack[0] as Layer);
					if (firstvisible < index-layersView.VisibleRows) 
					{
						layersView.FirstVisibleRow = index-layersView.VisibleRows;
					}
					else 
					{
						layersView.FirstVisibleRow = firstvisible;
					}
				}
			}		
		}

		/// <summary>
		/// Close button handler
		/// </summary>
		private void closeBtn_MouseDown(object sender, MouseEventArgs e)
		{
			// Hide hint
			if (Owner != null) 
			{
				// The owning form is expected to implement IActionNotify; pressing any button
				// hides the hint it shows.
				Form f = Owner.FindForm();
				if (f != null) 
				{
					(f as Bradanor.SA.Core.IActionNotify).HideHint();
				}
			}
		}

		/// <summary>
		/// Close button MouseEnter handler
		/// </summary>
		private void closeBtn_MouseEnter(object sender, EventArgs e)
		{
			// Show hint
			if (Owner != null) 
			{
				// Shows the hovered button's ToolTip text through the owning form, since the
				// dialog's own ToolTip is inactive.
				Form f = Owner.FindForm();
				if (f != null) 
				{
					(f as Bradanor.SA.Core.IActionNotify).ShowHint(toolTip.GetToolTip(sender as Control));
				}
			}
		}

		/// <summary>
		/// Close button MouseLeave handler
		/// </summary>
		private void closeBtn_MouseLeave(object sender, EventArgs e)
		{
			// Hide hint
			if (Owner != null) 
			{
				// Leaving a button hides the owner's hint again.
				Form f = Owner.FindForm();
				if (f != null) 
				{
					(f as Bradanor.SA.Core.IActionNotify).HideHint();
				}
			}
		}

		/// <summary>
		/// The resize method
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
        {
			// A zero width or height would give an empty region, so the shape is only rebuilt for
			// a real size.
			if (Width != 0 && Height != 0)
			{
				// Clips the window to a rounded rectangle with 10-pixel corner ellipses, which
				// OnPaintBackground then fills.
				IntPtr rgn = Bradanor.SA.Core.NativeMethods.CreateRoundRectRgn(0, 0, Width, Height, 10, 10);
				this.Region = System.Drawing.Region.FromHrgn(rgn);
				// The GDI handle is released with DeleteObject once the managed Region has been
				// built from it.
				Bradanor.SA.Core.NativeMethods.DeleteObject(rgn);
			}
            base.OnResize(e);
        }     
	}
}
