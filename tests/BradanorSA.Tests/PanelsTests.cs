using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Bradanor.SA.MarshalDialogs;
using Bradanor.SA.Panels;
using Bradanor.SA.Print;
using Xunit;

/// <summary>
/// The panels on a form as SAWnd builds them: the work area beside an AnimationPanel that holds
/// the panels, each localised with the program's localizer. Modal boxes and file dialogs are
/// answered as a user would, by a timer that runs inside their modal loop.
/// </summary>
public class PanelsTests : IDisposable
{
	readonly string[] hostArgs;
	readonly string AppDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
	readonly Form form = new Form();
	readonly WorkArea workArea = new WorkArea();
	readonly AnimationPanel panels = new AnimationPanel();
	readonly Localizer localizer;
	readonly OptionsPanel optionsPanel;

	public PanelsTests()
	{
		hostArgs = CommandLine.Set();
		Localizer prefs = new Localizer(AppDir + "\\Data\\preferences.dat");
		object file = prefs.GetAttribute(XmlNodes.CONTMT_LocalizationFileName, XmlAttributes.General_Value);
		localizer = new Localizer(AppDir + "\\" + file);
		Localizer.Instance = localizer;
		new Bradanor.SA.Tools.ToolsManager();
		form.ClientSize = new Size(1000, 720);
		panels.SetBounds(0, 0, 232, 720);
		workArea.SetBounds(240, 0, 760, 720);
		form.Controls.Add(panels);
		form.Controls.Add(workArea);
		form.Show();
		workArea.Localize(localizer);
		// Every other panel reads OptionsPanel.Instance, so SAWnd always has one.
		optionsPanel = (OptionsPanel)Add(new OptionsPanel(workArea));
		optionsPanel.Visible = false;
	}

	public void Dispose()
	{
		form.Dispose();
		CommandLine.Restore(hostArgs);
		// The panels leave many fonts to the finalizer; libgdiplus can free a font twice when the
		// finalizer thread deletes fonts while the next test makes new ones, so they go here.
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}

	Control Add(Control panel)
	{
		panels.Controls.Add(panel);
		panel.Dock = DockStyle.Fill;
		((ILocalizable)panel).Localize(localizer);
		return panel;
	}

	static T Find<T>(Control root, string name) where T : Control
	{
		return (T)root.Controls.Find(name, true)[0];
	}

	static void Click(Control root, string button)
	{
		Find<SkinButton>(root, button).InvokeClick();
	}

	static Bitmap Picture(Color color)
	{
		Bitmap bmp = new Bitmap(120, 160);
		using (Graphics g = Graphics.FromImage(bmp))
			g.Clear(color);
		return bmp;
	}

	static Func<Form, bool> FileDialogAnswer(string path, int typeIndex)
	{
		return delegate(Form f)
		{
			if (!(f is ExFileDialog))
				return false;
			if (typeIndex >= 0)
				Find<ComboBox>(f, "fileTypeCombo").SelectedIndex = typeIndex;
			Find<TextBox>(f, "fileNameBox").Text = path;
			Find<Button>(f, "okBtn").PerformClick();
			return true;
		};
	}

	/// <summary>
	/// Answers each message box with the button of the given text and records its text, and hands
	/// the first other modal dialog to the given answer.
	/// </summary>
	internal sealed class User : IDisposable
	{
		readonly Timer timer = new Timer();
		readonly string button;
		Func<Form, bool> dialog;
		public readonly List<string> Boxes = new List<string>();

		public User(string button, Func<Form, bool> dialog)
		{
			this.button = button;
			this.dialog = dialog;
			timer.Interval = 50;
			timer.Tick += Tick;
			timer.Start();
		}

		public bool DialogAnswered
		{
			get { return dialog == null; }
		}

		void Tick(object sender, EventArgs e)
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (!f.Visible)
					continue;
				if (f.GetType().Name == "MessageBoxForm")
				{
					// Mono's box keeps its text in a field; the caption is the product name.
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					Boxes.Add(text != null ? (string)text.GetValue(f) : f.Text);
					f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
					return;
				}
				if (dialog != null && f.Modal && dialog(f))
				{
					dialog = null;
					return;
				}
			}
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}

	[Fact]
	public void NewProjectSavesTheChangesWhenAskedAndClearsTheWorkArea()
	{
		Control project = Add(new ProjectPanel(workArea));
		string file = Path.Combine(Path.GetTempPath(), "panels-new.hpr");
		File.Delete(file);
		workArea.AddLayer(Picture(Color.Red));
		using (User user = new User("Yes", FileDialogAnswer(file, -1)))
		{
			Click(project, "createBtn");
			Assert.Equal(new[] { localizer.GetString(XmlNodes.saveWarning) }, user.Boxes);
			Assert.True(user.DialogAnswered);
		}
		Assert.True(File.Exists(file));
		Assert.False(workArea.HasLayers);
	}

	[Fact]
	public void SaveAsWritesAProjectThatOpenLoadsBack()
	{
		Control project = Add(new ProjectPanel(workArea));
		string file = Path.Combine(Path.GetTempPath(), "panels-test.hpr");
		File.Delete(file);
		workArea.AddLayer(Picture(Color.Red));
		workArea.AddLayer(Picture(Color.Blue));
		// /proc takes no new files: the failed save is reported.
		using (User user = new User("OK", FileDialogAnswer("/proc/panels-test.hpr", -1)))
		{
			Click(project, "saveAsBtn");
			Assert.Equal(new[] { localizer.GetString(XmlNodes.saveProjectError) }, user.Boxes);
		}
		using (User user = new User("OK", FileDialogAnswer(file, -1)))
		{
			Click(project, "saveAsBtn");
			Assert.True(user.DialogAnswered);
			Assert.Empty(user.Boxes);
		}
		Assert.True(File.Exists(file));
		workArea.NewProject();
		Assert.False(workArea.HasLayers);
		using (User user = new User("OK", FileDialogAnswer(file, -1)))
		{
			Click(project, "openBtn");
			Assert.True(user.DialogAnswered);
			Assert.Empty(user.Boxes);
		}
		Assert.Equal(2, workArea.Layers.Count);
		Assert.Equal(file, workArea.ProjectFileName);
	}

	[Fact]
	public void ExportWritesTheFlatImageInTheChosenFormat()
	{
		Control project = Add(new ProjectPanel(workArea));
		string file = Path.Combine(Path.GetTempPath(), "panels-export.bmp");
		File.Delete(file);
		string missing = Path.Combine(Path.GetTempPath(), "panels-missing", "export.bmp");
		workArea.AddLayer(Picture(Color.Red));
		// The fifth type of the flat image filter is BMP, flattened on white. A name in a missing
		// folder is refused with a message (answered by a second timer, as Mono does not re-enter
		// a busy one) and the dialog stays open for the next name.
		using (User box = new User("OK", null))
		using (User user = new User("OK", f => FileDialogAnswer(missing, 4)(f) && f.DialogResult == DialogResult.None && FileDialogAnswer(file, 4)(f)))
		{
			Click(project, "exportToFileBtn");
			Assert.Equal(new[] { Path.GetDirectoryName(missing) + "\nFolder not found." }, box.Boxes);
		}
		Assert.False(File.Exists(missing));
		using (Image image = Image.FromFile(file))
		{
			Assert.Equal(ImageFormat.Bmp, image.RawFormat);
			Assert.Equal(workArea.CreateFlatImage().Size, image.Size);
		}
	}

	[Fact]
	public void ScannerImportShowsTheFullVersionNotice()
	{
		Control project = Add(new ProjectPanel(workArea));
		// No TWAIN device: the scanner button is off, and its action is only the notice.
		Assert.False(Find<SkinButton>(project, "importFromTWAINBtn").Enabled);
		using (User user = new User("OK", null))
		{
			Click(project, "importFromTWAINBtn");
			Assert.Equal(new[] { localizer.GetString(XmlNodes.demoVersion) }, user.Boxes);
		}
		Assert.False(workArea.HasLayers);
	}

	[Fact]
	public void GroupsShowsTheStylesOfACategoryAndApplyingOneAddsItsParts()
	{
		Control groups = Add(new GroupsPanel(workArea));
		workArea.AddLayer(Picture(Color.Beige));
		Click(groups, "businessBtn");
		ThumbView thumbs = Find<ThumbView>(groups, "thumbView");
		Stopwatch wait = Stopwatch.StartNew();
		while (thumbs.ThumbsCount < 2 && wait.ElapsedMilliseconds < 10000)
			Application.DoEvents();
		Assert.Equal(2, thumbs.ThumbsCount);

		// Advanced: the filter matches a style by its parts' .hmp headers. Female hair leaves
		// "Business Lady" (bob.hmp) and hides "Business Man" (short.hmp, male); adding glasses
		// (type 5, bit 16 of the dialog's mask) brings him back by his frames.hmp.
		Click(groups, "applyFilterBtn");
		Bradanor.SA.Tools.PartInfoDlg filter = form.OwnedForms.OfType<Bradanor.SA.Tools.PartInfoDlg>().Single();
		CheckComboBox type = Find<CheckComboBox>(filter, "comboType");
		Pick(type, 1);
		Pick(Find<CheckComboBox>(filter, "comboSubType0"), 1);
		Assert.Equal(new[] { true, false }, Shown(thumbs));
		Pick(type, 5);
		Assert.Equal(new[] { true, true }, Shown(thumbs));
		Click(filter, "cancelBtn");
		Assert.Equal(0, thumbs.Filter.type);

		// The style "Business Lady" is female (templates_info) and has a hair and a glasses part.
		ThumbItem first = thumbs.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>())
			.OfType<ThumbItem>().First(t => thumbs.GetItemIndex(t) == 0);
		using (User user = new User("OK", null))
			ClickItem(first);
		Assert.Equal(3, workArea.Layers.Count);
		Assert.Equal(2, workArea.Layers.Cast<Layer>().Count(l => !l.PartInfo.IsUndefined()));
		// A part is opaque inside, so the eyedropper picks the colour seen there and the brush
		// paints it back unchanged.
		foreach (Layer part in workArea.Layers.Cast<Layer>().Where(l => !l.PartInfo.IsUndefined()))
			Assert.Equal(255, ((Bitmap)part.PaintImage).GetPixel(part.PaintImage.Width / 2, part.PaintImage.Height / 2).A);
	}

	/// <summary>
	/// Ticks item index of an open list as a click does: the list opens on the selected item, which
	/// it draws highlighted, and the button-down reaches the box's message filter.
	/// </summary>
	static void Pick(CheckComboBox combo, int index)
	{
		combo.SelectedIndex = index;
		combo.DroppedDown = true;
		Stopwatch wait = Stopwatch.StartNew();
		while (combo.DropSelectedIndex != index && wait.ElapsedMilliseconds < 5000)
			Application.DoEvents();
		Message down = Message.Create(combo.Handle, 0x0201, IntPtr.Zero, (IntPtr)(((combo.Height + 8) << 16) | 10));
		Assert.True(combo.PreFilterMessage(ref down));
		combo.DroppedDown = false;
		Application.DoEvents();
	}

	static bool[] Shown(ThumbView thumbs)
	{
		return thumbs.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<ThumbItem>())
			.OrderBy(t => thumbs.GetItemIndex(t)).Select(t => t.Parent.Visible).ToArray();
	}

	static void ClickItem(Control item)
	{
		typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(item, new object[] { EventArgs.Empty });
	}

	[Fact]
	public void OptionsSavesAPreferenceToPreferencesDatAndReadsItBack()
	{
		string prefs = AppDir + "/Data/preferences.dat";
		string original = File.ReadAllText(prefs);
		try
		{
			optionsPanel.Visible = true;
			CheckBox snapshots = Find<CheckBox>(optionsPanel, "saveWithSnapshots");
			bool chosen = !snapshots.Checked;
			snapshots.Checked = chosen;
			optionsPanel.Visible = false;
			XmlDocument doc = new XmlDocument();
			doc.Load(prefs);
			Assert.Equal(chosen ? "Enable" : "Disable",
				doc.GetElementsByTagName("SaveWithSnapshots")[0].Attributes["Status"].Value);

			snapshots.Checked = !chosen;
			optionsPanel.Visible = true;
			Assert.Equal(chosen, snapshots.Checked);
			Assert.Equal(chosen, optionsPanel.SaveWithSnapshotFlag);
		}
		finally
		{
			File.WriteAllText(prefs, original);
		}
	}

	[Fact]
	public void AssistantHasItsEightPagesInOrderAndLocalisesThem()
	{
		using (User user = new User("OK", null))
		{
			AssistantPanel assistant = (AssistantPanel)Add(new AssistantPanel(workArea));
			Assert.Empty(user.Boxes);
			System.Type[] order = { typeof(WizAssisStart), typeof(WizAssisPicture), typeof(WizAssisEyesLips),
				typeof(WizAssisSex), typeof(WizAssisStyleType), typeof(WizAssisHairType),
				typeof(WizAssisFaceType), typeof(WizAssisFinish) };
			Assert.Equal(order, assistant.Pages.Cast<object>().Select(p => p.GetType()));
			Assert.Equal(localizer.GetString(XmlNodes.AssisStartPageHeader),
				Find<Control>((Control)assistant.Pages[0], "headerLabel").Text);
		}
	}

	[Fact]
	public void PrintWizardPreviewsTheCurrentImageAndPrintsTwoCopiesToPdf()
	{
		string pdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
		Directory.CreateDirectory(pdfDir);
		DateTime start = DateTime.Now.AddSeconds(-1);
		Control print = Add(new PrintPanel(workArea));
		workArea.AddLayer(Picture(Color.Red));
		print.Visible = true;
		// Page setup is left with OK on the way, as a user may; the page must still print.
		using (User user = new User("OK", f => { ((Button)f.AcceptButton).PerformClick(); return true; }))
		{
			Click(print, "nextBtn");
			Click(print, "prnOptionsBtn");
			Assert.True(user.DialogAnswered);
			// The folder mode with an emptied folder box lists nothing, and the page goes on.
			Find<TextBox>(print, "catalogTextBox").Text = "";
			Find<RadioButton>(print, "selCatalogBtn").Checked = true;
			Find<RadioButton>(print, "curImageBtn").Checked = true;
			Click(print, "nextBtn");
			WizPrintTemplate template = Find<WizPrintTemplate>(print, "wizPrintTemplatePage");
			form.Refresh();
			Application.DoEvents();
			Assert.True(template.PagesCount > 0);
			// The page has the room it was laid out for, so its Print button is on it.
			Assert.True(template.ClientRectangle.Contains(Find<SkinButton>(template, "printBtn").Bounds));
			// Without a chosen template each copy has a page of its own, so two copies print two pages.
			Find<SkinSpinEdit>(template, "numOfCopies").Value = 2;
			Click(print, "printBtn");
			Assert.Empty(user.Boxes);
		}
		AssertRedPages(pdfDir, start, 2);
	}

	[Fact]
	public void PrintTemplateFillsAPageWithCopiesRowByRowAndGoesOnToTheNext()
	{
		Control print = Add(new PrintPanel(workArea));
		workArea.AddLayer(Picture(Color.Red));
		print.Visible = true;
		Click(print, "nextBtn");
		Click(print, "nextBtn");
		WizPrintTemplate template = Find<WizPrintTemplate>(print, "wizPrintTemplatePage");
		GroupsItem[] items = Find<GroupsView>(template, "templatesView").Controls.OfType<GroupsItem>().ToArray();
		// Each template's name fits in its item, so the names stand apart.
		Assert.All(items, item => Assert.True(TextRenderer.MeasureText(item.Text, item.Font).Width <= item.Width));
		GroupsItem passport = items[2];
		ClickItem(passport);
		// The passport template is 35 x 45 mm; a page takes as many whole rows and columns of it
		// as fit in the margins.
		PageSettings page = template.PrintDocument.DefaultPageSettings;
		Size cell = PrinterUnitConvert.Convert(new Size(350, 450), PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
		int perPage = (page.PaperSize.Width - page.Margins.Left - page.Margins.Right) / cell.Width *
			((page.PaperSize.Height - page.Margins.Top - page.Margins.Bottom) / cell.Height);
		SkinSpinEdit copies = Find<SkinSpinEdit>(template, "numOfCopies");
		foreach (int n in new[] { perPage, perPage + 1, 2 * perPage + 1 })
		{
			copies.Value = n;
			template.Refresh();
			Application.DoEvents();
			Assert.Equal((n + perPage - 1) / perPage, template.PagesCount);
		}
	}

	[Fact]
	public void InstallPrinterFailsOnItsWorkerThreadWithoutEndingTheProgram()
	{
		Control print = Add(new PrintPanel(workArea));
		print.Visible = true;
		Click(print, "nextBtn");
		// rundll32 exists only on Windows; the worker then lists the installed printers again.
		ComboBox printers = Find<ComboBox>(print, "printersCombo");
		bool listedAgain = false;
		printers.SelectedIndexChanged += delegate { listedAgain |= printers.SelectedIndex >= 0; };
		Click(print, "prnInstallBtn");
		Stopwatch wait = Stopwatch.StartNew();
		while (!listedAgain && wait.ElapsedMilliseconds < 10000)
			Application.DoEvents();
		Assert.True(listedAgain);
		Assert.Equal("PDF", printers.SelectedItem);
	}

	static void AssertRedPages(string pdfDir, DateTime start, int pages)
	{
		// cups-pdf writes the job into ~/PDF; it can be read once pdftoppm renders its last page.
		string png = Path.Combine(Path.GetTempPath(), "panels-print");
		for (int n = 1; n <= pages; n++)
			File.Delete(png + "-" + n + ".png");
		Stopwatch wait = Stopwatch.StartNew();
		string pdf = null;
		while (!File.Exists(png + "-" + pages + ".png") && wait.ElapsedMilliseconds < 20000)
		{
			System.Threading.Thread.Sleep(200);
			pdf = Directory.GetFiles(pdfDir, "*.pdf").FirstOrDefault(f => File.GetLastWriteTime(f) > start);
			if (pdf != null)
				Process.Start("pdftoppm", "-png -r 20 \"" + pdf + "\" " + png).WaitForExit();
		}
		// The footer is printed as text under the image.
		ProcessStartInfo text = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false };
		Assert.Contains(Localizer.Instance.GetString(XmlNodes.FooterForPrintString), Process.Start(text).StandardOutput.ReadToEnd());
		// Every page is laid out as the first: the red image has the same place and size.
		Rectangle first = Rectangle.Empty;
		for (int n = 1; n <= pages; n++)
			using (Bitmap page = new Bitmap(png + "-" + n + ".png"))
			{
				int red = 0;
				Rectangle box = Rectangle.Empty;
				for (int y = 0; y < page.Height; y++)
					for (int x = 0; x < page.Width; x++)
					{
						Color c = page.GetPixel(x, y);
						if (c.R > 200 && c.G < 60 && c.B < 60)
						{
							red++;
							box = box.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(box, new Rectangle(x, y, 1, 1));
						}
					}
				Assert.True(red > page.Width * page.Height / 20);
				if (n == 1)
					first = box;
				Assert.Equal(first, box);
			}
	}
}
