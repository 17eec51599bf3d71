/*
 * Runs the print wizard page with a template list, a print preview, spinners for copies and
 * current page, and a print button. OnPageSetActive takes the PrintDocument and image list from
 * the options page and hooks the document's print events. Picking a template, changing copies or
 * printing resets the image and copy cursors. It also loads the printer's Copies into
 * printPreview.Tag as a count of passes and rebuilds the preview. document_PrintPage then lays the
 * images out page by page, advancing the cursors and deciding HasMorePages, and EndPrint limits
 * the page spinner to the pages produced. The file also declares a page index enum, a Unicode
 * layout of the Win32 PRINTER_INFO_2 record and printer enumeration flags.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.SA.IO;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using System.Runtime.InteropServices;

namespace Bradanor.SA.Print
{
	/// <summary>
	/// The values index the host sheet's Pages list; Options (1) is used to reach the options page.
	/// </summary>
	public enum PrintWizardPages
	{
		Start = 0, Options, Templates, Finish
	}
	/// <summary>
	/// Fields are marshalled in declared order, with strings as wide-character pointers, so the
	/// order must match the Win32 record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct PRINTER_INFO_2
	{
		public string pServerName;
		public string pPrinterName;
		public string pShareName;
		public string pPortName;
		public string pDriverName;
		public string pComment;
		public string pLocation;
		public IntPtr pDevMode;
		public string pSepFile;
		public string pPrintProcessor;
		public string pDatatype;
		public string pParameters;
		public IntPtr pSecurityDescriptor;
		public uint Attributes; 
		public uint Priority;
		public uint DefaultPriority;
		public uint StartTime;
		public uint UntilTime;
		public uint Status;
		public uint cJobs;
		public uint AveragePPM;
	} 
	/// <summary>
	/// Flags lets values be combined with |; CONNECTIONS and FAVORITE share 0x4, and ICONMASK
	/// covers the ICON1 to ICON8 bits.
	/// </summary>
	[Flags]
	public enum PrinterEnumFlags
	{
		PRINTER_ENUM_DEFAULT = 0x00000001,
		PRINTER_ENUM_LOCAL = 0x00000002,
		PRINTER_ENUM_CONNECTIONS = 0x00000004,
		PRINTER_ENUM_FAVORITE = 0x00000004,
		PRINTER_ENUM_NAME = 0x00000008,
		PRINTER_ENUM_REMOTE = 0x00000010,
		PRINTER_ENUM_SHARED = 0x00000020,
		PRINTER_ENUM_NETWORK = 0x00000040,
		PRINTER_ENUM_EXPAND = 0x00004000,
		PRINTER_ENUM_CONTAINER = 0x00008000,
		PRINTER_ENUM_ICONMASK = 0x00ff0000,
		PRINTER_ENUM_ICON1 = 0x00010000,
		PRINTER_ENUM_ICON2 = 0x00020000,
		PRINTER_ENUM_ICON3 = 0x00040000,
		PRINTER_ENUM_ICON4 = 0x00080000,
		PRINTER_ENUM_ICON5 = 0x00100000,
		PRINTER_ENUM_ICON6 = 0x00200000,
		PRINTER_ENUM_ICON7 = 0x00400000,
		PRINTER_ENUM_ICON8 = 0x00800000,
		PRINTER_ENUM_HIDE = 0x01000000
	}

	public partial class WizPrintTemplate : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		#region Components
		private System.Windows.Forms.ImageList normalImageList;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private SkinButton printBtn;
		#endregion
		#region Helper Members
		/// <summary>
		/// How each entry is read depends on the options mode: a 1-based snapshot number ("0" first
		/// means the flattened work area) or an image file path.
		/// </summary>
		private ArrayList m_drawImages;
		private GroupsView templatesView;
		private System.Windows.Forms.ImageList activeImageList;
		private System.Windows.Forms.ImageList pressImageList;

		/// <summary>
		/// The template size is in tenths of a millimetre; Size.Empty means one image per page,
		/// fitted to the margins.
		/// </summary>
		System.Drawing.Size m_selSize;
		// Current index of image
		int	m_nCurImage;
		// Current number of copies
		int m_nCurCopy;
		private GradientPanel gradientPanel;
		private SkinLabel paperLabel;
		private HMPrintPreviewControl printPreview;
		private SkinLabel numberLabel;
		private SkinSpinEdit numOfCopies;
		private System.Windows.Forms.ToolTip toolTip;
		private SkinLabel curPageLabel;
		private SkinSpinEdit curPage;
		/// <summary>
		/// Set by Localize and needed later by the template click handler and the PrintDocument
		/// setter.
		/// </summary>
		Localizer m_localizer;
		
		// Indicates how many pages has been drawn
		int m_nPagesCount;
		#endregion //Help members
		public WizPrintTemplate()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Going through the property disables template items while the list is empty.
			DrawImages = new ArrayList();
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			UpdateStyles();
			// m_selSize already starts as Size.Empty, so the setter finds no change and does
			// nothing here.
			SelectedSize = System.Drawing.Size.Empty;
			m_nCurImage = 0;
			m_nPagesCount = 0;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Properties
		/// <summary>
		/// Property sets and gets bitmaps array
		/// </summary>
		public ArrayList DrawImages
		{
			get{return m_drawImages;}
			set
			{
				m_drawImages = value;
				// Templates can be picked only when there is at least one image to print.
				templatesView.EnableItems = ((value != null) && (value.Count > 0));
			}
		}

		/// <summary>
		/// Property sets and gets size of bitmap 
		/// </summary>
		public System.Drawing.Size SelectedSize
		{
			get{return m_selSize;}
			set
			{
				// Only a real change restarts the layout; assigning the current size leaves
				// cursors and preview alone.
				if(! m_selSize.Equals(value))
				{
					m_selSize = value;
					m_nCurImage = 0;
					m_nCurCopy = 0;
					try
					{
						if(PrintDocument != null)
						{
							// Tag holds how many passes over the whole image list remain, starting
							// at the printer's Copies; document_PrintPage counts it down.
							printPreview.Tag = printPreview.Document.PrinterSettings.Copies;
							printPreview.InvalidatePreview();
						}
					}
					catch(Exception exc)
					{
						MessageShower.ShowInformOK(exc.Message);
						
					}

				}
			}
		}

		/// <summary>
		/// The number of pages produced by the last print or preview run; BeginPrint zeroes it and
		/// each PrintPage adds one.
		/// </summary>
		public int PagesCount
		{
			get{return m_nPagesCount;}
		}
		/// <summary>
		/// Property sets and gets printdocument object
		/// </summary>
		public PrintDocument PrintDocument
		{
			get
			{
				return printPreview.Document;
			}
			set
			{

				try
				{
					printPreview.Hide();
					// With no installed printer, no document is attached and the preview keeps
					// what it had.
					if(PrinterSettings.InstalledPrinters.Count > 0 )
					{
						if(printPreview.Document != null)
						{
							// Unhooks the old document so that it no longer drives this page's
							// counters.
							printPreview.Document.PrintPage-=new PrintPageEventHandler(this.document_PrintPage);
							printPreview.Document.BeginPrint -=new PrintEventHandler(this.document_BeginPrint);
							printPreview.Document.EndPrint -=new PrintEventHandler(this.document_EndPrint);
						}
						if(value != null)
						{
							// Removing before adding keeps one handler each when the same document
							// is assigned again; removing a handler that is not attached does
							// nothing.
							value.PrintPage -=new PrintPageEventHandler(this.document_PrintPage);
							value.BeginPrint -=new PrintEventHandler(this.document_BeginPrint);
							value.EndPrint -=new PrintEventHandler(this.document_EndPrint);
							value.PrintPage+=new PrintPageEventHandler(this.document_PrintPage);
							value.BeginPrint +=new PrintEventHandler(this.document_BeginPrint);
							value.EndPrint +=new PrintEventHandler(this.document_EndPrint);
							// m_localizer must already be set by Localize; otherwise the exception
							// is caught and shown as a message.
							paperLabel.Text = m_localizer.GetString(XmlNodes.PinterPaperSizeLabel)+value.DefaultPageSettings.PaperSize.PaperName;
						}
						printPreview.Document = value;
						printPreview.AutoZoom = true;
					}
					printPreview.Show();
					
				}
				catch(Exception exc)
				{
					MessageShower.ShowInformOK(exc.Message);
					
				}
			}
		}
		#endregion

		#region Event handlers
		private void curPage_ValueChanged(object sender, System.EventArgs args)
		{
			// The spinner is 1-based and StartPage is 0-based; values outside 1 to PagesCount are
			// ignored.
			if((curPage.Value > 0 ) && (curPage.Value <= PagesCount))
			{
				printPreview.StartPage = curPage.Value - 1;
			}
		}

		private void document_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			curPage.Value = 1;
			curPage.MinValue = 1;
			// After each run, the page spinner is limited to the pages just produced and the
			// preview returns to the first page.
			curPage.MaxValue = PagesCount;
			if((curPage.Value > 0 ) && (curPage.Value <= PagesCount))
			{
				printPreview.StartPage =  curPage.Value - 1;
			}
		}

		private void document_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			m_nPagesCount = 0;
		}
		/// <summary>
		/// Shaped as a window enumeration callback. A handle other than lparam that belongs to a
		/// form of this process with no owner has its controls cleared, and returning true
		/// continues the enumeration.
		/// </summary>
		internal bool EnumProc(IntPtr hwnd, IntPtr lparam)
		{
			if(lparam != hwnd)
			{
				Control control = Control.FromHandle(hwnd);
				if(control != null && control is Form && ((Form)control).Owner == null)
				{
					control.Controls.Clear();
					foreach(Control c in control.Controls)
					{
						Console.WriteLine(c.Text);
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Event handler, it draws images
		/// </summary>
		private void document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			try
			{
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				// Converts tenths of a millimetre to display units (hundredths of an inch); 1000
				// by 1500 (10 by 15 cm) becomes about 394 by 591.
				System.Drawing.Size size = PrinterUnitConvert.Convert(SelectedSize, 
					PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
				
				// The first slot sits at the margin's top left; the rectangle is passed by
				// reference to DrawIfPossible for each image on the page.
				System.Drawing.Rectangle rect = new Rectangle(e.MarginBounds.Left, 
					e.MarginBounds.Top, size.Width, size.Height);
				// When all copies of the current image are done, the next image starts; with 2
				// copies, two pages of image 0 leave m_nCurCopy at 2, moving to image 1.
				if(m_nCurCopy == numOfCopies.Value)
				{
					m_nCurImage++;
					m_nCurCopy=0;
				}
				// The options page is found through the sheet three parents up; its mode flags
				// choose what each entry means.
				IWizardSheet hostSheet = Parent.Parent.Parent as IWizardSheet;
				WizPrintOptionsPage optionsPage = hostSheet.Pages[(int)PrintWizardPages.Options] as WizPrintOptionsPage;
				WorkArea workArea = WorkArea.Instance;
				for(int i = m_nCurImage; i < DrawImages.Count; i++)
				{
					Image drawImage=null;
					// In current image mode every entry prints the flattened work area, whatever
					// the entry holds.
					if(optionsPage.CurrentImage)
					{
						drawImage = workArea.CreateFlatImage();
					}
					else if(optionsPage.AllImages)
					{
						// A first entry of "0" with layers means the work area itself; otherwise
						// an entry "3" picks Items[2]. A number above Items.Count leaves drawImage
						// null.
						if(i == 0 && DrawImages[i].ToString() == "0" && workArea.HasLayers)
						{
							drawImage = workArea.CreateFlatImage();
						}
						else
						{
							int nSnapIndex = Convert.ToInt32(DrawImages[i]);
							if(nSnapIndex <= SnapShot.Instance.Items.Count)
							{
								drawImage = ((SnapShotItem)SnapShot.Instance.Items
									[nSnapIndex - 1]).Image;
							}

						}
					}
					else if(optionsPage.FromCatalog)
					{
						drawImage = HMImageLoader.ImageFromFile(DrawImages[i].ToString());
					}
					// Fit mode: one copy per page, scaled to the margins and centred; a 500-wide
					// thumb in 650-wide margins gives xOffset (150>>1) = 75.
					if(SelectedSize.IsEmpty)
					{
						drawImage = DrawHelper.GetResampleThumb(drawImage, e.MarginBounds.Size);
						int xOffset = (e.MarginBounds.Width - drawImage.Width)>>1;
						int yOffset = (e.MarginBounds.Height - drawImage.Height)>>1;
						e.Graphics.DrawImage(drawImage, e.MarginBounds.Left+ xOffset, 
							e.MarginBounds.Top + yOffset);
						m_nCurCopy++;
						break;
					}
					else
					{
						
						// Fixed-size mode fits thumbs onto the page until DrawIfPossible refuses.
						// m_nCurImage then still points at the image that did not fit, so that
						// image starts the next page.
						drawImage = DrawHelper.GetResampleThumb(drawImage, size);
						if(m_nCurCopy == numOfCopies.Value)
						{
							m_nCurCopy=0;
						}
						if(!DrawIfPossible(e, drawImage, ref rect, size))
						{
							break;
						}
						drawImage.Dispose();
						m_nCurImage = i+1;
					}

				}
				if(DrawImages.Count > 0)
				{
					// More pages follow while copies of the current image remain or later images
					// exist; with 3 images and 1 copy, the page with image 0 ends with 0 < 2, so
					// more follow.
					e.HasMorePages = (m_nCurCopy < numOfCopies.Value) ||
						(m_nCurImage < DrawImages.Count - 1);
				}
				if(printPreview.Tag != null && !e.HasMorePages)
				{
					// At the end of the list, one pass is used up and the list restarts from image
					// 0; Copies 2 gives 2 to 1 (one more pass) and then 1 to 0 (stop).
					printPreview.Tag = Convert.ToInt32(printPreview.Tag) - 1;
					e.HasMorePages = Convert.ToInt32(printPreview.Tag) > 0;
					m_nCurImage = 0;
					m_nCurCopy = 0;
				}
				// Counts the page for PagesCount, which EndPrint uses as the page spinner's
				// maximum.
				m_nPagesCount++;
				string footerString = Localizer.Instance.GetString(XmlNodes.FooterForPrintString);
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Near;
				sf.Alignment = StringAlignment.Center;
				System.Drawing.Font footerFont = new Font("Tahoma", 14, System.Drawing.GraphicsUnit.Point);
				// The footer is measured first so its rectangle is exactly one line high, 10 units
				// above MarginBounds.Height. libgdiplus places text at its coordinates taken in the
				// device's own unit whatever the page unit: pixels in the preview, which are display
				// units there, but points on paper. So on paper the footer is laid out in points (a
				// hundredth of an inch is 0.72 points); in display units it fell off the page. The
				// unit is set back after the footer, since the next page gets the same Graphics.
				GraphicsUnit pageUnit = e.Graphics.PageUnit;
				float toUnit = 1;
				if(!((PrintDocument)sender).PrintController.IsPreview)
				{
					e.Graphics.PageUnit = GraphicsUnit.Point;
					toUnit = 0.72f;
				}
				SizeF footerSize = e.Graphics.MeasureString(footerString, footerFont);
				RectangleF footerRect = new RectangleF(e.MarginBounds.Left * toUnit, (e.MarginBounds.Height - 10) * toUnit - footerSize.Height,
					e.MarginBounds.Width * toUnit, footerSize.Height);
				e.Graphics.DrawString(footerString, 
					footerFont,System.Drawing.Brushes.Black, footerRect, sf);
				e.Graphics.PageUnit = pageUnit;
			}
			catch(Exception exc)
			{
				// Errors are only written to the console, so printing or previewing goes on
				// without a dialog.
				Console.WriteLine(exc.Message);
			}
		}

		private void numOfCopies_ValueChanged(object sender, System.EventArgs e)
		{
			// A new copy count restarts the layout from the first image and reloads the pass
			// counter before the preview is rebuilt.
			m_nCurImage = 0;
			m_nCurCopy = 0;
			try
			{
				if(PrintDocument != null)
				{
					printPreview.Tag = printPreview.Document.PrinterSettings.Copies;
					printPreview.InvalidatePreview();
				}
			}
			catch(Exception exc)
			{
				MessageShower.ShowInformOK(exc.Message);
				
			}
		}

		private void printBtn_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(printPreview.Document != null)
				{
					// Resets cursors and passes so the printed run starts like a fresh preview,
					// then sends the document to the printer.
					m_nCurImage = 0;
					m_nCurCopy = 0;
					printPreview.Tag = printPreview.Document.PrinterSettings.Copies;
					printPreview.Document.DocumentName = Localizer.Instance.GetString(XmlNodes.DefaultPrintDocumentName);
					// Mono's preview leaves its preview controller on the document; print to the printer.
					printPreview.Document.PrintController = new StandardPrintController();
					printPreview.Document.Print();
				}
			}
			catch(Exception exc)
			{
				MessageShower.ShowInformOK(exc.Message);
				
			}
		}

		private void templatesView_ItemClick(object sender, 
			GroupsView.ItemClickEventArgs args)
		{
			// Template widths and heights are parallel lists in item order; a missing entry gives
			// 100 (10 mm). With two widths, item 2 gets width 100.
			object[] templatesWidth = m_localizer.GetSequentialAttributes(
				XmlNodes.PrintTemplatesNode,
				XmlAttributes.SizeWidth
				);
			object[] templatesHeight = m_localizer.GetSequentialAttributes(
				XmlNodes.PrintTemplatesNode,
				XmlAttributes.SizeHeight
				);
			System.Drawing.Size size = System.Drawing.Size.Empty;
			try
			{
				if(args.ItemIndex < templatesWidth.Length)
				{
					size.Width = Convert.ToInt32(templatesWidth[args.ItemIndex]);
				}
				else
				{
					size.Width = 100;
				}
				if(args.ItemIndex < templatesHeight.Length)
				{
					size.Height = Convert.ToInt32(templatesHeight[args.ItemIndex]);
				}
				else
				{
					size.Height = 100;
				}
				// Goes through the setter, so the preview is rebuilt only when the size differs; a
				// failed number conversion leaves SelectedSize unchanged.
				SelectedSize = size;
			}
			catch(System.Exception exc)
			{
				Console.WriteLine(exc.Message);
			}
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizPrintTemplate));
			this.gradientPanel = new Bradanor.SA.Gui.GradientPanel();
			this.paperLabel = new Bradanor.SA.Gui.SkinLabel();
			this.printPreview = new Bradanor.SA.Print.HMPrintPreviewControl();
			this.numberLabel = new Bradanor.SA.Gui.SkinLabel();
			this.numOfCopies = new Bradanor.SA.Gui.SkinSpinEdit();
			this.templatesView = new Bradanor.SA.Gui.GroupsView();
			this.normalImageList = new System.Windows.Forms.ImageList(this.components);
			this.activeImageList = new System.Windows.Forms.ImageList(this.components);
			this.pressImageList = new System.Windows.Forms.ImageList(this.components);
			this.printBtn = new Bradanor.SA.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.curPageLabel = new Bradanor.SA.Gui.SkinLabel();
			this.curPage = new Bradanor.SA.Gui.SkinSpinEdit();
			((System.ComponentModel.ISupportInitialize)(this.paperLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numberLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.curPageLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(99)), ((System.Byte)(33)));
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.Size = new System.Drawing.Size(128, 10);
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.TabStop = false;
			// 
			// paperLabel
			// 
			this.paperLabel.BackColor = System.Drawing.Color.Transparent;
			this.paperLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.paperLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(99)), ((System.Byte)(33)));
			this.paperLabel.Location = new System.Drawing.Point(664, 464);
			this.paperLabel.Name = "paperLabel";
			this.paperLabel.Size = new System.Drawing.Size(272, 32);
			this.paperLabel.TabIndex = 6;
			this.paperLabel.Text = "Paper Size";
			this.paperLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// printPreview
			// 
			this.printPreview.AutoZoom = false;
			this.printPreview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.printPreview.Location = new System.Drawing.Point(152, 16);
			this.printPreview.Name = "printPreview";
			this.printPreview.Size = new System.Drawing.Size(800, 416);
			this.printPreview.StartPage = 0;
			this.printPreview.TabIndex = 5;
			// 
			// numberLabel
			// 
			this.numberLabel.BackColor = System.Drawing.Color.Transparent;
			this.numberLabel.Location = new System.Drawing.Point(224, 464);
			this.numberLabel.Name = "numberLabel";
			this.numberLabel.Size = new System.Drawing.Size(152, 48);
			this.numberLabel.TabIndex = 1;
			this.numberLabel.Text = "Number of copies";
			// 
			// numOfCopies
			// 
			this.numOfCopies.DownSkin = ((System.Drawing.Image)(resources.GetObject("numOfCopies.DownSkin")));
			this.numOfCopies.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.numOfCopies.LabelForeColor = System.Drawing.Color.FromArgb(((System.Byte)(74)), ((System.Byte)(96)), ((System.Byte)(35)));
			this.numOfCopies.Location = new System.Drawing.Point(368, 472);
			this.numOfCopies.MaxValue = 100;
			this.numOfCopies.MinValue = 1;
			this.numOfCopies.Name = "numOfCopies";
			this.numOfCopies.Size = new System.Drawing.Size(80, 24);
			this.numOfCopies.TabIndex = 2;
			this.numOfCopies.UpSkin = ((System.Drawing.Image)(resources.GetObject("numOfCopies.UpSkin")));
			this.numOfCopies.Value = 1;
			this.numOfCopies.ValueChanged += new Bradanor.SA.Gui.SkinSpinEdit.ValueChangedHandler(this.numOfCopies_ValueChanged);
			this.numOfCopies.MouseLeave += new System.EventHandler(this.numOfCopies_MouseLeave);
			this.numOfCopies.MouseDown += new System.Windows.Forms.MouseEventHandler(this.numOfCopies_MouseDown);
			this.numOfCopies.MouseEnter += new System.EventHandler(this.numOfCopies_MouseEnter);
			// 
			// templatesView
			// 
			this.templatesView.FirstVisibleRow = 0;
			this.templatesView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.templatesView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(99)), ((System.Byte)(33)));
			this.templatesView.NormalImageList = this.normalImageList;
			this.templatesView.Location = new System.Drawing.Point(8, 8);
			this.templatesView.Name = "templatesView";
			this.templatesView.TextAlign = Bradanor.SA.Gui.GroupsView.IconTextAlignment.IconTextAlignTop;
			this.templatesView.TransparentAlpha = 100;
			this.templatesView.UseTransparency = false;
			this.templatesView.ItemClick += new Bradanor.SA.Gui.GroupsView.ItemClickEventHandler(this.templatesView_ItemClick);
			// 
			// normalImageList
			// 
			this.normalImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.normalImageList.ImageSize = new System.Drawing.Size(32, 32);
			this.normalImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("normalImageList.ImageStream")));
			this.normalImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// activeImageList
			// 
			this.activeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.activeImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.activeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("activeImageList.ImageStream")));
			this.activeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pressImageList
			// 
			this.pressImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.pressImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.pressImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("pressImageList.ImageStream")));
			this.pressImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// printBtn
			// 
			this.printBtn.BackColor = System.Drawing.Color.Transparent;
			this.printBtn.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((System.Byte)(204)));
			this.printBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(74)), ((System.Byte)(96)), ((System.Byte)(35)));
			this.printBtn.Location = new System.Drawing.Point(472, 464);
			this.printBtn.Name = "printBtn";
			this.printBtn.Size = new System.Drawing.Size(176, 38);
			this.printBtn.TabIndex = 4;
			this.printBtn.Text = "Print";
			this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 5000;
			this.toolTip.InitialDelay = 500;
			this.toolTip.ReshowDelay = 100;
			// 
			// curPageLabel
			// 
			this.curPageLabel.BackColor = System.Drawing.Color.Transparent;
			this.curPageLabel.Location = new System.Drawing.Point(800, 464);
			this.curPageLabel.Name = "curPageLabel";
			this.curPageLabel.RightAligned = true;
			this.curPageLabel.Size = new System.Drawing.Size(152, 48);
			this.curPageLabel.TabIndex = 7;
			this.curPageLabel.Text = "Current page:";
			this.curPageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// curPage
			// 
			this.curPage.DownSkin = ((System.Drawing.Image)(resources.GetObject("curPage.DownSkin")));
			this.curPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.curPage.LabelForeColor = System.Drawing.Color.FromArgb(((System.Byte)(74)), ((System.Byte)(96)), ((System.Byte)(35)));
			this.curPage.Location = new System.Drawing.Point(648, 472);
			this.curPage.MaxValue = 100;
			this.curPage.MinValue = 1;
			this.curPage.Name = "curPage";
			this.curPage.Size = new System.Drawing.Size(80, 24);
			this.curPage.TabIndex = 8;
			this.curPage.UpSkin = ((System.Drawing.Image)(resources.GetObject("curPage.UpSkin")));
			this.curPage.Value = 1;
			this.curPage.ValueChanged += new Bradanor.SA.Gui.SkinSpinEdit.ValueChangedHandler(this.curPage_ValueChanged);
			// 
			// WizPrintTemplate
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.curPage);
			this.Controls.Add(this.curPageLabel);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.templatesView);
			this.Controls.Add(this.printBtn);
			this.Controls.Add(this.numOfCopies);
			this.Controls.Add(this.numberLabel);
			this.Controls.Add(this.printPreview);
			this.Controls.Add(this.paperLabel);
			this.Name = "WizPrintTemplate";
			this.Size = new System.Drawing.Size(968, 512);
			((System.ComponentModel.ISupportInitialize)(this.paperLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numberLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.curPageLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion 

		#region Overrides
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground (pe);
			// Without an image, the default fill is the whole background; otherwise the image is
			// tiled, mirrored, over the display area.
			if(BackgroundImage == null)
			{
				base.OnPaintBackground(pe);
				return;
			}
			using(TextureBrush tb = new TextureBrush(
					  BackgroundImage,
					  System.Drawing.Drawing2D.WrapMode.TileFlipXY))
			{
				pe.Graphics.FillRectangle(tb, DisplayRectangle);
			}
		}
		#endregion 
		#region ILocalizable Members

		/// <param name="localizer">selected localizer object</param>
		public void Localize(Localizer localizer)
		{
			try
			{
				if(localizer == null) return;
				m_localizer = localizer;
				// The chained assignment gives the panel, the page and the template list the same
				// host background, three parents up.
				gradientPanel.TextureImage = 
					BackgroundImage =
					templatesView.BackgroundImage = Parent.Parent.Parent.BackgroundImage;
				
				HMListView.SkinGroups imageSkin = new HMListView.SkinGroups();
				imageSkin.NormalImage = localizer.GetImage(XmlNodes.PrintTopNormalButton, 
					XmlAttributes.SelectActive);
				imageSkin.ActiveImage = localizer.GetImage(XmlNodes.PrintTopNormalButton, 
					XmlAttributes.SelectHighlighted);
				imageSkin.PressedImage = localizer.GetImage(XmlNodes.PrintTopNormalButton, 
					XmlAttributes.SelectPressed);
				templatesView.UpButtonSkinGroup = imageSkin;
				imageSkin.NormalImage = localizer.GetImage(XmlNodes.PrintBottomNormalButton, 
					XmlAttributes.SelectActive);
				imageSkin.ActiveImage = localizer.GetImage(XmlNodes.PrintBottomNormalButton, 
					XmlAttributes.SelectHighlighted);
				imageSkin.PressedImage = localizer.GetImage(XmlNodes.PrintBottomNormalButton, 
					XmlAttributes.SelectPressed);
				templatesView.DownButtonSkinGroup = imageSkin;
				printBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintWizardPrintButton);
				printBtn.ActiveSkin = 
					localizer.GetImage(XmlNodes.PrintWizardPrintButton, XmlAttributes.SelectHighlighted);
				printBtn.PressedSkin = 
					localizer.GetImage(XmlNodes.PrintWizardPrintButton, XmlAttributes.SelectPressed);
				printBtn.Text = localizer.GetString(XmlNodes.PrintWizardPrintButton);

				numOfCopies.upBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintTopNormalButton);
				numOfCopies.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintTopNormalButton, XmlAttributes.SelectHighlighted);
				numOfCopies.upBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintTopNormalButton, XmlAttributes.SelectPressed);

				numOfCopies.downBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintBottomNormalButton);
				numOfCopies.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintBottomNormalButton, XmlAttributes.SelectHighlighted);
				numOfCopies.downBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintBottomNormalButton, XmlAttributes.SelectPressed);
				
				curPage.upBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintTopNormalButton);
				curPage.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintTopNormalButton, XmlAttributes.SelectHighlighted);
				curPage.upBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintTopNormalButton, XmlAttributes.SelectPressed);

				curPage.downBtn.NormalSkin = localizer.GetImage(XmlNodes.PrintBottomNormalButton);
				curPage.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.PrintBottomNormalButton, XmlAttributes.SelectHighlighted);
				curPage.downBtn.PressedSkin = localizer.GetImage(XmlNodes.PrintBottomNormalButton, XmlAttributes.SelectPressed);

				// The list is rebuilt from the localizer's template names, so calling Localize
				// again does not duplicate items.
				templatesView.ClearItems();
				object[] templatesNames = localizer.GetSequentialAttributes(
					XmlNodes.PrintTemplatesNode,
					XmlAttributes.NameString
					);

				// The three image lists are refilled. The normal image is required: without it the
				// method returns before items and labels are set.
				normalImageList.Images.Clear();
				activeImageList.Images.Clear();
				pressImageList.Images.Clear();
				Image image = localizer.GetImage(XmlNodes.PrintRelatedView, 
					XmlAttributes.SelectHighlighted);
				if(image != null)
				{
					activeImageList.ImageSize = image.Size;
					activeImageList.Images.Add(image);
				}
				image = localizer.GetImage(XmlNodes.PrintRelatedView, 
					XmlAttributes.SelectPressed);
				if(image != null)
				{
					pressImageList.ImageSize = image.Size;
					pressImageList.Images.Add(image);
				}
				image = localizer.GetImage(XmlNodes.PrintRelatedView, 
					XmlAttributes.SelectActive);
				if(image != null)
				{
					normalImageList.ImageSize = image.Size;
					normalImageList.Images.Add(image);
				}
				else return;
				templatesView.Font = localizer.GetFont(XmlNodes.PrintTemplateSkin);
				templatesView.ForeColor = localizer.GetColor(XmlNodes.PrintTemplateSkin,
					XmlAttributes.FontColor);
				// Every template item uses image index 0 (the single normal image) and takes that
				// image's size.
				foreach(object text in templatesNames)
				{
					GroupsItem item = new GroupsItem();
					item.Text = text.ToString();
					templatesView.ItemSize = image.Size;
					item.Size = image.Size;
					item.ForeColor = localizer.GetColor(
						XmlNodes.PrintTemplateTextAreaSkin,
						XmlAttributes.FontColor);
					item.Font = localizer.GetFont(
						XmlNodes.PrintTemplateTextAreaSkin);
					item.ImageIndex = 0;
					templatesView.AddItem(item);
				}
				templatesView.Text = localizer.GetString(XmlNodes.PrintWizardPrintTemplate);
				numberLabel.Text = localizer.GetString(XmlNodes.PrintNumberOfCopies);
				paperLabel.Text = localizer.GetString(XmlNodes.PinterPaperSizeLabel);
				curPageLabel.Text = localizer.GetString(XmlNodes.PrintOptionCurrentPage);
				toolTip.SetToolTip(printBtn, localizer.GetHint(XmlNodes.PrintWizardPrintButton));
			}
			catch(System.Exception exc)
			{
				Console.WriteLine(exc.Message);
			}			
		}

		#endregion

		#region IWizardPage Members

		/// <summary>
		/// Method is invoked when 'Next' button is pressed
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		/// <returns>enum value</returns>
		public int OnWizardNext(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Method is invoked when 'Back' button is pressed
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		/// <returns>enum value</returns>
		public int OnWizardBack(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Method is invoked when page has been selected
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		public void OnPageSetActive(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			// The options page is found by index in the sheet; its document is used only when its
			// printer settings are valid.
			WizPrintOptionsPage optionsPage = wizSheet.Pages[(int)PrintWizardPages.Options] as WizPrintOptionsPage;
			try
			{
				// Zoom is switched off while the document and images change and turned on again at
				// the end.
				printPreview.AutoZoom = false;
				if(optionsPage.PrintDocument.PrinterSettings.IsValid)
				{
					PrintDocument = optionsPage.PrintDocument;
				}
				else
				{
					// Passing null unhooks the old document and clears the preview when printers
					// are installed.
					PrintDocument = null;
				}

				// This also sets whether template items can be picked, so it runs on each
				// activation.
				DrawImages = optionsPage.DrawImages;
				
				m_nCurImage = 0;
				m_nCurCopy = 0;
				// Restarts cursors and passes so that the preview shows the new options from the
				// first image.
				if(PrintDocument != null)
				{
					printPreview.Tag = printPreview.Document.PrinterSettings.Copies;
					printPreview.InvalidatePreview();
				}
				printPreview.AutoZoom = true;
			}
			catch(Exception exc)
			{
				MessageShower.ShowWarningOK(exc.Message);
			}
		}

		/// <summary>
		/// Method is invoked when 'Finish' button is pressed
		/// </summary>
		/// <param name="wizSheet">Hosting wizard sheet</param>
		/// <returns>enum value</returns>
		public int OnWizardFinish(Bradanor.SA.Core.IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion

		private void numOfCopies_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A mouse press hides any hint shown by a host form that can show hints.
			Form form = FindForm();
			if(form != null && form is IActionNotify)
			{
				((IActionNotify)form).HideHint();
				
			}

		}

		private void numOfCopies_MouseEnter(object sender, System.EventArgs e)
		{
			Form form = FindForm();
			if(form != null && form is IActionNotify)
			{
				// GetToolTip returns an empty string when no tip is set, so no hint is shown then.
				string text = toolTip.GetToolTip(sender as Control);
				if(text.Trim().Length != 0)
				{
					((IActionNotify)form).ShowHint(text);
				}				
			}
		}

		private void numOfCopies_MouseLeave(object sender, System.EventArgs e)
		{
			// Leaving the spinner removes the hint shown on mouse enter.
			Form form = FindForm();
			if(form != null && form is IActionNotify)
			{
				((IActionNotify)form).HideHint();
			}
		}
	}
}
