/*
 * Wizard page that lists the predefined figures for the gender chosen on the sex page and, when
 * one is clicked, rebuilds the shared WorkArea from that figure's part files. OnPageSetActive sets
 * m_bMale, parses the gender's XML info file into m_lstPred and queues one thumbnail per entry in
 * list order, so a thumbnail index is also a list index. ExistElementAsFile reads m_bMale during
 * parsing, which is why the flag is set first. A click removes the defined layers, locates the
 * Parts folder (asking the user if needed) and adds each listed part as a layer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using Bradanor.SA.Core;
using Bradanor.SA.IO;
using Bradanor.SA.Gui;
using System.Collections.Generic;


namespace Bradanor.SA.Panels
{
    /// <summary>
    /// Summary description for WizAssisPredefined.
    /// </summary>
    public class WizAssisPredefined : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the male or female symbol for the gender being listed.
        /// </summary>
        private System.Windows.Forms.PictureBox predSymbol;
        private ThumbView thumbView;
        /// <summary>
        /// Chooses whether ExistElementAsFile searches MalePredefined or FemalePredefined; it is
        /// set again on each page activation.
        /// </summary>
        private bool m_bMale = false;
        /// <summary>
        /// PredefinedInfo entries in thumbnail order, cleared and refilled on every parse.
        /// </summary>
        private ArrayList m_lstPred = null;

        public WizAssisPredefined()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            this.UpdateStyles();
            m_bMale = false;
            m_lstPred = new ArrayList();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisPredefined));
            this.predSymbol = new System.Windows.Forms.PictureBox();
            this.thumbView = new ThumbView();
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
            this.SuspendLayout();
            //
            // predSymbol
            //
            this.predSymbol.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.predSymbol.Location = new System.Drawing.Point(64, 8);
            this.predSymbol.Name = "predSymbol";
            this.predSymbol.Size = new System.Drawing.Size(100, 112);
            this.predSymbol.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.predSymbol.TabIndex = 1;
            this.predSymbol.TabStop = false;
            //
            // thumbView
            //
            this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.thumbView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
            this.thumbView.CornerRadius = 10;
            this.thumbView.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
            this.thumbView.FirstVisibleRow = 0;
            this.thumbView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.thumbView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(98)), ((System.Byte)(139)), ((System.Byte)(48)));
            this.thumbView.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.thumbView.Location = new System.Drawing.Point(1, 124);
            this.thumbView.Name = "thumbView";
            this.thumbView.ShowHeader = true;
            this.thumbView.Size = new System.Drawing.Size(222, 340);
            this.thumbView.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(235)), ((System.Byte)(245)));
            this.thumbView.TabIndex = 21;
            this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
            this.thumbView.ThumbTextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.thumbView.ThumbClick += new ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
            //
            // WizAssisPredefined
            //
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(229)), ((System.Byte)(178)));
            this.Controls.Add(this.thumbView);
            this.Controls.Add(this.predSymbol);
            this.Name = "WizAssisPredefined";
            this.Size = new System.Drawing.Size(224, 464);
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #region ILocalizable Members
        public void Localize(Bradanor.SA.IO.Localizer localizer)
        {
            try
            {
                if (localizer == null)
                {
                    return;
                }

                thumbView.Localize(localizer);
                thumbView.Text = localizer.GetString(XmlNodes.PRE_THUMB_TITLE);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region IWizardPage Members

        public int OnWizardNext(IWizardSheet wizSheet)
        {
            return 0;
        }

        public int OnWizardBack(IWizardSheet wizSheet)
        {
            // Going back jumps straight to the sex page so the gender can be chosen again.
            wizSheet.NextActivePage = (int)AssistantPages.SexPage; // to choose gender
            return 0;
        }

        public int OnWizardFinish(IWizardSheet wizSheet)
        {
            return 0;
        }

        public void OnPageSetActive(IWizardSheet wizSheet)
        {
            // Old thumbnails are dropped so a change of gender never mixes the two lists.
            thumbView.ClearItems();
            
			//Wait Dialog
			Bradanor.SA.Panels.WaitDlg waitDlg = new WaitDlg();
			// The wait dialog is modeless and owned by the host form; it is closed once all
			// thumbnails are queued.
			waitDlg.Owner = this.FindForm();
			waitDlg.InfoText = Bradanor.SA.Core.WorkArea.Instance.Localizer.GetString(XmlNodes.PLEASE_WAIT);
			waitDlg.Show();

			// The page in the AssistantPages.SexPage slot must be a WizAssisSex, because its
			// IsMale decides every path below.
			WizAssisSex sexPage = wizSheet.Pages[(int)AssistantPages.SexPage] as WizAssisSex;           
            string xmlFile = string.Empty;
            
            string path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            if(path.EndsWith("\\"))
            {
                path = path.Substring(0, path.Length-1);
            }
            // preferences.dat can replace each gender's default info file through a ModelPath
            // attribute, which is taken relative to the executable folder.
            Localizer localizer = new Localizer(path + "\\Data\\preferences.dat");
            string infoFile = "\\Data\\MalePredefined\\male_info.xml";
            if(sexPage.IsMale)
            {
                object modelPath = localizer.GetAttribute(XmlNodes.MALE_SETTINGS, XmlAttributes.ModelPath);
                if(modelPath != null)
                {
                    // Example: a ModelPath of Data\Custom\m.xml gives \Data\Custom\m.xml, which is
                    // then appended to the executable folder.
                    infoFile = "\\" + modelPath.ToString();
                }
                m_bMale = true;
            }
            else
            {
                infoFile = "\\Data\\FemalePredefined\\female_info.xml";
                object modelPath = localizer.GetAttribute(XmlNodes.FEMALE_SETTINGS, XmlAttributes.ModelPath);
                if(modelPath != null)
                {
                    infoFile = "\\" + modelPath.ToString();
                }
                m_bMale = false;
            }

            xmlFile = path + infoFile;
            // The symbol image comes from the application-wide localizer, not from the preferences
            // file opened above.
            predSymbol.Image = WorkArea.Instance.Localizer.GetImage(m_bMale ? XmlNodes.MALE_SYMBOL_IMG : XmlNodes.FEMALE_SYMBOL_IMG);
            ParseAndInitialize(xmlFile);
            System.Drawing.Size s = thumbView.ItemSize;
            // Thumbnails are queued in m_lstPred order between the view's BeginInit and EndInit,
            // which keeps thumbnail indexes equal to list indexes.
            thumbView.BeginInit();
            foreach(PredefinedInfo pi in m_lstPred)
            {
                thumbView.AddImageInQueue(pi.IllustrationFile, string.Empty, pi.Description);
            }
            thumbView.EndInit();
			waitDlg.Close();
        }

        #endregion

        /// <summary>
        /// Each element whose name matches an illustration file in the gender folder becomes a
        /// PredefinedInfo. If the file cannot be opened or read, the error message is shown and
        /// false is returned.
        /// </summary>
        private bool ParseAndInitialize(string file)
        {
            try
            {
                FileStream xmlStream = new FileStream(file, FileMode.Open);
                XmlTextReader xmlReader  = new XmlTextReader(xmlStream);
                // A null resolver stops the reader from fetching any external DTD or entities the
                // file refers to.
                xmlReader.XmlResolver = null;
                m_lstPred.Clear();

                // Reading XML file
                while(xmlReader.Read())
                {
                    if(xmlReader.NodeType == XmlNodeType.Element)
                    {
                        string path = string.Empty;
                        // Elements without a matching image file are skipped, together with all of
                        // their attributes.
                        if(ExistElementAsFile(xmlReader.Name, out path) && path != string.Empty)
                        {
                            PredefinedInfo pdInfo = new PredefinedInfo();
                            pdInfo.IllustrationFile = path;
                            // Attributes before Description are ignored. Description sets the
                            // caption, and each attribute after it is read as a layer key mapped
                            // to a part file name.
                            while(xmlReader.MoveToNextAttribute())
                            {
                                if(xmlReader.Name == "Description")
                                {
                                    pdInfo.Description = xmlReader.Value;
                                    while(xmlReader.MoveToNextAttribute())
                                    {
                                        // Keys that LayerComparer rates equal count as already
                                        // present, so of two keys with the same digits only the
                                        // first is kept.
                                        if(!pdInfo.Layers.ContainsKey(xmlReader.Name))
                                        {
                                            pdInfo.Layers.Add(xmlReader.Name, xmlReader.Value);
                                        }
                                    }
                                }
                            }
                            m_lstPred.Add(pdInfo);
                        }
                    }
                }
                xmlStream.Close();
                return true;
            }
            catch(Exception ex)
            {
				MessageShower.ShowError(ex.Message);
				return false;
            }
        }

        /// <summary>
        /// Looks for files named name.* in the gender folder and checks only the first one
        /// returned. path receives that file's full name even when its extension is not accepted,
        /// but the result is then false. Example: for element Pose3 and file Pose3.PNG, the
        /// lower-cased extension .png matches and the method returns true.
        /// </summary>
        private bool ExistElementAsFile(string name, out string path)
        {
            path = string.Empty;            
            string filepath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            if(filepath.EndsWith("\\"))
            {
                filepath = filepath.Substring(0, filepath.Length - 1);
            }
            DirectoryInfo directory = new DirectoryInfo(filepath + "\\Data\\" + (m_bMale ? "MalePredefined\\" : "FemalePredefined\\"));
            FileInfo[]    files     = directory.GetFiles(name + ".*");
            bool retVal             = false;
            if(files.Length > 0)
            {
                retVal |= (files[0].Extension.ToLower() == ".jpg");
                retVal |= (files[0].Extension.ToLower() == ".png");
                retVal |= (files[0].Extension.ToLower() == ".gif");
                retVal |= (files[0].Extension.ToLower() == ".tiff");
                retVal |= (files[0].Extension.ToLower() == ".jpeg");
                retVal |= (files[0].Extension.ToLower() == ".hmp");
                retVal |= (files[0].Extension.ToLower() == ".hpr");
                retVal |= (files[0].Extension.ToLower() == ".bmp");
                path    = files[0].FullName;
            }
            return retVal;
        }

        /// <summary>
        /// Only indexes inside m_lstPred take effect; any other index does nothing.
        /// </summary>
        private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
        {
            try
            {
                if(args.ThumbIndex < m_lstPred.Count)
                {
                    WorkArea workArea = WorkArea.Instance;
                    // Defined layers are collected first and removed afterwards, so
                    // workArea.Layers is not changed while it is being enumerated; layers whose
                    // PartInfo is undefined stay.
                    ArrayList list    = new ArrayList();
                    foreach(Layer layer in workArea.Layers)
                    {
                        if(!layer.PartInfo.IsUndefined())
                        {
                            list.Add(layer);
                        }
                    }

                    while(list.Count > 0)
                    {
                        Layer layer = list[0] as Layer;
                        workArea.RemoveLayer(layer, false);
                        list.Remove(layer);
                    }

                    PredefinedInfo pi = m_lstPred[args.ThumbIndex] as PredefinedInfo;
                    string filepath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                    if(filepath.EndsWith("\\"))
                    {
                        filepath = filepath.Substring(0, filepath.Length-1);
                    }
                    // Part files are first looked for in Data\Parts beside the executable.
                    string strPartDir = filepath + "\\Data\\Parts\\";
                    
                    if(!Directory.Exists(strPartDir))
                    {
                        // Falls back to the data location stored by HMFilePart, trimmed of any
                        // trailing backslash, if Data\Parts exists under it.
                        object lastLocation = HMFilePart.DataLocationInReg;
                        string dataLocation = string.Empty;
                        if(lastLocation != null)
                        {
                            dataLocation = lastLocation.ToString();  
                            if(dataLocation.EndsWith("\\"))
                            {
                                dataLocation = dataLocation.Substring(0, dataLocation.Length-1);
                            }
                        }
                    
                        if(lastLocation != null && strPartDir != string.Empty && Directory.Exists(dataLocation + "\\Data\\Parts\\"))
                        {
                            strPartDir = dataLocation + "\\Data\\Parts\\";
                        }
                        else
                        {
                            // Keeps prompting until the user picks a folder containing Data\Parts,
                            // which is then saved as the data location. Answering No or cancelling
                            // the folder dialog leaves the loop with the default path.
                            while(true)
                            {
                                string message = Localizer.Instance.GetString(XmlNodes.CANT_LOCATE_PARTS_FOLDER);
                                if(message == string.Empty)
                                {
                                    // Fallback text for when the localizer has none; {0} becomes
                                    // the last tried Parts path, or stays empty if no location was
                                    // ever stored.
                                    message = "Parts location at given path {0} not found ! Press 'Yes' to point location.";
                                }
                                message = string.Format(message, lastLocation == null ? "" : dataLocation + "\\Data\\Parts\\");
                                DialogResult ret = MessageBox.Show(message, Localizer.Instance.GetString(XmlNodes.MESSAGE), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                                if(ret == DialogResult.Yes)
                                {
                                    FolderBrowserDialog dlg = new FolderBrowserDialog();
                                    if(dlg.ShowDialog() == DialogResult.OK)
                                    {
                                        dataLocation = dlg.SelectedPath;
                                        if(dataLocation.EndsWith("\\"))
                                        {
                                            dataLocation = dataLocation.Substring(0, dataLocation.Length-1);
                                        }
                                        if(Directory.Exists(dataLocation + "\\Data\\Parts\\"))
                                        {
                                            HMFilePart.DataLocationInReg = dataLocation;
                                            strPartDir = dataLocation + "\\Data\\Parts\\";
                                            break;
                                        }
                                        else
                                        {
                                            // Keeping the rejected folder in lastLocation makes the next
                                            // prompt show that path.
                                            lastLocation = dataLocation;
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            } 
                        }
                    }
                    if(strPartDir != string.Empty)
                    {
                        // Parts are added in the list's sorted order, lowest key number first, and
                        // each value is a file name joined to the Parts folder.
                        for(int i = 0; i < pi.Layers.Count; ++i)
                        {
                            string file = strPartDir + pi.Layers.GetByIndex(i).ToString();
                            workArea.AddLayer(file, true);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure while rebuilding is only written to the console, and layers already
                // removed stay removed.
                System.Console.WriteLine(ex.Message);
            }
        }
    }

    /// <summary>
    /// Orders layer keys by the number formed from all of their digits, ignoring every other
    /// character.
    /// </summary>
    internal class LayerComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            int result = 0;
            int xInt   = GetInt(x.ToString());
            int yInt   = GetInt(y.ToString());

            if(xInt > yInt)
            {
                result = 1;
            }
            if(xInt < yInt)
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Example: Hair12b3 yields 123. A key with no digits, or with digits beyond Int32 range,
        /// makes Convert throw and gives 0.
        /// </summary>
        private int GetInt(string val)
        {
            try
            {
                string strVal = "";
                for(int i = 0; i < val.Length; ++i)
                {
                    if(Char.IsDigit(val[i]))
                    {
                        strVal += val[i];
                    }
                }
                return Convert.ToInt32(strVal);
            }
            catch
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// One predefined figure: its thumbnail image, its caption, and its part files keyed by layer
    /// name in LayerComparer order.
    /// </summary>
    internal class PredefinedInfo
    {
        public string		IllustrationFile;
        public string		Description;
        public SortedList	Layers;	// Layer name, level
        
        public PredefinedInfo()
        {
            Description = string.Empty;
            IllustrationFile = string.Empty;
            Layers = new SortedList(new LayerComparer());
        }
    }
}
