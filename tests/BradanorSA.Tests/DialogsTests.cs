using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.IO;
using Bradanor.SA.MarshalDialogs;
using Bradanor.SA.Tools;
using Mono.Data.Sqlite;
using Xunit;

namespace BradanorSA.Tests
{
	/// <summary>
	/// The part information dialog: the part is saved to its catalogue through the save dialog and
	/// its row is written to Data/PartsInfo/parts_info.mdb (the output folder's copy).
	/// </summary>
	public class DialogsTests
	{
		/// <summary>
		/// Runs the job as the started program (ProgramPath) with its localizer, as SAWnd sets it up.
		/// </summary>
		private static void AsProgram(Action job)
		{
			ProgramPath.Run(delegate(string programDir)
			{
				Localizer prefs = new Localizer(programDir + "\\Data\\preferences.dat");
				object fileName = prefs.GetAttribute(XmlNodes.CONTMT_LocalizationFileName, XmlAttributes.General_Value);
				Localizer.Instance = new Localizer(programDir + "\\" + fileName);
				job();
			});
		}

		private static string ProgramDir
		{
			get { return Path.GetDirectoryName(Application.ExecutablePath); }
		}

		[Fact]
		public void EditedPartIsSavedToItsCatalogueAndItsRowWrittenThenUpdated()
		{
			AsProgram(delegate
			{
				const string name = "dialogs_test_hair";
				string hmp = PrepareCatalogue("Data/Parts/HairsFemale", name);
				WorkArea workArea = NewWorkAreaWithLayer(name);

				// The user picks hair, female and the second type, presses OK, agrees to save the
				// part into its catalogue and keeps the suggested name in the save dialog.
				PartInfoDlg dlg = ShowPartInfo(workArea, 1, 1, 2);
				Timer user = Answer();
				Click(dlg, "okBtn");
				user.Stop();

				Assert.False(dlg.Visible);
				Assert.True(File.Exists(hmp));
				Assert.Equal("1 1 1 2", Row(name));

				// Opened again as the program opens a part file.
				workArea.AddLayer(hmp, true);
				Assert.Equal(1, workArea.ActiveLayer.PartInfo.type);
				Assert.Equal(2, workArea.ActiveLayer.PartInfo.subtype[2]);

				// The part is in its catalogue now: OK updates the same row without asking.
				dlg = ShowPartInfo(workArea, 1, 1, 3);
				Click(dlg, "okBtn");
				Assert.Equal("1 1 1 3", Row(name));
				workArea.FindForm().Dispose();
			});
		}

		[Fact]
		public void RowTheDatabaseRejectsIsReportedAndTheDialogStillCloses()
		{
			AsProgram(delegate
			{
				// Beards have no columns in the dialog's INSERT, so Jet (and SQLite) refuse the row.
				const string name = "dialogs_test_beard";
				PrepareCatalogue("Data/Parts/Beards", name);
				WorkArea workArea = NewWorkAreaWithLayer(name);

				PartInfoDlg dlg = ShowPartInfo(workArea, 3, 0, 0);
				Timer user = Answer();
				Click(dlg, "okBtn");
				user.Stop();

				Assert.Equal(1, errorsShown);
				Assert.False(dlg.Visible);
				Assert.Equal("0   ", Row(name));
				workArea.FindForm().Dispose();
			});
		}

		private int errorsShown;

		private static string PrepareCatalogue(string catalogue, string name)
		{
			using (SqliteConnection conn = Open())
			{
				SqliteCommand cmd = new SqliteCommand("DELETE FROM parts_info WHERE file_name = ?", conn);
				cmd.Parameters.AddWithValue("@file_name", name);
				cmd.ExecuteNonQuery();
			}
			string dir = Path.Combine(ProgramDir, catalogue);
			Directory.CreateDirectory(dir);
			File.Delete(Path.Combine(dir, name + ".hmp"));
			return Path.Combine(dir, name + ".hmp");
		}

		private static WorkArea NewWorkAreaWithLayer(string name)
		{
			string png = Path.Combine(Path.GetTempPath(), name + ".png");
			using (Bitmap bmp = new Bitmap(20, 30))
			{
				bmp.Save(png, ImageFormat.Png);
			}
			Form owner = new Form();
			WorkArea workArea = new WorkArea();
			owner.Controls.Add(workArea);
			owner.Show();
			workArea.AddLayer(png, false);
			return workArea;
		}

		/// <summary>
		/// Opens the dialog as LayerBindSlider's info button does and picks list items.
		/// </summary>
		private static PartInfoDlg ShowPartInfo(WorkArea workArea, int type, int subtype0, int subtype2)
		{
			PartInfoDlg dlg = new PartInfoDlg();
			dlg.PartInfo = workArea.ActiveLayer.PartInfo;
			dlg.Owner = workArea.FindForm();
			dlg.Localize(Localizer.Instance);
			dlg.Show();
			((ComboBox)dlg.Controls.Find("comboType", true)[0]).SelectedIndex = type;
			((ComboBox)dlg.Controls.Find("comboSubType0", true)[0]).SelectedIndex = subtype0;
			((ComboBox)dlg.Controls.Find("comboSubType2", true)[0]).SelectedIndex = subtype2;
			return dlg;
		}

		private static void Click(Form form, string button)
		{
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
		}

		/// <summary>
		/// Answers modal windows as a user: "Yes" or "OK" in a message box (counting error boxes),
		/// and Save with the suggested name in a file dialog.
		/// </summary>
		private Timer Answer()
		{
			errorsShown = 0;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is ExFileDialog && form.Visible)
					{
						Click(form, "okBtn");
						return;
					}
					foreach (Control control in form.Controls)
					{
						if (form.GetType().Name == "MessageBoxForm" && (control.Text == "Yes" || control.Text == "OK"))
						{
							errorsShown += control.Text == "OK" ? 1 : 0;
							((Button)control).PerformClick();
							return;
						}
					}
				}
			};
			timer.Start();
			return timer;
		}

		private static SqliteConnection Open()
		{
			SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(ProgramDir, "Data/PartsInfo/parts_info.mdb"));
			conn.Open();
			return conn;
		}

		/// <summary>
		/// Number of rows, part_id, subtype_id and type_id, e.g. "1 1 1 2".
		/// </summary>
		private static string Row(string name)
		{
			using (SqliteConnection conn = Open())
			{
				SqliteCommand cmd = new SqliteCommand("SELECT COUNT(*), MAX(part_id), MAX(subtype_id), MAX(type_id) FROM parts_info WHERE file_name = ?", conn);
				cmd.Parameters.AddWithValue("@file_name", name);
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					reader.Read();
					return String.Format("{0} {1} {2} {3}", reader[0], reader[1], reader[2], reader[3]);
				}
			}
		}
	}
}
