using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bradanor.SA.IO;
using Xunit;

// Runs code with the command line of a real start, so that Application.ExecutablePath names the
// program in the test's output folder (where Data\ is copied), and puts the host's line back.
public static class ProgramPath
{
	public static void Run(Action<string> job)
	{
		string[] host = CommandLine.Set();
		try
		{
			job(Path.GetDirectoryName(Application.ExecutablePath));
		}
		finally
		{
			CommandLine.Restore(host);
		}
	}
}

public class DataTests
{
	[Fact]
	public void ShippedLocalization_GivesTextsFontsColoursAndImagesForWindowPanelAndDialog()
	{
		ProgramPath.Run(delegate(string programDir)
		{
			// As SAWnd: preferences.dat names the localization file, relative to the program folder.
			Localizer prefs = new Localizer(programDir + "\\Data\\preferences.dat");
			object fileName = prefs.GetAttribute(XmlNodes.CONTMT_LocalizationFileName, XmlAttributes.General_Value);
			Localizer localizer = new Localizer(programDir + "\\" + fileName);
			Localizer.Instance = localizer;

			// Main window: toolbar font, colour, and each button's caption, hint and image.
			Assert.Equal(8.25f, localizer.GetFont(XmlNodes.CONTMT_HMToolBar).Size);
			Assert.Equal(Color.FromArgb(0, 0, 0), localizer.GetColor(XmlNodes.CONTMT_HMToolBar, XmlAttributes.CONTMT_FontColor));
			for (XmlNodes nd = XmlNodes.BTOB_AssistantButton; nd <= XmlNodes.Exit_Button; nd++)
			{
				Assert.NotEqual("", localizer.GetString(nd));
				Assert.NotEqual("", localizer.GetHint(nd));
				Assert.NotNull(localizer.GetImage(nd, XmlAttributes.BTOB_NormalImage));
			}
			Assert.NotNull(localizer.GetIcon(XmlNodes.CONTMT_AppIcon));

			// A panel (options) and a dialog (colour picker).
			Assert.Equal("Hint interval", localizer.GetString(XmlNodes.HintInterval));
			Assert.NotNull(localizer.GetImage(XmlNodes.UpBtn, XmlAttributes.ActiveSkin));
			Assert.Equal("OK", localizer.GetHint(XmlNodes.okBtn));
			Assert.NotNull(localizer.GetImage(XmlNodes.addCustomBtn, XmlAttributes.activeImage));

			Assert.Equal("Help file x.html not found.", string.Format(localizer.GetString(XmlNodes.CONTMT_HelpFileNotFound), "x.html"));
		});
	}
}
