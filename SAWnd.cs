/*
 * Starts the program and runs its full-screen main window. Main checks that preferences.dat
 * exists, the constructor builds the language Localizer named there and publishes it as
 * Localizer.Instance, and the Load handler creates the panels, localizes the controls, may show a
 * start web page and opens a file given on the command line. Toolbar clicks swap panels inside
 * animationPanel, while menu items, buttons and key-ups caught by PreFilterMessage act on
 * workArea's layers, the clipboard and undo. Snapshots live in the snapShot strip and pass through
 * workArea.WorkAreaInfo only when a project loads or is serialized.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Net;
using System.Xml;

using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Bradanor.SA.Panels;
using Bradanor.SA.Tools;
using Bradanor.SA.MarshalDialogs;

namespace Bradanor.SA
{
	public partial class SAWnd	: System.Windows.Forms.Form, IActionNotify, IMessageFilter
	{
		#region Constants.

		/// <summary>
		/// Windows key-up message; PreFilterMessage acts on keys when they are released, not when
		/// they are pressed.
		/// </summary>
		private const int WM_KEYUP = 0x0101;
        
		#endregion

		#region Fields.

        private System.ComponentModel.IContainer components;

        private Bradanor.SA.Gui.XPToolBar hmToolBar;
        private System.Windows.Forms.ToolBarButton projectBtn;
        private System.Windows.Forms.ToolBarButton groupsBtn;
        private System.Windows.Forms.ToolBarButton toolsBtn;
        private System.Windows.Forms.ToolBarButton printBtn;
        private System.Windows.Forms.ToolBarButton optionsBtn;
        private System.Windows.Forms.ToolBarButton helpBtn;
        private System.Windows.Forms.ToolBarButton exitBtn;

        private Bradanor.SA.Panels.ToolsPanel toolsPanel;
        private Bradanor.SA.Panels.GroupsPanel groupsPanel;
        private Bradanor.SA.Panels.ProjectPanel projectPanel;
        private Bradanor.SA.Panels.PrintPanel printPanel;
        private Bradanor.SA.Panels.OptionsPanel optionsPanel;
        private Bradanor.SA.Panels.AssistantPanel assisPanel;
        private Bradanor.SA.Gui.AnimationPanel animationPanel;

        private Bradanor.SA.Core.WorkArea workArea;
        private Bradanor.SA.Gui.SkinButton layersBtn;
        private Bradanor.SA.Gui.SkinButton minimizeBtn;
        
        private Point ptMarkAsPhoto = Point.Empty;

        private Bradanor.SA.Gui.SkinButton closeBtn;
        private Bradanor.SA.Gui.SnapShot snapShot;
        private Bradanor.SA.Gui.Hinter hinter;

        private MenuItem bringToFrontItem;
        private MenuItem sendToBackItem;
        private MenuItem separator1;
        private MenuItem cut;
        private MenuItem copy;
        private MenuItem paste;
        private MenuItem delete;
        private MenuItem separator2;
        private MenuItem addToSnapShot;
        private ContextMenu workAreaMenu;
        private ContextMenu workAreaCurvesMenu;

        private Gui.SkinScrollBar hScrollBar;
        private Gui.SkinScrollBar vScrollBar;

        private ToolTip toolTip;
        /// <summary>
        /// Viewer for the help file. An empty StartInfo.FileName means no start has succeeded yet;
        /// ShowHelp and HairMasterWnd_Closed test it before they read HasExited.
        /// </summary>
        private Process helpProcess;
        private MenuItem waddToSnapShot;
        private Gui.GradientPanel toolBarMat;
        private SkinButton snapShotBtn;
        private SkinButton rotateBtn;
        private SkinButton moveBtn;
        private Gui.SkinButton centerBtn;

        private MenuItem bringToUpItem;
        private MenuItem sendToDownItem;
        private SkinButton zoomBtn;
        private Gui.GradientPanel gradientPanel;
        private Gui.SkinButton startAssistantBtn;
        private Bradanor.SA.MarshalDialogs.ExOpenFileDialog openDlg;
        private System.Windows.Forms.Panel viewSwitcher;
        private Bradanor.SA.Gui.WebBrowserEx webBrowserEx;
        /// <summary>
        /// Localizer for the language file named in preferences.dat; it is also published as
        /// Localizer.Instance, so code using either one reads the same strings and images.
        /// </summary>
        private Bradanor.SA.IO.Localizer localizer;

        #endregion

        #region Constructions|Destructions.

		/// <summary>
		/// Reads preferences.dat with a temporary Localizer only to learn the language file name,
		/// then builds the main localizer from programDir plus that name. Instance and the
		/// DescriptionChanged handler are set before InitializeComponent, so any designer-created
		/// control that reads Localizer.Instance finds it already set.
		/// </summary>
		public SAWnd()
		{
			try
			{
				string programDir = Path.GetDirectoryName(Application.ExecutablePath);
				// Trims a trailing backslash so the concatenations below never give a doubled
				// separator; GetDirectoryName returns such a path for an executable at a drive
				// root, e.g. C:\.
				if (programDir.EndsWith("\\"))
				{
					programDir = programDir.Substring(0, programDir.Length-1);
				}

				Localizer lzr = new Localizer(programDir + "\\Data\\preferences.dat");
				// A missing attribute gives null, and fileName.ToString() then throws; the catch
				// shows the message and ends the process.
				object fileName = lzr.GetAttribute(XmlNodes.CONTMT_LocalizationFileName, XmlAttributes.General_Value);
				localizer = new Localizer(programDir + "\\" + fileName.ToString());

                Bradanor.SA.IO.Localizer.Instance = localizer;
				localizer.DescriptionChanged += new Localizer.DescriptionChangedHandler(localizer_DescriptionChanged);

				InitializeComponent();
			}
			catch(Exception exc)
			{
				MessageShower.ShowError(exc.Message);
				// No message loop runs yet, so Application.Exit would leave Main to show this
				// half-built form.
				Environment.Exit(1);
			}
		}
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Entry Point.

		/// <summary>
		/// Returns true only when the loaded assembly's version equals ver exactly;
		/// LoadWithPartialName may resolve to another version, which the CompareTo check rejects. A
		/// load error is shown in a message box and gives false.
		/// </summary>
		private static bool TryLoadAssembly(string ass, Version ver)
		{
			// Culture and public key token are fixed; only the name and version vary between
			// calls.
			string assString = ass + ", Version=" + ver + ", Culture=neutral, PublicKeyToken=31bf3856ad364e35";
			try
			{
				System.Reflection.Assembly asmb = System.Reflection.Assembly.LoadWithPartialName(assString);
				if (asmb != null)
				{
					System.Reflection.AssemblyName asmName = asmb.GetName();
					if (asmName.Version.CompareTo(ver) == 0)
					{
						return(true);
					}
				}

			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, Localizer.Instance.GetString(XmlNodes.CONTMT_ApplicationTitle), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return(false);
		}


        /// <summary>
        /// preferences.dat is checked first because IsSingleStarted and the constructor both read
        /// it; without it the program stops with a message before any window exists.
        /// </summary>
        [STAThread]
        static void Main()
        {
			try
			{
				string programDir = Path.GetDirectoryName(Application.ExecutablePath);
				if (programDir.EndsWith("\\"))
				{
					programDir = programDir.Substring(0, programDir.Length-1);
				}
				if (!File.Exists(programDir + "\\Data\\preferences.dat"))
				{
					MessageBox.Show("File preferences.dat does not found. Can't start the program!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);		
					Application.Exit();
					return;
				}
                
				// IsSingleStarted gives false when preferences.dat cannot be read or the language
				// file it names cannot be opened; either way the program stops here.
				if (!IsSingleStarted())
				{
					MessageBox.Show("You can start only one copy of the program!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);		
					Application.Exit();
					return;
				}
                
				Application.Run(new SAWnd());
			}
			catch(Exception exc)
			{
				MessageShower.ShowError(exc.Message);
				Application.Exit();
			}
        }
        
		/// <summary>
		/// Returns true when preferences.dat names no language file, or when that file opens for
		/// reading; the stream is closed at once. Any exception, such as a missing file, gives
		/// false.
		/// </summary>
		private static bool IsSingleStarted()
		{
			try
			{
				string programDir = Path.GetDirectoryName(Application.ExecutablePath);
				if (programDir.EndsWith("\\"))
				{
					programDir = programDir.Substring(0, programDir.Length-1);
				}

				Localizer lzr = new Localizer(programDir + "\\Data\\preferences.dat");
				object fileName = lzr.GetAttribute(XmlNodes.CONTMT_LocalizationFileName, XmlAttributes.General_Value);
				if (fileName != null)
				{
					FileStream fs = File.OpenRead(programDir + "\\" + fileName);
					fs.Close();
				}

				return(true);
			}
			catch 
			{
				return(false);
			}
		}

		#endregion

		#region Private.
		/// <summary>
		/// Unhooks itself from the closed dialog, then shows the no-project background in workArea.
		/// </summary>
		private void assDlg_Closed(object sender, EventArgs e)
		{
			Bradanor.SA.Panels.AssisScreen dlg = sender as Bradanor.SA.Panels.AssisScreen;
			dlg.Closed -= new EventHandler(assDlg_Closed);
			
			workArea.BackgroundImage = Bradanor.SA.IO.Localizer.Instance.GetImage(IO.XmlNodes.LayersRenderer_Image, IO.XmlAttributes.LayersRenderer_NoProject);
		}

		/// <summary>
		/// Deletes hm.log, then reads preferences.dat. A Url is shown only when the Links element's
		/// Status, which the Options panel writes, is "ENABLE", compared case-insensitively after
		/// trimming. A missing Status attribute throws, is caught, and gives false.
		/// </summary>
		private bool ShowPage()
		{
			string programDir = Path.GetDirectoryName(Application.ExecutablePath);
			if (File.Exists(programDir + "\\hm.log"))
			{
				File.Delete(programDir + "\\hm.log");
			}

			// Debug output is flushed after every write from here on.
			Debug.AutoFlush = true;
			
			if (File.Exists(programDir + "\\Data\\preferences.dat"))
			{
				XmlDataDocument doc = new XmlDataDocument();
				doc.Load(programDir + "\\Data\\preferences.dat");

				XmlNodeList nodeList;
				// Only the first Links element is read; with none, ShowPage gives false and Load
				// falls back to the work area view.
				nodeList = doc.GetElementsByTagName("Links");
				XmlAttribute attr = null;

				try
				{
					if (nodeList.Count == 0)
					{
						return(false);
					}

					XmlNode nd = nodeList[0];
					if (nd.Attributes != null)
					{
						attr = nd.Attributes["Status"];
					}

					if (attr.Value.Trim().ToUpper() == "ENABLE")
					{
						nodeList = doc.GetElementsByTagName("Url");

						if (nodeList.Count > 0)
						{
							// Next(n) returns 0 to n-1, so one Url element is picked at random;
							// e.g. with 3 Urls num is 0, 1 or 2, each equally likely.
							Random rnd = new Random((int) DateTime.Now.Ticks);
							int num = rnd.Next(nodeList.Count);
							if (num >= 0 && num < nodeList.Count)
							{
								nd = nodeList[num];
								// The chosen Url must answer within 10000 ms; otherwise no page is
								// shown and the method gives false without trying another Url.
								if (UrlIsAvailable(nd.Attributes["Value"].Value, 10000))
								{
									SwitchView(HMViewIDs.CONST_ID_WEB_BROWSER_WINDOW);
									webBrowserEx.Navigate(nd.Attributes["Value"].Value);
									webBrowserEx.Update();
									return(true);
								}
							}
						}
					}
				}
				catch(Exception exc)
				{
					Console.WriteLine(exc.Message);
				}
			}

			return(false);
		}

		/// <summary>
		/// Resolves the host first, so an unknown host fails with an exception before any request,
		/// then requests the url with timeOut in milliseconds. Any exception, including one
		/// GetResponse throws for an error status, gives false; a response is closed unread.
		/// </summary>
		private static bool UrlIsAvailable(string url, int timeOut)
		{
			try
			{
				Uri CheckURL = new Uri(url);
				IPHostEntry HostEntry = Dns.Resolve(CheckURL.Host);
				WebRequest webreq = System.Net.WebRequest.Create(CheckURL);
				webreq.Timeout = timeOut;
				WebResponse webResp = webreq.GetResponse();
				webResp.Close();
				return(true);
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				return(false);
			}
		}

		/// <summary>
		/// Refuses to run when the primary screen's working area is narrower than 1024 pixels;
		/// Close here ends the program before any panel is built.
		/// </summary>
		private void HairMasterWnd_Load(object sender, EventArgs e)
		{
			if (Screen.PrimaryScreen.WorkingArea.Width < 1024)
			{
				MessageShower.ShowWarningOK(localizer.GetString(XmlNodes.CONTMT_InsuffResWarning));
				Close();
				return;
			}

			// The ScreenDlg is owned by this form so localizer_DescriptionChanged can find it
			// among OwnedForms and show the progress text set just after.
			MarshalDialogs.ExCommonDialog dlg = new ScreenDlg();
			dlg.Owner = this;
			(dlg as ILocalizable).Localize(localizer);
			dlg.Show();

			// Setting Description raises DescriptionChanged, which copies the text into the
			// ScreenDlg shown above.
			localizer.Description = localizer.GetString(XmlNodes.CONTMT_IniDescription);
			// Panels must exist before Localize, which localizes every control in animationPanel,
			// and before the optionsPanel flags read below.
			IniPanels();
            Localize();
			// The form covers the primary screen's working area; HairMasterWnd_SizeChanged keeps
			// it that size.
			this.Location = Point.Empty;
			this.Size = Screen.PrimaryScreen.WorkingArea.Size;
			dlg.Close();
			dlg.Dispose();
			workArea.Focus();
			// The message filter is added only now because PreFilterMessage uses projectPanel,
			// which IniPanels creates.
			Application.AddMessageFilter(this);

			// When no start page is shown, the work area view comes up with the splash image and
			// no background.
			if (!ShowPage())
			{
				this.SwitchView(HMViewIDs.CONST_ID_WORK_AREA);
				workArea.SplashScreen = Bradanor.SA.IO.Localizer.Instance.GetImage(XmlNodes.SplashScreen_Image);
				workArea.BackgroundImage = null;
			}
			
			// The assistant panel is shown without animation and the assistant button disabled;
			// hmToolBar_ButtonClick enables the button again.
			if (optionsPanel.RunWizardAtStartFlag)
			{
				animationPanel.Show(PanelIDs.CONST_ASSISTANT_PANEL_ID, false);
				startAssistantBtn.Enabled = false;
				workArea.SplashScreen = Bradanor.SA.IO.Localizer.Instance.GetImage(XmlNodes.SplashScreen_Image);
				workArea.BackgroundImage = null;
			}

			// args[0] is the program itself, so args[1] is the first argument. A file that
			// IsHMPFile accepts is added as a layer; any other file is loaded as a project, and a
			// load that returns false or throws shows the same corrupt-file warning.
			string[] args = Environment.GetCommandLineArgs();
			try
			{
				if (args.Length > 1 && File.Exists(args[1]))
				{
					if (HMFilePart.IsHMPFile(args[1]))
					{
						workArea.AddLayer(args[1], true);
					}
					else if (!workArea.LoadProject(args[1]))
					{
						MessageShower.ShowWarningOK(localizer.GetString(XmlNodes.CONTMT_CorruptProjectFile));
					}
				}
			}
			catch 
			{
				MessageShower.ShowWarningOK(localizer.GetString(XmlNodes.CONTMT_CorruptProjectFile));
			}

			// Subscribed last, so tool changes made while loading the command-line file above
			// reach no handler here.
			ToolsManager.Instance.ToolChanged +=new ToolsManager.ToolChangedHandler(toolsManager_ToolChanged);
		}
        
		/// <summary>
		/// Shows the localized MODULE_WIZARD_Text, or built-in English text when that string is
		/// empty; paste_Click and workArea_DragDrop use the same fallback.
		/// </summary>
		private void startAssistantBtn_Click(object sender, EventArgs e)
		{
			string emsg = Bradanor.SA.IO.Localizer.Instance.GetString(XmlNodes.MODULE_WIZARD_Text);
			if (emsg.Length == 0)
			{
				emsg = "This option available only in full version!";
			}
			MessageShower.ShowInformOK(emsg);
		}

		/// <summary>
		/// Every button except help and exit clears the toolbar's pushed state, drops the splash
		/// image and makes sure a background is set, so the state pushed below is the only one.
		/// </summary>
		private void hmToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (!e.Button.Equals(helpBtn) && !e.Button.Equals(exitBtn))
			{
				hmToolBar.ResetAllChecking();
				workArea.SplashScreen = null;
				if (workArea.BackgroundImage == null)
				{
					workArea.BackgroundImage = Bradanor.SA.IO.Localizer.Instance.GetImage(XmlNodes.LayersRenderer_Image, XmlAttributes.LayersRenderer_NoProject);
				}
			}

			// Each click, help and exit included, returns to the hand tool and re-enables the
			// assistant button.
			ToolsManager.Instance.CurrentTool = Tool.Hand;
			startAssistantBtn.Enabled = true;
           
			if (e.Button.Equals(projectBtn))
			{
				DoProject();
				e.Button.Pushed = true;
				this.SwitchView(HMViewIDs.CONST_ID_WORK_AREA);
				return;
			}
            
			if (e.Button.Equals(groupsBtn))
			{
				DoGroups();
				e.Button.Pushed = true;
				this.SwitchView(HMViewIDs.CONST_ID_WORK_AREA);
				return;
			}

			if (e.Button.Equals(toolsBtn))
			{
				DoTools();
				e.Button.Pushed = true;
				this.SwitchView(HMViewIDs.CONST_ID_WORK_AREA);
				return;
			}
            
			if (e.Button.Equals(printBtn))
			{
				DoPrint();
				e.Button.Pushed = true;
				this.SwitchView(HMViewIDs.CONST_ID_WORK_AREA);
				return;
			}
            
			// Options does not call SwitchView, so the current view stays as it is while the
			// options panel opens.
			if (e.Button.Equals(optionsBtn))
			{
				DoOptions();
				e.Button.Pushed = true;
				return;
			}
            
			if (e.Button.Equals(helpBtn))
			{
				ShowHelp();
				return;
			}

			if (e.Button.Equals(exitBtn))
			{
				Close();
				return;
			}
		}

		/// <summary>
		/// GradientSwitchFlag from the options panel chooses an animated or an instant panel
		/// change; DoGroups, DoTools, DoPrint and DoOptions make the same choice for their own
		/// panels.
		/// </summary>
		private void DoProject()
		{
			if (optionsPanel.GradientSwitchFlag)
			{
				animationPanel.ShowAndAnimate(PanelIDs.CONST_PROJECT_PANEL_ID);
			}
			else
			{
				animationPanel.Show(PanelIDs.CONST_PROJECT_PANEL_ID);
			}
		}

		private void DoGroups()
		{
			if (optionsPanel.GradientSwitchFlag)
			{
				animationPanel.ShowAndAnimate(PanelIDs.CONST_GROUPS_PANEL_ID);
			}
			else
			{
				animationPanel.Show(PanelIDs.CONST_GROUPS_PANEL_ID);
			}
		}

		private void DoTools()
		{
			if (optionsPanel.GradientSwitchFlag)
			{
				animationPanel.ShowAndAnimate(PanelIDs.CONST_TOOLS_PANEL_ID);
			}
			else
			{
				animationPanel.Show(PanelIDs.CONST_TOOLS_PANEL_ID);
			}
		}

		/// <summary>
		/// With no layers, offers to open one image as the first layer from Data\ImageIn, creating
		/// that folder when it is missing. With layers but no front photo it only warns; with both
		/// it does nothing.
		/// </summary>
		private void Do3DModule()
		{
			if (!workArea.HasLayers)
			{
				DialogResult res = MessageShower.ShowWarningYesNo1(localizer.GetString(IO.XmlNodes.CONTMT_OpenSingleFotoQuestion));
				if (res == DialogResult.Yes)
				{
					openDlg.Title = localizer.GetString(XmlNodes.CONTMT_ChoosePictureTitle);
					string programDir = Path.GetDirectoryName(Application.ExecutablePath);
					if (programDir.EndsWith("\\"))
					{
						programDir = programDir.Substring(0, programDir.Length-1);
					}

					string dataDir = programDir + "\\Data\\ImageIn";

					if (!Directory.Exists(dataDir))
					{
						Directory.CreateDirectory(dataDir);
					}
					openDlg.InitialDirectory = dataDir;
					openDlg.Filter = localizer.GetString(XmlNodes.CONTMT_InputFilesFilter);
					if (openDlg.ShowDialog() == DialogResult.OK)
					{
						workArea.AddLayer(openDlg.FileName, false);
					}
				}
			}
			else if (!workArea.HasFrontPhoto)
			{
				MessageShower.ShowWarningOK(localizer.GetString(IO.XmlNodes.CONTMT_MarkItAsFotoWarning));
			}
		}

		private void DoPrint()
		{
			if (optionsPanel.GradientSwitchFlag)
			{
				animationPanel.ShowAndAnimate(PanelIDs.CONST_PRINT_PANEL_ID);
			}
			else
			{
				animationPanel.Show(PanelIDs.CONST_PRINT_PANEL_ID);
			}
		}

		private void DoOptions()
		{
			if (optionsPanel.GradientSwitchFlag)
			{
				animationPanel.ShowAndAnimate(PanelIDs.CONST_OPTIONS_PANEL_ID);
			}
			else
			{
				animationPanel.Show(PanelIDs.CONST_OPTIONS_PANEL_ID);
			}
		}

		private void HairMasterWnd_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Asks only when workArea reports unsaved changes; an unmodified project closes
			// without a prompt.
			if (workArea.IsModified)
			{
				DialogResult res = MessageShower.ShowWarningYesNoCancel(localizer.GetString(IO.XmlNodes.CONTMT_SaveProjQuestion));

				// Yes saves and lets the form close only if the project was saved, as New and
				// Open do. No closes without saving. Cancel keeps the form open.
				switch(res)
				{
					case DialogResult.Yes:
						projectPanel.SaveProject();
						e.Cancel = workArea.IsModified;
						break;
					
					case DialogResult.No:
						e.Cancel = false;
						break;
					
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
			}
		}
		
		/// <summary>
		/// Layout is suspended while every panel is hidden so animationPanel lays out once, not
		/// once per panel.
		/// </summary>
		public void HideAllPanels()
		{
			this.animationPanel.SuspendLayout();
			foreach (Control ctrl in animationPanel.Controls)
			{
				ctrl.Visible = false;
			}
			this.animationPanel.ResumeLayout();
		}

		/// <summary>
		/// All six panels share workArea. Each is docked to fill animationPanel and only
		/// projectPanel starts visible. The order of Controls.Add is the order Localize visits them
		/// in.
		/// </summary>
		private void IniPanels()
		{
			toolsPanel = new ToolsPanel(workArea);
			groupsPanel = new GroupsPanel(workArea);
			projectPanel = new ProjectPanel(workArea);
			printPanel = new PrintPanel(workArea);
			optionsPanel = new OptionsPanel(workArea);
			assisPanel = new AssistantPanel(workArea);
			// Both panels report their closing here so the main window can return to the panel
			// shown before them.
			assisPanel.CloseWizard+=new AssistantPanel.CloseWizardHandler(assisPanel_CloseWizard);
			printPanel.CloseWizard+=new PrintPanel.CloseWizardHandler(printPanel_CloseWizard);

			this.animationPanel.Controls.Add(projectPanel);
			this.animationPanel.Controls.Add(groupsPanel);
			this.animationPanel.Controls.Add(toolsPanel);
			this.animationPanel.Controls.Add(printPanel);
			this.animationPanel.Controls.Add(optionsPanel);
			this.animationPanel.Controls.Add(assisPanel);

			projectPanel.Visible = true;
			groupsPanel.Visible = false;
			toolsPanel.Visible = false;
			printPanel.Visible = false;
			optionsPanel.Visible = false;
			assisPanel.Visible = false;
			
			projectPanel.Dock = DockStyle.Fill;
			groupsPanel.Dock = DockStyle.Fill;
			toolsPanel.Dock = DockStyle.Fill;
			printPanel.Dock = DockStyle.Fill;
			optionsPanel.Dock = DockStyle.Fill;
			assisPanel.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Panel IDs double as toolbar button indices: the previous panel's button is clicked again
		/// through hmToolBar_ButtonClick, so view, pushed state and tool reset match a real click.
		/// -1, meaning none, and the assistant panel fall back to the project panel; e.g. print
		/// opened from tools returns to tools.
		/// </summary>
		private void printPanel_CloseWizard(object sender, EventArgs e)
		{
			int index = PanelIDs.CONST_PROJECT_PANEL_ID;
			if (animationPanel.PrevShowedPanel != -1 && animationPanel.PrevShowedPanel != PanelIDs.CONST_ASSISTANT_PANEL_ID)
			{
				index = animationPanel.PrevShowedPanel;
			}
			// An index with no toolbar button leaves the view unchanged.
			if (index < hmToolBar.Buttons.Count)
			{
				ToolBarButtonClickEventArgs args = new ToolBarButtonClickEventArgs(hmToolBar.Buttons[index]);
				this.hmToolBar_ButtonClick(hmToolBar, args);
			}
		}


		/// <summary>
		/// Works as printPanel_CloseWizard does, except that the print panel, not the assistant
		/// panel, is the one skipped.
		/// </summary>
		private void assisPanel_CloseWizard(object sender, EventArgs e)
		{
			int index = PanelIDs.CONST_PROJECT_PANEL_ID;
			if (animationPanel.PrevShowedPanel != -1 && animationPanel.PrevShowedPanel != PanelIDs.CONST_PRINT_PANEL_ID)
			{
				index = animationPanel.PrevShowedPanel;
			}
			if (index < hmToolBar.Buttons.Count)
			{
				ToolBarButtonClickEventArgs args = new ToolBarButtonClickEventArgs(hmToolBar.Buttons[index]);
				this.hmToolBar_ButtonClick(hmToolBar, args);
			}
		}

		/// <summary>
		/// Applies the current language file to panels, toolbar images and texts, scroll-bar and
		/// button skins, menus, hints and tool tips. An exception stops the rest and is shown as
		/// one error message, so controls after the failing step keep their old look.
		/// </summary>
		public void Localize()
		{
			try
			{
				this.workArea.Localize(localizer);

				// A missing or unreadable icon is ignored so localization goes on, and the form
				// keeps its current icon.
				try
				{
					Icon resIcon = Bradanor.SA.IO.Localizer.Instance.GetIcon(XmlNodes.CONTMT_AppIcon);
					if (resIcon != null)
						this.Icon = resIcon;
				}
				catch 
				{
				}

				// The foreach casts each control in animationPanel to ILocalizable, so every
				// control added there must implement it or the outer catch ends localization.
				foreach (ILocalizable locPanel in this.animationPanel.Controls)
				{
					locPanel.Localize(localizer);
				}
				object fontSizeAttr = localizer.GetAttribute(XmlNodes.CONTMT_HMToolBar, XmlAttributes.CONTMT_FontSize);
				
				// Images are added per enum value from BTOB_AssistantButton to Exit_Button; the
				// value's offset from the first is both button index and image index, e.g. the
				// third value in that range is button 2 using image 2.
				hmToolBar.NormalImages.Clear();
                int index = 0;
                for (XmlNodes nd = XmlNodes.BTOB_AssistantButton; nd <= XmlNodes.Exit_Button; nd++)
				{
					index = (int)nd - (int)XmlNodes.BTOB_AssistantButton;
					// ImageIndex is set before the Count check below, so a range with more values
					// than buttons throws here and the outer catch reports it.
					hmToolBar.Buttons[index].ImageIndex = index;
					hmToolBar.NormalImages.Add(localizer.GetImage(nd, XmlAttributes.BTOB_NormalImage));
					hmToolBar.ActiveImages.Add(localizer.GetImage(nd, XmlAttributes.BTOB_ActiveImage));
					hmToolBar.DownImages.Add(localizer.GetImage(nd, XmlAttributes.BTOB_DownImage));
					// Only the first four buttons get a selected image.
					if (index < 4)
					{
						hmToolBar.SelectedImages.Add(localizer.GetImage(nd, XmlAttributes.BTOB_SelectImage));
					}
					if (index < hmToolBar.Buttons.Count)
					{
						hmToolBar.Buttons[index].ToolTipText = localizer.GetHint(nd);
						hmToolBar.Buttons[index].Text = localizer.GetString(nd);
					}
				}

				hmToolBar.ForeColor = localizer.GetColor(XmlNodes.CONTMT_HMToolBar, XmlAttributes.CONTMT_FontColor);
				hmToolBar.Font = localizer.GetFont(XmlNodes.CONTMT_HMToolBar);
				// Button size comes from the FontSize and FontHeight attributes of the toolbar
				// entry; a missing attribute keeps the current width or height.
				int width = (fontSizeAttr != null) ? Convert.ToInt32(fontSizeAttr) : this.hmToolBar.ButtonSize.Width;
				object fontHeight = localizer.GetAttribute(IO.XmlNodes.CONTMT_HMToolBar, IO.XmlAttributes.CONTMT_FontHeight);
				int height = (fontHeight != null) ? Convert.ToInt32(fontHeight) : this.hmToolBar.ButtonSize.Height;
				this.hmToolBar.ButtonSize = new Size(width, height);
				hmToolBar.LogoImage = localizer.GetImage(IO.XmlNodes.SkinBar_Logo);

				hmToolBar.BackGroundImage = localizer.GetImage(XmlNodes.CONTMT_HMToolBar, XmlAttributes.CONTMT_BackGroundImage);

				// The vertical bar's Left skins come from the SmallPicRight entry and its Right
				// skins from SmallPicLeft; the horizontal bar below takes Left from BigPicLeft and
				// Right from BigPicRight.
				vScrollBar.SkinGroup.LeftNormalSkin = localizer.GetImage(XmlNodes.SmallPicRight_ComonScroll, XmlAttributes.BTOB_NormalImage);
				vScrollBar.SkinGroup.LeftActiveSkin = localizer.GetImage(XmlNodes.SmallPicRight_ComonScroll, XmlAttributes.BTOB_ActiveImage);
				vScrollBar.SkinGroup.LeftPressedSkin = localizer.GetImage(XmlNodes.SmallPicRight_ComonScroll, XmlAttributes.BTOB_DownImage);

				vScrollBar.SkinGroup.RightNormalSkin = localizer.GetImage(XmlNodes.SmallPicLeft_ComonScroll, XmlAttributes.BTOB_NormalImage);
				vScrollBar.SkinGroup.RightActiveSkin = localizer.GetImage(XmlNodes.SmallPicLeft_ComonScroll, XmlAttributes.BTOB_ActiveImage);
				vScrollBar.SkinGroup.RightPressedSkin = localizer.GetImage(XmlNodes.SmallPicLeft_ComonScroll, XmlAttributes.BTOB_DownImage);

				vScrollBar.SkinGroup.ThumbNormalSkin = localizer.GetImage(XmlNodes.SmallPicCenter_ComonScroll, XmlAttributes.BTOB_NormalImage);
				vScrollBar.SkinGroup.ThumbActiveSkin = localizer.GetImage(XmlNodes.SmallPicCenter_ComonScroll, XmlAttributes.BTOB_ActiveImage);
				vScrollBar.SkinGroup.ThumbPressedSkin = localizer.GetImage(XmlNodes.SmallPicCenter_ComonScroll, XmlAttributes.BTOB_DownImage);

				hScrollBar.SkinGroup.LeftNormalSkin = localizer.GetImage(XmlNodes.BigPicLeft_ComonScroll, XmlAttributes.BTOB_NormalImage);
				hScrollBar.SkinGroup.LeftActiveSkin = localizer.GetImage(XmlNodes.BigPicLeft_ComonScroll, XmlAttributes.BTOB_ActiveImage);
				hScrollBar.SkinGroup.LeftPressedSkin = localizer.GetImage(XmlNodes.BigPicLeft_ComonScroll, XmlAttributes.BTOB_DownImage);

				hScrollBar.SkinGroup.RightNormalSkin = localizer.GetImage(XmlNodes.BigPicRight_ComonScroll, XmlAttributes.BTOB_NormalImage);
				hScrollBar.SkinGroup.RightActiveSkin = localizer.GetImage(XmlNodes.BigPicRight_ComonScroll, XmlAttributes.BTOB_ActiveImage);
				hScrollBar.SkinGroup.RightPressedSkin = localizer.GetImage(XmlNodes.BigPicRight_ComonScroll, XmlAttributes.BTOB_DownImage);

				hScrollBar.SkinGroup.ThumbNormalSkin = localizer.GetImage(XmlNodes.BigPicCenter_ComonScroll, XmlAttributes.BTOB_NormalImage);
				hScrollBar.SkinGroup.ThumbActiveSkin = localizer.GetImage(XmlNodes.BigPicCenter_ComonScroll, XmlAttributes.BTOB_ActiveImage);
				hScrollBar.SkinGroup.ThumbPressedSkin = localizer.GetImage(XmlNodes.BigPicCenter_ComonScroll, XmlAttributes.BTOB_DownImage);

				gradientPanel.TextureImage = localizer.GetImage(XmlNodes.CONTMT_AssisButtonsMat, XmlAttributes.CONTMT_BackGroundImage);
				toolBarMat.TextureImage = localizer.GetImage(XmlNodes.CONTMT_DefaultDialogMaterial, XmlAttributes.CONTMT_BackGroundImage);

				startAssistantBtn.Text = localizer.GetString(XmlNodes.SAB_AssistantButton);
				startAssistantBtn.NormalSkin = localizer.GetImage(XmlNodes.SAB_AssistantButton, XmlAttributes.BTOB_NormalImage);
				startAssistantBtn.ActiveSkin = localizer.GetImage(XmlNodes.SAB_AssistantButton, XmlAttributes.BTOB_ActiveImage);
				startAssistantBtn.PressedSkin = localizer.GetImage(XmlNodes.SAB_AssistantButton, XmlAttributes.BTOB_DownImage);

				minimizeBtn.Text = String.Empty;
				minimizeBtn.NormalSkin = localizer.GetImage(XmlNodes.Minimize_HMButton, XmlAttributes.BTOB_NormalImage);
				minimizeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Minimize_HMButton, XmlAttributes.BTOB_ActiveImage);
				minimizeBtn.PressedSkin = localizer.GetImage(XmlNodes.Minimize_HMButton, XmlAttributes.BTOB_DownImage);

				closeBtn.Text = String.Empty;
				closeBtn.NormalSkin = localizer.GetImage(XmlNodes.Exit_HMButton, XmlAttributes.BTOB_NormalImage);
				closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Exit_HMButton, XmlAttributes.BTOB_ActiveImage);
				closeBtn.PressedSkin = localizer.GetImage(XmlNodes.Exit_HMButton, XmlAttributes.BTOB_DownImage);

				layersBtn.NormalSkin = localizer.GetImage(XmlNodes.LayersSmall_ImageButton, XmlAttributes.BTOB_NormalImage);
				layersBtn.ActiveSkin = localizer.GetImage(XmlNodes.LayersSmall_ImageButton, XmlAttributes.BTOB_ActiveImage);
				layersBtn.PressedSkin = localizer.GetImage(XmlNodes.LayersSmall_ImageButton, XmlAttributes.BTOB_DownImage);
				layersBtn.DisabledSkin = localizer.GetImage(XmlNodes.LayersSmall_ImageButton, XmlAttributes.BTOB_DisabledImage);

				snapShotBtn.NormalSkin = localizer.GetImage(XmlNodes.SnapShotSmall_ImageButton);
				snapShotBtn.ActiveSkin = localizer.GetImage(XmlNodes.SnapShotSmall_ImageButton, XmlAttributes.BTOB_ActiveImage);
				snapShotBtn.PressedSkin = localizer.GetImage(XmlNodes.SnapShotSmall_ImageButton, XmlAttributes.BTOB_DownImage);
				snapShotBtn.DisabledSkin = localizer.GetImage(XmlNodes.SnapShotSmall_ImageButton, XmlAttributes.BTOB_DisabledImage);

                moveBtn.NormalSkin = localizer.GetImage(XmlNodes.HandSmall_ImageButton);
                moveBtn.ActiveSkin = localizer.GetImage(XmlNodes.HandSmall_ImageButton, XmlAttributes.BTOB_ActiveImage);
                moveBtn.PressedSkin = localizer.GetImage(XmlNodes.HandSmall_ImageButton, XmlAttributes.BTOB_DownImage);
                moveBtn.DisabledSkin = localizer.GetImage(XmlNodes.HandSmall_ImageButton, XmlAttributes.BTOB_DisabledImage);

				centerBtn.NormalSkin = localizer.GetImage(XmlNodes.CenterSmall_ImageButton);
				centerBtn.ActiveSkin = localizer.GetImage(XmlNodes.CenterSmall_ImageButton, XmlAttributes.BTOB_ActiveImage);
				centerBtn.PressedSkin = localizer.GetImage(XmlNodes.CenterSmall_ImageButton, XmlAttributes.BTOB_DownImage);
				centerBtn.DisabledSkin = localizer.GetImage(XmlNodes.CenterSmall_ImageButton, XmlAttributes.BTOB_DisabledImage);

				zoomBtn.NormalSkin = localizer.GetImage(XmlNodes.ZoomSmall_ImageButton);
                zoomBtn.ActiveSkin = localizer.GetImage(XmlNodes.ZoomSmall_ImageButton, XmlAttributes.BTOB_ActiveImage);
				zoomBtn.PressedSkin = localizer.GetImage(XmlNodes.ZoomSmall_ImageButton, XmlAttributes.BTOB_DownImage);
				zoomBtn.DisabledSkin = localizer.GetImage(XmlNodes.ZoomSmall_ImageButton, XmlAttributes.BTOB_DisabledImage);

                rotateBtn.NormalSkin = localizer.GetImage(XmlNodes.RotateSmall_ImageButton);
                rotateBtn.ActiveSkin = localizer.GetImage(XmlNodes.RotateSmall_ImageButton, XmlAttributes.BTOB_ActiveImage);
                rotateBtn.PressedSkin = localizer.GetImage(XmlNodes.RotateSmall_ImageButton, XmlAttributes.BTOB_DownImage);
                rotateBtn.DisabledSkin = localizer.GetImage(XmlNodes.RotateSmall_ImageButton, XmlAttributes.BTOB_DisabledImage);

				snapShot.upBtn.NormalSkin = localizer.GetImage(XmlNodes.UpSmallSS_ImageButton, XmlAttributes.BTOB_NormalImage);
				snapShot.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.UpSmallSS_ImageButton, XmlAttributes.BTOB_ActiveImage);
				snapShot.upBtn.PressedSkin = localizer.GetImage(XmlNodes.UpSmallSS_ImageButton, XmlAttributes.BTOB_DownImage);

				snapShot.downBtn.NormalSkin = localizer.GetImage(XmlNodes.DwnSmallSS_ImageButton, XmlAttributes.BTOB_NormalImage);
				snapShot.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.DwnSmallSS_ImageButton, XmlAttributes.BTOB_ActiveImage);
				snapShot.downBtn.PressedSkin = localizer.GetImage(XmlNodes.DwnSmallSS_ImageButton, XmlAttributes.BTOB_DownImage);

				snapShot.SeparatorSkin = localizer.GetImage(XmlNodes.SmallPic_ScrollSplit, XmlAttributes.BTOB_NormalImage);
				snapShot.BackgroundImage = localizer.GetImage(XmlNodes.SmallPic_SSnapshotBack, XmlAttributes.CONTMT_BackGroundImage);

				bringToFrontItem.Text = localizer.GetString(XmlNodes.BringToFront_Menu);
				sendToBackItem.Text = localizer.GetString(XmlNodes.SendToBack_Menu);
				bringToUpItem.Text = localizer.GetString(XmlNodes.BringToUp_Menu);
				sendToDownItem.Text = localizer.GetString(XmlNodes.SendToDown_Menu);
				cut.Text = localizer.GetString(XmlNodes.Cut_Menu);
				copy.Text = localizer.GetString(XmlNodes.Copy_Menu);
				paste.Text = localizer.GetString(XmlNodes.Paste_Menu);
				delete.Text = localizer.GetString(XmlNodes.Delete_Menu);
				// One string serves both add-to-snapshot items, the one in workAreaMenu and the
				// one in workAreaCurvesMenu.
				waddToSnapShot.Text = addToSnapShot.Text = localizer.GetString(XmlNodes.AddToSnapShot_Menu);
				
				this.Text = localizer.GetString(IO.XmlNodes.CONTMT_ApplicationTitle);

                hinter.ForeColor = Bradanor.SA.IO.Localizer.Instance.GetColor(XmlNodes.CONTMT_Hinter, XmlAttributes.CONTMT_FontColor);
                hinter.Font = Bradanor.SA.IO.Localizer.Instance.GetFont(XmlNodes.CONTMT_Hinter);
				
				this.toolTip.SetToolTip(this.startAssistantBtn, localizer.GetHint(XmlNodes.SAB_AssistantButton));
				this.toolTip.SetToolTip(this.minimizeBtn, localizer.GetHint(XmlNodes.Minimize_HMButton));
				this.toolTip.SetToolTip(this.closeBtn, localizer.GetHint(XmlNodes.Exit_HMButton));
				this.toolTip.SetToolTip(this.layersBtn, localizer.GetHint(XmlNodes.LayersSmall_ImageButton));
				this.toolTip.SetToolTip(this.snapShotBtn, localizer.GetHint(XmlNodes.SnapShotSmall_ImageButton));
				this.toolTip.SetToolTip(this.zoomBtn, localizer.GetHint(XmlNodes.ZoomSmall_ImageButton));
				this.toolTip.SetToolTip(this.centerBtn, localizer.GetHint(XmlNodes.CenterSmall_ImageButton));
				this.toolTip.SetToolTip(this.rotateBtn, localizer.GetHint(XmlNodes.RotateSmall_ImageButton));
				this.toolTip.SetToolTip(this.moveBtn, localizer.GetHint(XmlNodes.HandSmall_ImageButton));
			}
			catch(Exception exc)
			{
				MessageShower.ShowError(exc.Message);
			}
		}

		private void closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void minimizeBtn_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// Loading a snapshot replaces the whole work area, so the user confirms first. The current
		/// project file name is copied into the snapshot so the project keeps its file after the
		/// load.
		/// </summary>
		private void snapShot_SnapShotClick(object sender, SnapShotEventArgs args)
		{
			DialogResult res = MessageShower.ShowConfirmYesNo1(localizer.GetString(IO.XmlNodes.CONTMT_OverWrAreaQuestion));
			if (res == DialogResult.Yes && args.WorkAreaInfo != null)
			{
				args.WorkAreaInfo.m_strFileName = workArea.WorkAreaInfo.m_strFileName;
				workArea.LoadFromWorkAreaInfo(args.WorkAreaInfo, false);
			}
		}

		private void workArea_AddToSnapShotClick(object sender, EventArgs args)
		{
			// WorkAreaInfo is refreshed from the layers before the strip takes it.
			workArea.UpdateWorkAreaInfo();
			snapShot.AddSnapshot(workArea.WorkAreaInfo, true);
		}

		private void bringToFrontItem_Click(object sender, EventArgs e)
		{
			if (workArea.HasActiveLayer)
			{
				workArea.BringToFront(workArea.ActiveLayer);
			}
		}

		private void sendToBackItem_Click(object sender, EventArgs e)
		{
			if (workArea.HasActiveLayer)
			{
				workArea.SendToBack(workArea.ActiveLayer);
			}
		}

		/// <summary>
		/// Collects every focused or selected layer in list order, then moves each one a single
		/// position, last one first; sendToDownItem_Click walks its list from first to last.
		/// </summary>
		private void bringToUpItem_Click(object sender, EventArgs e)
		{
			ArrayList layers = new ArrayList();
			for (int ind = 0; ind < workArea.Layers.Count; ind++)
			{
				if (workArea.Layers[ind].Focused || workArea.Layers[ind].Selected)
				{
					layers.Add(workArea.Layers[ind]);
				}
			}
			for (int ind = layers.Count-1; ind >= 0; ind--)
			{
				workArea.BringToFrontOnePosition(layers[ind] as Layer);
			}
			// One repaint after all moves.
			workArea.Invalidate();
		}

		private void sendToDownItem_Click(object sender, EventArgs e)
		{
			ArrayList layers = new ArrayList();
			for (int ind = 0; ind < workArea.Layers.Count; ind++)
			{
				if (workArea.Layers[ind].Focused || workArea.Layers[ind].Selected)
				{
					layers.Add(workArea.Layers[ind]);
				}
			}
			for (int ind = 0; ind < layers.Count; ind++)
			{
				workArea.SendToBackOnePosition(layers[ind] as Layer);
			}
			workArea.Invalidate();
		}

		/// <summary>
		/// Puts clones of the selected or focused layers' LayerInfo on the clipboard, then removes
		/// those layers; with no active or captured layer nothing happens.
		/// </summary>
		private void cut_Click(object sender, EventArgs e)
		{
			if (!workArea.HasActiveLayer && !workArea.HasCapturedLayers)
			{
				return;
			}

			ArrayList layersInfo = new ArrayList();
			foreach (Layer layer in workArea.Layers)
			{
				if (layer.Selected || layer.Focused)
				{
					layersInfo.Add(layer.LayerInfo.Clone());
				}
			}
			// GetFormat registers layerInfoFormat on first use and returns the same name each
			// time, so cut, copy, paste and the menu popup agree on it.
			DataFormats.Format lif = DataFormats.GetFormat("layerInfoFormat");
			DataObject dobj = new DataObject(lif.Name, layersInfo);
			Clipboard.SetDataObject(dobj);				

			// Layers are gathered first and removed afterwards, so RemoveLayer never runs inside
			// the enumeration of workArea.Layers.
			ArrayList layers = new ArrayList();
			foreach (Layer layer in workArea.Layers)
			{
				if (layer.Selected || layer.Focused)
				{
					layers.Add(layer);
				}
			}
			while (layers.Count > 0)
			{
				Layer layer = layers[0] as Layer;
				workArea.RemoveLayer(layer);
				layers.Remove(layer);
			}
		}

		private void copy_Click(object sender, EventArgs e)
		{
			if (!workArea.HasActiveLayer && !workArea.HasCapturedLayers)
			{
				return;
			}

			ArrayList layersInfo = new ArrayList();
			foreach (Layer layer in workArea.Layers)
			{
				if (layer.Selected || layer.Focused)
				{
					layersInfo.Add(layer.LayerInfo.Clone());
				}
			}
			DataFormats.Format lif = DataFormats.GetFormat("layerInfoFormat");
			DataObject dobj = new DataObject(lif.Name, layersInfo);
			Clipboard.SetDataObject(dobj);				
		}

		/// <summary>
		/// A bitmap on the clipboard only shows the full-version message; layer data is turned back
		/// into layers with Layer.FromLayerInfo. Data of another type fails the ArrayList cast; any
		/// exception is written to the console and no layer after the failing one is added.
		/// </summary>
		private void paste_Click(object sender, EventArgs e)
		{
			try
			{
				IDataObject idata = Clipboard.GetDataObject();
				if (idata.GetDataPresent(DataFormats.Bitmap))
				{
					string emsg = Bradanor.SA.IO.Localizer.Instance.GetString(XmlNodes.MODULE_WIZARD_Text);
					if (emsg.Length == 0)
					{
						emsg = "This option available only in full version!";
					}
					MessageShower.ShowInformOK(emsg);
				}
				else
				{
					DataFormats.Format lif = DataFormats.GetFormat("layerInfoFormat");
					ArrayList layersInfo = (ArrayList)idata.GetData(lif.Name);
					if (layersInfo != null)
					{
						foreach (LayerInfo li in layersInfo)
						{
							Layer l = Layer.FromLayerInfo(workArea, li);
							workArea.AddLayer(l);
						}
					}
				}
			}
			catch(Exception exc)
			{
				Console.WriteLine(exc.Message);
			}
		}

		private void delete_Click(object sender, EventArgs e)
		{
			ArrayList layers = new ArrayList();
			foreach (Layer layer in workArea.Layers)
			{
				if (layer.Selected || layer.Focused)
				{
					layers.Add(layer);
				}
			}
			while (layers.Count > 0)
			{
				Layer layer = layers[0] as Layer;
				workArea.RemoveLayer(layer, true);
				layers.Remove(layer);
			}
		}

		/// <summary>
		/// Does nothing when the work area has no layers; UpdateWorkAreaInfo(true) refreshes
		/// WorkAreaInfo before the strip takes it.
		/// </summary>
		private void addToSnapShot_Click(object sender, EventArgs e)
		{
			if (workArea.HasLayers)
			{
				workArea.UpdateWorkAreaInfo(true);
				snapShot.AddSnapshot(workArea.WorkAreaInfo, true);
			}
		}

		/// <summary>
		/// Enables the ordering items only when a layer is under the cursor. The else branch
		/// enables every item, but the assignments after it set add-to-snapshot, cut, copy, delete
		/// and paste again from the current state, so their final state never depends on that
		/// branch.
		/// </summary>
		private void workAreaMenu_Popup(object sender, EventArgs e)
		{
			Point ptClient = workArea.PointToClient(Cursor.Position);
			Layer layer = workArea.LayerFromPoint(ptClient);
			if (layer == null)
			{
				bringToFrontItem.Enabled = sendToBackItem.Enabled = bringToUpItem.Enabled = sendToDownItem.Enabled = false;
			}
			else
			{
				foreach (MenuItem mi in workAreaMenu.MenuItems)
				{
					mi.Enabled = true;
				}
			}
			addToSnapShot.Enabled = workArea.HasLayers;

			bool layersSelected = workArea.HasCapturedLayers || workArea.HasActiveLayer;
			cut.Enabled = layersSelected;
			copy.Enabled = layersSelected;
			delete.Enabled = layersSelected;
			IDataObject idata = Clipboard.GetDataObject();
			DataFormats.Format lif = DataFormats.GetFormat("layerInfoFormat");
			// Paste is offered for a bitmap or for layer data; a bitmap paste only shows the
			// full-version message.
			paste.Enabled = (idata != null) && (idata.GetDataPresent(DataFormats.Bitmap) || idata.GetDataPresent(lif.Name));
		}

		private void workArea_Leave(object sender, EventArgs e)
		{
		}

		private void startAssistantBtn_MouseDown(object sender, MouseEventArgs e)
		{
			HideHint();
		}

		private void startAssistantBtn_MouseEnter(object sender, EventArgs e)
		{
			ShowHint(toolTip.GetToolTip(sender as Control));
		}

		private void startAssistantBtn_MouseLeave(object sender, EventArgs e)
		{
			HideHint();
		}

		/// <summary>
		/// Only one LayersManagerDlg is open at a time; a click while one is owned does nothing. A
		/// new one sits at the bottom-right corner of workArea's parent.
		/// </summary>
		private void layersBtn_Click(object sender, EventArgs e)
		{
			foreach (Form form in this.OwnedForms)
			{
				if (form is LayersManagerDlg)
				{
					return;
				}
			}

			Bradanor.SA.MarshalDialogs.ExCommonDialog dlg = new LayersManagerDlg();
			dlg.Owner = this;
			(dlg as LayersManagerDlg).SetWorkArea(workArea);
			dlg.Location = new Point(workArea.Parent.Right - dlg.Width, workArea.Parent.Bottom - dlg.Height);
			(dlg as ILocalizable).Localize(workArea.Localizer);
			dlg.Closed+=new EventHandler(layManDlg_Closed);
			dlg.Show();
		}

		/// <summary>
		/// A new project drops all snapshots and centres both scroll bars; position 50 is the
		/// middle of the 0 to 100 range that workArea_AlignScrolls maps offsets into.
		/// </summary>
		private void workArea_NewProjectCreated(object sender, EventArgs e)
		{
			snapShot.ClearSnapshots();
			vScrollBar.Position = 50;
			hScrollBar.Position = 50;
		}

		/// <summary>
		/// Snapshots saved with the project are moved into the strip and then cleared from
		/// WorkAreaInfo, so the strip alone holds them while the project is open.
		/// </summary>
		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			snapShot.ClearSnapshots();
			
			ArrayList snaps = workArea.WorkAreaInfo.GetSnapShots();
			foreach (WorkAreaInfo wa in snaps)
			{
				snapShot.AddSnapshot(wa, true);
			}

			workArea.WorkAreaInfo.ClearSnapShots();
		}

		/// <summary>
		/// Before saving, the strip's snapshots are copied into WorkAreaInfo so they are written
		/// with the project; workArea_EndSerialize clears them again. With an empty strip
		/// WorkAreaInfo is left as it is.
		/// </summary>
		private void workArea_BeginSerialize(object sender, EventArgs e)
		{
			if (workArea.WorkAreaInfo != null && snapShot.Items.Count > 0)
			{
				workArea.WorkAreaInfo.ClearSnapShots();
				workArea.WorkAreaInfo.LoadSnapShots(snapShot.GetSnapshots());
			}
		}

		private void workArea_EndSerialize(object sender, EventArgs e)
		{
			workArea.WorkAreaInfo.ClearSnapShots();
		}

		/// <summary>
		/// Reuses an owned BigImageDlg if there is one. The image is resampled to fit 256 by 256
		/// and the dialog placed left of the item, centred on it vertically, only the bottom
		/// clamped. E.g. item at (900,600), 60 high, dialog 256 by 200: left 644, top
		/// 600-(200-60)/2 = 530; with a working area 700 high, 530+200 exceeds it, so top becomes
		/// 500.
		/// </summary>
		private void snapShot_ShowBigImage(object sender, ShowBigImageEventArgs sbiea)
		{
			BigImageDlg bid = null;
			foreach (Form form in this.OwnedForms)
			{
				if (form is BigImageDlg)
				{
					bid = form as BigImageDlg;
				}
			}
			if (bid == null)
			{
				bid = new BigImageDlg();
				bid.Owner = this;
			}

			bid.BigImage = Bradanor.SA.Core.DrawHelper.GetResampleThumb(sbiea.BigImage, 256, 256);
			bid.Size = bid.BigImage.Size;

			int leftBound = sbiea.BindedRectangle.Location.X - bid.Width;
			int topBound = sbiea.BindedRectangle.Location.Y - (bid.Height - sbiea.BindedRectangle.Height) / 2;
			if (topBound + bid.Height > Screen.PrimaryScreen.WorkingArea.Height)
			{
				topBound = Screen.PrimaryScreen.WorkingArea.Height - bid.Height;
			}

			bid.SetDesktopLocation(leftBound, topBound);
			
			bid.Show();
		}

		/// <summary>
		/// Detaches and closes the owned BigImageDlg if there is one; with none, nothing happens.
		/// </summary>
		private void snapShot_HideBigImage(object sender, EventArgs e)
		{
			BigImageDlg bid = null;
			foreach (Form form in this.OwnedForms)
			{
				if (form is BigImageDlg)
				{
					bid = form as BigImageDlg;
				}
			}
			if (bid != null)
			{
				this.RemoveOwnedForm(bid);
				bid.Close();
			}
		}

		private void frontViewItem_Click(object sender, EventArgs e)
		{
		}

		private void sideViewItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The curves menu's add-to-snapshot item is enabled only when the work area has layers.
		/// </summary>
		private void workAreaCurvesMenu_Popup(object sender, EventArgs e)
		{
			waddToSnapShot.Enabled = workArea.HasLayers;
		}

		private void markAsFotoItem_Click(object sender, EventArgs e)
		{
		}

		private void SetWorkAreaMenus()
		{
			workArea.ContextMenu = workAreaMenu;
		}

		/// <summary>
		/// Closes the first owned WaitDlg, if any, once the render mode has changed, then attaches
		/// the layer context menu again.
		/// </summary>
		private void workArea_RenderModeChanged(object sender, EventArgs e)
		{
			foreach (Form form in this.OwnedForms)
			{
				if (form is WaitDlg)
				{
					this.RemoveOwnedForm(form);
					form.Close();
					break;
				}
			}
			SetWorkAreaMenus();
		}

		/// <summary>
		/// The context menu is attached only for a right button press while layers are not locked;
		/// any other press detaches it, so a right click on locked layers shows no menu.
		/// workArea_MouseUp attaches it again after each press.
		/// </summary>
		private void workArea_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right && !workArea.LockLayers)
			{
				SetWorkAreaMenus();
			}
			else
			{
				workArea.ContextMenu = null;
			}
		}

		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			SetWorkAreaMenus();
		}
    
		/// <summary>
		/// Maps the work area's offset from its centre to a scroll position: position = (1 -
		/// offset/700) * 50, so offset 0 gives 50, 700 gives 0, -700 gives 100 and 140 gives 40.
		/// The PositionChanging handlers skip scrolling while Tag is not null, so with Tag set to
		/// Zoom this sync does not scroll workArea again.
		/// </summary>
		private void workArea_AlignScrolls(object sender, EventArgs e)
		{
			int x = workArea.XOffsetWCenter - workArea.ClientRectangle.Width / 2;
			int y = workArea.YOffsetWCenter - workArea.ClientRectangle.Height / 2;
			vScrollBar.Tag = "Zoom";
			hScrollBar.Tag = "Zoom";
			hScrollBar.Position = Convert.ToInt32((1f - x/700f)*50);
			vScrollBar.Position = Convert.ToInt32((1f - y/700f)*50);
			vScrollBar.Tag = null;
			hScrollBar.Tag = null;
		}
        
		private void workArea_MouseWheel(object sender, MouseEventArgs e)
		{
			// The wheel delta goes through the same mapping with Tag left null, so the change can
			// scroll workArea; e.g. a delta of 120 gives (1 - 120/700) * 50, about 41.4, rounded
			// to 41, and -120 gives 59.
			vScrollBar.Position = Convert.ToInt32((1f - e.Delta/700f)*50);
		}

		private void hScrollBar_PositionChanging(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			if (hScrollBar.Tag == null)
			{
				// Inverse of the mapping in workArea_AlignScrolls: offset = (1 - position/50) *
				// 700, so 50 gives 0, 0 gives 700, 100 gives -700 and 41 gives about 126.
				int x = Convert.ToInt32((1f - args.Position/50f)*700);
				workArea.Scroll(false, x);
			}
		}

		private void vScrollBar_PositionChanging(object sender, Bradanor.SA.Gui.SkinScrollBar.PosChangedEventArgs args)
		{
			if (vScrollBar.Tag == null)
			{
				int y = Convert.ToInt32((1f - args.Position/50f)*700);
				workArea.Scroll(true, y);
			}
		}

		private void workArea_BeginRenderModeChange(object sender, EventArgs e)
		{
		}


		public void ShowHint(string hint)
		{
			hinter.ShowHint(hint, 700, optionsPanel.HintInterval);
		}

		public void HideHint()
		{
			hinter.HideHint(700);
		}

		/// <summary>
		/// Both views live in viewSwitcher; the chosen one is brought to the front and viewSwitcher
		/// resized to its area. The browser view reaches the snapshot strip's left edge and the
		/// toolbar mat's top; any other ID gives the work area view, which stops at the scroll bars
		/// and also swaps the splash image for the layers background.
		/// </summary>
		public void SwitchView(int viewId)
		{
			switch (viewId)
			{
				case HMViewIDs.CONST_ID_WEB_BROWSER_WINDOW:
				{
                    viewSwitcher.Bounds = Rectangle.FromLTRB(viewSwitcher.Left, viewSwitcher.Top, this.snapShot.Left, this.toolBarMat.Top);
					this.webBrowserEx.BringToFront();
					break;
				}
				default:
				{
					this.workArea.SplashScreen = null;
					this.workArea.BackgroundImage = Bradanor.SA.IO.Localizer.Instance.GetImage(XmlNodes.LayersRenderer_Image);
					
					viewSwitcher.Bounds = Rectangle.FromLTRB(viewSwitcher.Left, viewSwitcher.Top, vScrollBar.Left, hScrollBar.Top);
					this.workArea.BringToFront();
					break;
				}
			}
		}
        
		/// <summary>
		/// Sees messages of the application's thread once Load adds the filter. Keys act on key-up;
		/// only F1 and Delete return true and swallow the message, every other key passes on to its
		/// control. Modifier checks test equality, so Ctrl+Shift+S, for example, matches none of
		/// the Ctrl cases.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
            if (m.Msg == WM_KEYUP)
            {
                // For WM_KEYUP, WParam carries the virtual-key code, which the Keys values match
                // for plain keys.
                Keys key = (Keys)m.WParam.ToInt32();
                switch(key)
                {
                    case Keys.F1:
                    {
                        this.ShowHelp();
                        return(true);
                    }
                    #region Ctrl+Shift.
                    case Keys.S:
                    {
                        if (Control.ModifierKeys == (Keys.Control))
                        {
                            if (this.projectPanel.CanSaveProject)
                                this.projectPanel.SaveProject();
                        }
                        break;
                    }
                    case Keys.C:
                    {
                        if (Control.ModifierKeys == (Keys.Control))
                        {
                            copy.PerformClick();
                        }
                        break;
                    }
                    case Keys.V:
                    {
                        if (Control.ModifierKeys == (Keys.Control))
                        {
                            paste.PerformClick();
                        }
                        break;
                    }
                    case Keys.O:
                    {
                        if (Control.ModifierKeys == (Keys.Control))
                        {
                            this.projectPanel.OpenProject();
                        }
                        break;
                    }
                    case Keys.Z:
                    {
                        if (Control.ModifierKeys == (Keys.Control))
                        {
                            this.workArea.Undo();
                        }
                        else if (Control.ModifierKeys == Keys.Shift)
                        {
                            this.workArea.Redo();
                        }
                        break;
                    }
                    case Keys.A:
                    {
                        if (Control.ModifierKeys == (Keys.Control))
                        {
                            this.workArea.SelectAllLayers();
                        }
                        break;
                    }
                    #endregion
                    #region For other forms.
                    case Keys.Escape:
                    {
                        // The last owned FotoDlg found is the one closed; other owned forms are
                        // left open.
                        Form formToClose = null;
                        foreach (Form form in this.OwnedForms)
                        {
                            if (form is Bradanor.SA.Panels.FotoDlg)
                            {
                                formToClose = form as Bradanor.SA.Panels.FotoDlg;
                            }
                        }
                        if (formToClose != null)
                        {
                            this.RemoveOwnedForm(formToClose);
                            formToClose.Close();
                        }

                        break;
                    }
                    #endregion
                    case Keys.Delete:
                    {
                        // A TextBox under the key keeps Delete for its own editing, but the key-up
                        // is swallowed either way.
                        Control ctrl = Control.FromHandle(m.HWnd);
                        if (!(ctrl is TextBox))
                        {
                            delete.PerformClick();    
                        }
                        return(true);
                    }
                    case Keys.Insert:
                    {
                        if (Control.ModifierKeys == Keys.Control)
                        {
                            copy.PerformClick();
                        }
                        else if (Control.ModifierKeys == Keys.Shift)
                        {
                            paste.PerformClick();
                        }
                        break;
                    }
                }
            }
			
			return(false);
        }

		/// <summary>
		/// Forwards the localizer's progress text to the first owned ScreenDlg; with none owned,
		/// nothing changes.
		/// </summary>
		private void localizer_DescriptionChanged(object sender, EventArgs e)
		{
			foreach (Form form in this.OwnedForms)
			{
				if (form is ScreenDlg)
				{
					(form as ScreenDlg).Description = localizer.Description;
					break;
				}
			}
			return;
		}

		/// <summary>
		/// Dropped files and bitmaps, which workArea_DragEnter accepts, only show the full-version
		/// message; data holding both formats shows it twice.
		/// </summary>
		private void workArea_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string emsg = Bradanor.SA.IO.Localizer.Instance.GetString(XmlNodes.MODULE_WIZARD_Text);
				if (emsg.Length == 0)
				{
					emsg = "This option available only in full version!";
				}
				MessageShower.ShowInformOK(emsg);
			}
			if (e.Data.GetDataPresent(DataFormats.Bitmap))
			{
				string emsg = Bradanor.SA.IO.Localizer.Instance.GetString(XmlNodes.MODULE_WIZARD_Text);
				if (emsg.Length == 0)
				{
					emsg = "This option available only in full version!";
				}
				MessageShower.ShowInformOK(emsg);
			}
		}

		/// <summary>
		/// Offers a copy for bitmaps and file lists and refuses anything else, so only those reach
		/// workArea_DragDrop.
		/// </summary>
		private void workArea_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Bitmap) || e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Repaints the form and all child controls each time it is activated.
		/// </summary>
		private void HairMasterWnd_Activated(object sender, EventArgs e)
		{
			this.Invalidate(true);
		}

		/// <summary>
		/// The help file name comes from preferences.dat, not from the language file. A viewer
		/// starts only when none has started or the last one exited; a running one is restored and
		/// raised instead. A missing file shows a warning with its full path.
		/// </summary>
		private void ShowHelp()
		{
			try
			{
				string programDir = Path.GetDirectoryName(Application.ExecutablePath);
				if (programDir.EndsWith("\\"))
				{
					programDir = programDir.Substring(0, programDir.Length-1);
				}

				Localizer lzr = new Localizer(programDir + "\\Data\\preferences.dat");
				object fileName = lzr.GetAttribute(XmlNodes.CONTMT_HelpType, XmlAttributes.General_FileName);
				if (fileName != null)
				{
					string fName = programDir + "\\" + fileName.ToString();
					if (File.Exists(fName))
					{
						if (helpProcess.StartInfo.FileName == String.Empty || helpProcess.HasExited)
						{
							// The shell gets the path as it is, so it needs the native separators.
							helpProcess.StartInfo.FileName = fName.Replace('\\', Path.DirectorySeparatorChar);
							helpProcess.Start();
						}
						else if (!helpProcess.HasExited)
						{
							NativeMethods.ShowWindow(helpProcess.MainWindowHandle, NativeMethods.SW_RESTORE);
							NativeMethods.BringWindowToTop(helpProcess.MainWindowHandle);
						}	
					}
					else
					{
						string msg = string.Format(localizer.GetString(XmlNodes.CONTMT_HelpFileNotFound), fName);
						MessageShower.ShowWarningOK(msg);
					}
				}
			}
			catch(Exception exc)
			{
				// A Start that failed (no program opens the file) must not leave a file name
				// behind, or HasExited throws here and in Closed from then on.
				helpProcess.StartInfo.FileName = String.Empty;
				Console.WriteLine(exc.Message);
			}
		}

		private void snapShot_SnapShotDeleted(object sender, SnapShotItemEventArgs args)
		{
			workArea.SetModifiedFlag(true);
		}

		private void HairMasterWnd_Closed(object sender, EventArgs e)
		{
			// Closes a help viewer that is still running when the main window closes.
			if (helpProcess.StartInfo.FileName != String.Empty && !helpProcess.HasExited)
			{
				helpProcess.CloseMainWindow();
				
			}
		}

		/// <summary>
		/// Reports the failure and returns to the panel shown before, or to the project panel when
		/// that was the assistant or print panel.
		/// </summary>
		private void panel3D_ErrorOccured(object sender, EventArgs args)
		{
			int index = PanelIDs.CONST_PROJECT_PANEL_ID;
			MessageShower.ShowError(workArea.Localizer.GetString(XmlNodes.CONTMT_Err3DModule));
			if (animationPanel.PrevShowedPanel != PanelIDs.CONST_ASSISTANT_PANEL_ID && animationPanel.PrevShowedPanel != PanelIDs.CONST_PRINT_PANEL_ID)
			{
				index = animationPanel.PrevShowedPanel;
			}
			if (optionsPanel.GradientSwitchFlag)
			{
				animationPanel.ShowAndAnimate(index);
			}
			else
			{
				animationPanel.Show(index);
			}
		}

		/// <summary>
		/// Any resize other than minimizing is set back to the working area size, so the window
		/// fills the screen area; restoring from minimized also lands here.
		/// </summary>
		private void HairMasterWnd_SizeChanged(object sender, EventArgs e)
		{
			if (WindowState != FormWindowState.Minimized)
			{
				Size = Screen.PrimaryScreen.WorkingArea.Size;
			}
		}

		/// <summary>
		/// Runs the add-to-snapshot item only while it is enabled, a state workAreaMenu_Popup last
		/// set from HasLayers.
		/// </summary>
		private void snapShotBtn_Click(object sender, EventArgs e)
		{
			if (addToSnapShot.Enabled)
			{
				addToSnapShot.PerformClick();
			}
		}

		/// <summary>
		/// Tool buttons follow HasLayers; the layers button and scroll bars also need workArea
		/// visible. The tool returns to the hand, and with no layers both scroll bars go back to
		/// the centre position 50.
		/// </summary>
		private void workArea_LayerAdded(object sender, EventArgs e)
		{
            rotateBtn.Enabled = centerBtn.Enabled = moveBtn.Enabled = snapShotBtn.Enabled = 
                zoomBtn.Enabled = workArea.HasLayers;

			ToolsManager.Instance.CurrentTool = Tool.Hand;

			layersBtn.Enabled = vScrollBar.Enabled = hScrollBar.Enabled = workArea.HasLayers && workArea.Visible;

			if (!workArea.HasLayers)
			{
				vScrollBar.Position = 50;
				hScrollBar.Position = 50;
			}

			moveBtn.Pushed = ToolsManager.Instance.CurrentTool == Tool.Hand;
		}

		private void zoomBtn_Click(object sender, EventArgs e)
		{
			// Toggles between the zoom tool and the hand; rotateBtn_Click does the same for the
			// rotate tool.
			ToolsManager.Instance.CurrentTool = ToolsManager.Instance.CurrentTool != Tool.Zoomer ? Tool.Zoomer : Tool.Hand;
		}

		private void centerBtn_Click(object sender, EventArgs e)
		{
			workArea.CenterLayers();
		}

		private void moveBtn_Click(object sender, EventArgs e)
		{
			ToolsManager.Instance.CurrentTool = Tool.Hand;
		}

		private void rotateBtn_Click(object sender, EventArgs e)
		{
			ToolsManager.Instance.CurrentTool = ToolsManager.Instance.CurrentTool != Tool.Rotator ? Tool.Rotator : Tool.Hand;
		}

		/// <summary>
		/// Unhooks itself and brings the main window back to the front after the rotate dialog
		/// closes.
		/// </summary>
		private void rotateDlg_Closed(object sender, EventArgs e)
		{
			(sender as RotateDlg).Closed -= new EventHandler(rotateDlg_Closed);
			this.Activate();
			this.BringToFront();
		}

		/// <summary>
		/// Keeps at most one of the three tool buttons pushed, matching the new tool. Choosing the
		/// rotate tool raises an owned RotateDlg if one exists, or opens one at the bottom-right
		/// corner of workArea's parent.
		/// </summary>
		private void toolsManager_ToolChanged(object sender, ToolChangedEventArgs args)
		{
			
			zoomBtn.Pushed = args.Tool == Tool.Zoomer;
			rotateBtn.Pushed = args.Tool == Tool.Rotator;
			moveBtn.Pushed = args.Tool == Tool.Hand;
				
			if (rotateBtn.Pushed)
			{
				foreach (Form form in this.OwnedForms)
				{
					if (form is RotateDlg)
					{
						(form as RotateDlg).BringToFront();
						return;
					}
				}

				RotateDlg dlg = new RotateDlg();
				dlg.Owner = this;
				dlg.Closed += new EventHandler(rotateDlg_Closed);
				dlg.Location = new Point(workArea.Parent.Right - dlg.Width, workArea.Parent.Bottom - dlg.Height);
				(dlg as ILocalizable).Localize(workArea.Localizer);
				dlg.Show();
			}
		}

		private void layManDlg_Closed(object sender, EventArgs e)
		{
			(sender as LayersManagerDlg).Closed -= new EventHandler(layManDlg_Closed);
			Activate();
			BringToFront();
		}

		/// <summary>
		/// Shows a thumbnail of the highlighted file resampled to the preview pane's size; a file
		/// that fails to load clears the preview instead of stopping the dialog.
		/// </summary>
		private void openDlg_SelectionChanged(object sender, EventArgs e)
		{
			Bradanor.SA.Gui.PreviewPane preview = openDlg.RightControl as Bradanor.SA.Gui.PreviewPane;
			if (openDlg.FileName.Trim() != String.Empty && preview != null)
			{
				try
				{
					Image img = Bradanor.SA.Core.DrawHelper.GetResampleThumb(Bradanor.SA.IO.HMImageLoader.ImageFromFile(openDlg.FileName), preview.Size);
					preview.pictureBox.Image = img;
				}
				catch(Exception exc)
				{
					Console.WriteLine(exc.Message);
					preview.pictureBox.Image = null;
				}
			}
		}

        private void workArea_BaseLayerChanged(object sender, EventArgs e)
        {
            // Group previews are rebuilt each time the base layer changes.
            this.groupsPanel.UpdatePreviews();
        }

		/// <summary>
		/// Same button update as workArea_LayerAdded, without resetting the scroll positions.
		/// </summary>
		private void workArea_VisibleChanged(object sender, EventArgs e)
		{
            rotateBtn.Enabled = centerBtn.Enabled = moveBtn.Enabled = snapShotBtn.Enabled = 
                zoomBtn.Enabled = workArea.HasLayers;

			ToolsManager.Instance.CurrentTool = Tool.Hand;

			layersBtn.Enabled = vScrollBar.Enabled = hScrollBar.Enabled = workArea.HasLayers && workArea.Visible;
		}

		#endregion
	}
}
