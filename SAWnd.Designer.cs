namespace Bradanor.SA
{
	partial class SAWnd
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.hmToolBar = new Bradanor.SA.Gui.XPToolBar();
			this.projectBtn = new System.Windows.Forms.ToolBarButton();
			this.groupsBtn = new System.Windows.Forms.ToolBarButton();
			this.toolsBtn = new System.Windows.Forms.ToolBarButton();
			this.printBtn = new System.Windows.Forms.ToolBarButton();
			this.optionsBtn = new System.Windows.Forms.ToolBarButton();
			this.helpBtn = new System.Windows.Forms.ToolBarButton();
			this.exitBtn = new System.Windows.Forms.ToolBarButton();
			this.minimizeBtn = new Bradanor.SA.Gui.SkinButton();
			this.closeBtn = new Bradanor.SA.Gui.SkinButton();
			this.animationPanel = new Bradanor.SA.Gui.AnimationPanel();
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.startAssistantBtn = new Bradanor.SA.Gui.SkinButton();
			this.hinter = new Bradanor.SA.Gui.Hinter();
			this.viewSwitcher = new System.Windows.Forms.Panel();
			this.workArea = new Bradanor.SA.Core.WorkArea();
			this.workAreaMenu = new System.Windows.Forms.ContextMenu();
			this.bringToFrontItem = new System.Windows.Forms.MenuItem();
			this.sendToBackItem = new System.Windows.Forms.MenuItem();
			this.bringToUpItem = new System.Windows.Forms.MenuItem();
			this.sendToDownItem = new System.Windows.Forms.MenuItem();
			this.separator1 = new System.Windows.Forms.MenuItem();
			this.cut = new System.Windows.Forms.MenuItem();
			this.copy = new System.Windows.Forms.MenuItem();
			this.paste = new System.Windows.Forms.MenuItem();
			this.delete = new System.Windows.Forms.MenuItem();
			this.separator2 = new System.Windows.Forms.MenuItem();
			this.addToSnapShot = new System.Windows.Forms.MenuItem();
			this.webBrowserEx = new Bradanor.SA.Gui.WebBrowserEx();
			this.workAreaCurvesMenu = new System.Windows.Forms.ContextMenu();
			this.waddToSnapShot = new System.Windows.Forms.MenuItem();
			this.vScrollBar = new Bradanor.SA.Gui.SkinScrollBar();
			this.hScrollBar = new Bradanor.SA.Gui.SkinScrollBar();
			this.snapShot = new Bradanor.SA.Gui.SnapShot();
			this.toolBarMat = new Bradanor.SA.Gui.GradientPanel();
			this.layersBtn = new Bradanor.SA.Gui.SkinButton();
			this.snapShotBtn = new Bradanor.SA.Gui.SkinButton();
			this.moveBtn = new Bradanor.SA.Gui.SkinButton();
			this.zoomBtn = new Bradanor.SA.Gui.SkinButton();
			this.rotateBtn = new Bradanor.SA.Gui.SkinButton();
			this.centerBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.helpProcess = new System.Diagnostics.Process();
			this.openDlg = new Bradanor.SA.MarshalDialogs.ExOpenFileDialog();
			this.hmToolBar.SuspendLayout();
			this.gradientPanel.SuspendLayout();
			this.viewSwitcher.SuspendLayout();
			this.toolBarMat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.minimizeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.startAssistantBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layersBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.snapShotBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.moveBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zoomBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rotateBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.centerBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// hmToolBar
			// 
			this.hmToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.projectBtn,
																						 this.groupsBtn,
																						 this.toolsBtn,
																						 this.printBtn,
																						 this.optionsBtn,
																						 this.helpBtn,
																						 this.exitBtn});
			this.hmToolBar.ButtonSize = new System.Drawing.Size(90, 64);
			this.hmToolBar.Controls.Add(this.closeBtn);
			this.hmToolBar.Controls.Add(this.minimizeBtn);
			this.hmToolBar.Divider = false;
			this.hmToolBar.DropDownArrows = true;
			this.hmToolBar.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.hmToolBar.Location = new System.Drawing.Point(0, 0);
			this.hmToolBar.Name = "hmToolBar";
			this.hmToolBar.ShowToolTips = false;
			this.hmToolBar.Size = new System.Drawing.Size(1024, 70);
			this.hmToolBar.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.hmToolBar.TabIndex = 0;
			this.hmToolBar.Wrappable = false;
			this.hmToolBar.WrapableWidth = 64;
			this.hmToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.hmToolBar_ButtonClick);
			// 
			// projectBtn
			// 
			this.projectBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.projectBtn.Text = "Project";
			// 
			// groupsBtn
			// 
			this.groupsBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.groupsBtn.Text = "Groups";
			// 
			// toolsBtn
			// 
			this.toolsBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolsBtn.Text = "Tools";
			// 
			// printBtn
			// 
			this.printBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.printBtn.Text = "Print";
			// 
			// optionsBtn
			// 
			this.optionsBtn.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.optionsBtn.Text = "Options";
			// 
			// helpBtn
			// 
			this.helpBtn.Text = "Help";
			// 
			// exitBtn
			// 
			this.exitBtn.Text = "Exit";
			// 
			// minimizeBtn
			// 
			this.minimizeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.minimizeBtn.BackColor = System.Drawing.Color.Transparent;
			this.minimizeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.minimizeBtn.Location = new System.Drawing.Point(968, 4);
			this.minimizeBtn.LockResize = false;
			this.minimizeBtn.Name = "minimizeBtn";
			this.minimizeBtn.ShowShadow = false;
			this.minimizeBtn.Size = new System.Drawing.Size(24, 24);
			this.minimizeBtn.TabIndex = 1;
			this.minimizeBtn.TabStop = false;
			this.minimizeBtn.Click += new System.EventHandler(this.minimizeBtn_Click);
			this.minimizeBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.minimizeBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.minimizeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.Location = new System.Drawing.Point(996, 4);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.ShowShadow = false;
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 2;
			this.closeBtn.TabStop = false;
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.closeBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.closeBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.animationPanel.Location = new System.Drawing.Point(0, 70);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(232, 650);
			this.animationPanel.TabIndex = 3;
			// 
			// gradientPanel
			// 
			this.gradientPanel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.gradientPanel.Controls.Add(this.startAssistantBtn);
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.Location = new System.Drawing.Point(0, 720);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(232, 48);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.gradientPanel.TabIndex = 4;
			// 
			// startAssistantBtn
			// 
			this.startAssistantBtn.BackColor = System.Drawing.Color.Transparent;
			this.startAssistantBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.startAssistantBtn.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.startAssistantBtn.ForeColor = System.Drawing.Color.DarkGreen;
			this.startAssistantBtn.HaloOnPress = true;
			this.startAssistantBtn.Location = new System.Drawing.Point(16, 8);
			this.startAssistantBtn.LockResize = false;
			this.startAssistantBtn.Name = "startAssistantBtn";
			this.startAssistantBtn.ShowShadow = false;
			this.startAssistantBtn.Size = new System.Drawing.Size(200, 32);
			this.startAssistantBtn.TabIndex = 0;
			this.startAssistantBtn.Text = "Start Assistant";
			this.startAssistantBtn.Click += new System.EventHandler(this.startAssistantBtn_Click);
			this.startAssistantBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.startAssistantBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.startAssistantBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// hinter
			// 
			this.hinter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.hinter.Animation = true;
			this.hinter.CollapsedHeight = 10;
			this.hinter.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.hinter.Expanded = false;
			this.hinter.ExpandedHeight = 32;
			this.hinter.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.hinter.Location = new System.Drawing.Point(232, 70);
			this.hinter.Name = "hinter";
			this.hinter.Size = new System.Drawing.Size(696, 10);
			this.hinter.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
			this.hinter.TabIndex = 5;
			// 
			// viewSwitcher
			// 
			this.viewSwitcher.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.viewSwitcher.Controls.Add(this.workArea);
			this.viewSwitcher.Controls.Add(this.webBrowserEx);
			this.viewSwitcher.Location = new System.Drawing.Point(232, 80);
			this.viewSwitcher.Name = "viewSwitcher";
			this.viewSwitcher.Size = new System.Drawing.Size(678, 623);
			this.viewSwitcher.TabIndex = 6;
			// 
			// workArea
			// 
			this.workArea.AllowDrop = true;
			this.workArea.BackColor = System.Drawing.Color.White;
			this.workArea.ContextMenu = this.workAreaMenu;
			this.workArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workArea.Location = new System.Drawing.Point(0, 0);
			this.workArea.Name = "workArea";
			this.workArea.Size = new System.Drawing.Size(678, 623);
			this.workArea.TabIndex = 0;
			this.workArea.AddToSnapShotClick += new System.EventHandler(this.workArea_AddToSnapShotClick);
			this.workArea.NewProjectCreated += new System.EventHandler(this.workArea_NewProjectCreated);
			this.workArea.ProjectLoaded += new System.EventHandler(this.workArea_ProjectLoaded);
			this.workArea.BeginSerialize += new System.EventHandler(this.workArea_BeginSerialize);
			this.workArea.EndSerialize += new System.EventHandler(this.workArea_EndSerialize);
			this.workArea.AlignScrolls += new System.EventHandler(this.workArea_AlignScrolls);
			this.workArea.LayerAdded += new System.EventHandler(this.workArea_LayerAdded);
			this.workArea.LayerRemoved += new System.EventHandler(this.workArea_LayerAdded);
			this.workArea.BaseLayerChanged += new System.EventHandler(this.workArea_BaseLayerChanged);
			this.workArea.DragDrop += new System.Windows.Forms.DragEventHandler(this.workArea_DragDrop);
			this.workArea.DragEnter += new System.Windows.Forms.DragEventHandler(this.workArea_DragEnter);
			this.workArea.Leave += new System.EventHandler(this.workArea_Leave);
			this.workArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseDown);
			this.workArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
			this.workArea.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseWheel);
			this.workArea.VisibleChanged += new System.EventHandler(this.workArea_VisibleChanged);
			// 
			// workAreaMenu
			// 
			this.workAreaMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.bringToFrontItem,
																						 this.sendToBackItem,
																						 this.bringToUpItem,
																						 this.sendToDownItem,
																						 this.separator1,
																						 this.cut,
																						 this.copy,
																						 this.paste,
																						 this.delete,
																						 this.separator2,
																						 this.addToSnapShot});
			this.workAreaMenu.Popup += new System.EventHandler(this.workAreaMenu_Popup);
			// 
			// bringToFrontItem
			// 
			this.bringToFrontItem.Index = 0;
			this.bringToFrontItem.Text = "Bring to front";
			this.bringToFrontItem.Click += new System.EventHandler(this.bringToFrontItem_Click);
			// 
			// sendToBackItem
			// 
			this.sendToBackItem.Index = 1;
			this.sendToBackItem.Text = "Send to back";
			this.sendToBackItem.Click += new System.EventHandler(this.sendToBackItem_Click);
			// 
			// bringToUpItem
			// 
			this.bringToUpItem.Index = 2;
			this.bringToUpItem.Text = "Bring up";
			this.bringToUpItem.Click += new System.EventHandler(this.bringToUpItem_Click);
			// 
			// sendToDownItem
			// 
			this.sendToDownItem.Index = 3;
			this.sendToDownItem.Text = "Send down";
			this.sendToDownItem.Click += new System.EventHandler(this.sendToDownItem_Click);
			// 
			// separator1
			// 
			this.separator1.Index = 4;
			this.separator1.Text = "-";
			// 
			// cut
			// 
			this.cut.Index = 5;
			this.cut.Text = "Cut";
			this.cut.Click += new System.EventHandler(this.cut_Click);
			// 
			// copy
			// 
			this.copy.Index = 6;
			this.copy.Text = "Copy";
			this.copy.Click += new System.EventHandler(this.copy_Click);
			// 
			// paste
			// 
			this.paste.Index = 7;
			this.paste.Text = "Paste";
			this.paste.Click += new System.EventHandler(this.paste_Click);
			// 
			// delete
			// 
			this.delete.Index = 8;
			this.delete.Text = "Delete";
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// 
			// separator2
			// 
			this.separator2.Index = 9;
			this.separator2.Text = "-";
			// 
			// addToSnapShot
			// 
			this.addToSnapShot.Index = 10;
			this.addToSnapShot.Text = "Add to snapshot";
			this.addToSnapShot.Click += new System.EventHandler(this.addToSnapShot_Click);
			// 
			// webBrowserEx
			// 
			this.webBrowserEx.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserEx.Location = new System.Drawing.Point(0, 0);
			this.webBrowserEx.Name = "webBrowserEx";
			this.webBrowserEx.Size = new System.Drawing.Size(678, 623);
			this.webBrowserEx.TabIndex = 1;
			// 
			// workAreaCurvesMenu
			// 
			this.workAreaCurvesMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.waddToSnapShot});
			this.workAreaCurvesMenu.Popup += new System.EventHandler(this.workAreaCurvesMenu_Popup);
			// 
			// waddToSnapShot
			// 
			this.waddToSnapShot.Index = 0;
			this.waddToSnapShot.Text = "Add to snapshot";
			this.waddToSnapShot.Click += new System.EventHandler(this.addToSnapShot_Click);
			// 
			// vScrollBar
			// 
			this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.vScrollBar.Enabled = false;
			this.vScrollBar.EndBackColor = System.Drawing.Color.White;
			this.vScrollBar.Location = new System.Drawing.Point(910, 80);
			this.vScrollBar.Maximum = 100;
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Orientation = Bradanor.SA.Gui.ScrollBarOrientation.Vertical;
			this.vScrollBar.Position = 50;
			this.vScrollBar.Size = new System.Drawing.Size(17, 623);
			this.vScrollBar.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.vScrollBar.TabIndex = 7;
			this.vScrollBar.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.vScrollBar_PositionChanging);
			// 
			// hScrollBar
			// 
			this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.hScrollBar.Enabled = false;
			this.hScrollBar.EndBackColor = System.Drawing.Color.White;
			this.hScrollBar.Location = new System.Drawing.Point(232, 703);
			this.hScrollBar.Maximum = 100;
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Position = 50;
			this.hScrollBar.Size = new System.Drawing.Size(678, 17);
			this.hScrollBar.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.hScrollBar.TabIndex = 8;
			this.hScrollBar.PositionChanging += new Bradanor.SA.Gui.SkinScrollBar.PositionChangingHandler(this.hScrollBar_PositionChanging);
			// 
			// snapShot
			// 
			this.snapShot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.snapShot.Location = new System.Drawing.Point(928, 70);
			this.snapShot.Name = "snapShot";
			this.snapShot.Size = new System.Drawing.Size(96, 650);
			this.snapShot.TabIndex = 9;
			this.snapShot.SnapShotClick += new Bradanor.SA.Gui.SnapShot.SnapShotClickHandler(this.snapShot_SnapShotClick);
			this.snapShot.SnapShotDeleted += new Bradanor.SA.Gui.SnapShot.SnapShotDeletedHandler(this.snapShot_SnapShotDeleted);
			this.snapShot.ShowBigImage += new Bradanor.SA.Gui.SnapShotItem.ShowBigImageHandler(this.snapShot_ShowBigImage);
			this.snapShot.HideBigImage += new Bradanor.SA.Gui.SnapShotItem.HideBigImageHandler(this.snapShot_HideBigImage);
			// 
			// toolBarMat
			// 
			this.toolBarMat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.toolBarMat.Controls.Add(this.centerBtn);
			this.toolBarMat.Controls.Add(this.rotateBtn);
			this.toolBarMat.Controls.Add(this.zoomBtn);
			this.toolBarMat.Controls.Add(this.moveBtn);
			this.toolBarMat.Controls.Add(this.snapShotBtn);
			this.toolBarMat.Controls.Add(this.layersBtn);
			this.toolBarMat.CornerRadius = 0;
			this.toolBarMat.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.toolBarMat.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.toolBarMat.Location = new System.Drawing.Point(232, 720);
			this.toolBarMat.Name = "toolBarMat";
			this.toolBarMat.ShowShadow = false;
			this.toolBarMat.Size = new System.Drawing.Size(792, 48);
			this.toolBarMat.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(211)), ((System.Byte)(148)));
			this.toolBarMat.TabIndex = 10;
			// 
			// layersBtn
			// 
			this.layersBtn.BackColor = System.Drawing.Color.Transparent;
			this.layersBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layersBtn.Enabled = false;
			this.layersBtn.Location = new System.Drawing.Point(8, 8);
			this.layersBtn.LockResize = false;
			this.layersBtn.Name = "layersBtn";
			this.layersBtn.ShowShadow = false;
			this.layersBtn.Size = new System.Drawing.Size(32, 32);
			this.layersBtn.TabIndex = 0;
			this.layersBtn.Click += new System.EventHandler(this.layersBtn_Click);
			this.layersBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.layersBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.layersBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// snapShotBtn
			// 
			this.snapShotBtn.BackColor = System.Drawing.Color.Transparent;
			this.snapShotBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.snapShotBtn.Enabled = false;
			this.snapShotBtn.Location = new System.Drawing.Point(48, 8);
			this.snapShotBtn.LockResize = false;
			this.snapShotBtn.Name = "snapShotBtn";
			this.snapShotBtn.ShowShadow = false;
			this.snapShotBtn.Size = new System.Drawing.Size(32, 32);
			this.snapShotBtn.TabIndex = 1;
			this.snapShotBtn.Click += new System.EventHandler(this.snapShotBtn_Click);
			this.snapShotBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.snapShotBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.snapShotBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// moveBtn
			// 
			this.moveBtn.BackColor = System.Drawing.Color.Transparent;
			this.moveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.moveBtn.Enabled = false;
			this.moveBtn.Location = new System.Drawing.Point(88, 8);
			this.moveBtn.LockResize = false;
			this.moveBtn.Name = "moveBtn";
			this.moveBtn.ShowPushing = true;
			this.moveBtn.ShowShadow = false;
			this.moveBtn.Size = new System.Drawing.Size(32, 32);
			this.moveBtn.TabIndex = 2;
			this.moveBtn.Click += new System.EventHandler(this.moveBtn_Click);
			this.moveBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.moveBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.moveBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// zoomBtn
			// 
			this.zoomBtn.BackColor = System.Drawing.Color.Transparent;
			this.zoomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.zoomBtn.Enabled = false;
			this.zoomBtn.Location = new System.Drawing.Point(128, 8);
			this.zoomBtn.LockResize = false;
			this.zoomBtn.Name = "zoomBtn";
			this.zoomBtn.ShowPushing = true;
			this.zoomBtn.ShowShadow = false;
			this.zoomBtn.Size = new System.Drawing.Size(32, 32);
			this.zoomBtn.TabIndex = 3;
			this.zoomBtn.Click += new System.EventHandler(this.zoomBtn_Click);
			this.zoomBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.zoomBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.zoomBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// rotateBtn
			// 
			this.rotateBtn.BackColor = System.Drawing.Color.Transparent;
			this.rotateBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rotateBtn.Enabled = false;
			this.rotateBtn.Location = new System.Drawing.Point(168, 8);
			this.rotateBtn.LockResize = false;
			this.rotateBtn.Name = "rotateBtn";
			this.rotateBtn.ShowPushing = true;
			this.rotateBtn.ShowShadow = false;
			this.rotateBtn.Size = new System.Drawing.Size(32, 32);
			this.rotateBtn.TabIndex = 4;
			this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
			this.rotateBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.rotateBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.rotateBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// centerBtn
			// 
			this.centerBtn.BackColor = System.Drawing.Color.Transparent;
			this.centerBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.centerBtn.Enabled = false;
			this.centerBtn.Location = new System.Drawing.Point(208, 8);
			this.centerBtn.LockResize = false;
			this.centerBtn.Name = "centerBtn";
			this.centerBtn.ShowShadow = false;
			this.centerBtn.Size = new System.Drawing.Size(32, 32);
			this.centerBtn.TabIndex = 5;
			this.centerBtn.Click += new System.EventHandler(this.centerBtn_Click);
			this.centerBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.centerBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			this.centerBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// helpProcess
			// 
			this.helpProcess.SynchronizingObject = this;
			// 
			// openDlg
			// 
			this.openDlg.ControlsCaptions = new Bradanor.SA.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.openDlg.Layout = new Bradanor.SA.MarshalDialogs.DialogLayout("", "Bradanor.SA.Gui.PreviewPane", "", "");
			this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			// 
			// SAWnd
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.hinter);
			this.Controls.Add(this.viewSwitcher);
			this.Controls.Add(this.vScrollBar);
			this.Controls.Add(this.hScrollBar);
			this.Controls.Add(this.snapShot);
			this.Controls.Add(this.toolBarMat);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.animationPanel);
			this.Controls.Add(this.hmToolBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SAWnd";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "SA";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.HairMasterWnd_Closing);
			this.SizeChanged += new System.EventHandler(this.HairMasterWnd_SizeChanged);
			this.Activated += new System.EventHandler(this.HairMasterWnd_Activated);
			this.Closed += new System.EventHandler(this.HairMasterWnd_Closed);
			this.Load += new System.EventHandler(this.HairMasterWnd_Load);
			this.hmToolBar.ResumeLayout(false);
			this.gradientPanel.ResumeLayout(false);
			this.viewSwitcher.ResumeLayout(false);
			this.toolBarMat.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.minimizeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.startAssistantBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layersBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.snapShotBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.moveBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zoomBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rotateBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.centerBtn)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
