/*
 * Builds a file dialog in code that lists one folder's subfolders and matching files. Showing the
 * dialog reads Filter into the type box and into m_patterns, which share the same indexes, and
 * then lists the start folder. The list, the up button and the OK button all move through
 * ShowFolder, which keeps m_folder as the current folder. A pick ends in okBtn_Click, which writes
 * FileName and FilterIndex and closes the dialog with OK.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Bradanor.SA.MarshalDialogs
{
	/// <summary>
	/// Open/save file dialog: a folder box, the folder's list, the file name and type boxes, and on
	/// the right the control that Layout names (e.g. a preview pane). FilterIndex is 1-based and
	/// FileName is a full path; while SelectionChanged is raised it is the highlighted file.
	/// </summary>
	public class ExFileDialog : ExCommonDialog
	{
		private TextBox folderBox;
		private Button upBtn;
		private Panel middlePanel;
		private ListView fileList;
		private TextBox fileNameBox;
		private ComboBox fileTypeCombo;
		private Button okBtn;
		private Button cancelBtn;

		/// <summary>
		/// Chooses the open or save rules in okBtn_Click and the OK button's caption.
		/// </summary>
		private bool m_save;
		private string m_initialDirectory = String.Empty;
		private string m_filter = String.Empty;
		private string m_fileName = String.Empty;
		private string m_folder = String.Empty;
		private int m_filterIndex = 1;
		/// <summary>
		/// Holds the pattern string for each type box item, at the same index.
		/// </summary>
		private ArrayList m_patterns = new ArrayList();
		private DialogLayout m_layout;
		private Control m_rightControl;
		private FileDlgControlsCaptions m_captions;

		public event EventHandler InitDone;
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Subclasses choose between an open dialog and a save dialog.
		/// </summary>
		protected ExFileDialog(bool save)
		{
			m_save = save;
			Label lookInLabel = new Label();
			folderBox = new TextBox();
			upBtn = new Button();
			middlePanel = new Panel();
			fileList = new ListView();
			Label fileNameLabel = new Label();
			fileNameBox = new TextBox();
			Label fileTypeLabel = new Label();
			fileTypeCombo = new ComboBox();
			okBtn = new Button();
			cancelBtn = new Button();

			lookInLabel.Text = "Look in:";
			lookInLabel.SetBounds(8, 11, 80, 16);
			folderBox.Name = "folderBox";
			folderBox.SetBounds(92, 8, 440, 20);
			folderBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// The folder changes only through the list, the up button or a folder name typed in
			// the name box.
			folderBox.ReadOnly = true;
			upBtn.Name = "upBtn";
			upBtn.Text = "..";
			upBtn.SetBounds(540, 7, 44, 22);
			upBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			upBtn.Click += new EventHandler(upBtn_Click);

			// Hosts the file list, which fills the panel, and the Layout control docked to its
			// right.
			middlePanel.SetBounds(8, 36, 576, 264);
			middlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			fileList.Name = "fileList";
			fileList.Dock = DockStyle.Fill;
			fileList.View = View.List;
			fileList.MultiSelect = false;
			// Keeps the highlight visible while the name box has focus.
			fileList.HideSelection = false;
			fileList.SelectedIndexChanged += new EventHandler(fileList_SelectedIndexChanged);
			fileList.ItemActivate += new EventHandler(fileList_ItemActivate);
			middlePanel.Controls.Add(fileList);

			fileNameLabel.Text = "File name:";
			fileNameLabel.SetBounds(8, 311, 80, 16);
			fileNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			fileNameBox.Name = "fileNameBox";
			fileNameBox.SetBounds(92, 308, 392, 20);
			fileNameBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			fileTypeLabel.Text = "Files of type:";
			fileTypeLabel.SetBounds(8, 339, 80, 16);
			fileTypeLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			fileTypeCombo.Name = "fileTypeCombo";
			fileTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			fileTypeCombo.SetBounds(92, 336, 392, 21);
			fileTypeCombo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			fileTypeCombo.SelectedIndexChanged += new EventHandler(fileTypeCombo_SelectedIndexChanged);
			okBtn.Name = "okBtn";
			okBtn.Text = save ? "Save" : "Open";
			okBtn.SetBounds(492, 307, 92, 23);
			okBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okBtn.Click += new EventHandler(okBtn_Click);
			cancelBtn.Name = "cancelBtn";
			cancelBtn.Text = "Cancel";
			// The Cancel result closes the modal dialog without a click handler.
			cancelBtn.DialogResult = DialogResult.Cancel;
			cancelBtn.SetBounds(492, 335, 92, 23);
			cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			// The bounds above are laid out for this client size; the anchors let them follow a
			// resize.
			ClientSize = new System.Drawing.Size(592, 366);
			Controls.AddRange(new Control[] { lookInLabel, folderBox, upBtn, middlePanel, fileNameLabel,
				fileNameBox, fileTypeLabel, fileTypeCombo, okBtn, cancelBtn });
			AcceptButton = okBtn;
			CancelButton = cancelBtn;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		#region Properties
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string InitialDirectory
		{
			get { return m_initialDirectory; }
			set { m_initialDirectory = value == null ? String.Empty : value; }
		}

		/// <summary>
		/// "Description|*.a;*.b|Description|*.c" pairs.
		/// </summary>
		public string Filter
		{
			get { return m_filter; }
			set { m_filter = value == null ? String.Empty : value; }
		}

		public int FilterIndex
		{
			get { return m_filterIndex; }
			set { m_filterIndex = value; }
		}

		public string FileName
		{
			get { return m_fileName; }
			set { m_fileName = value == null ? String.Empty : value; }
		}

		public FileDlgControlsCaptions ControlsCaptions
		{
			get { return m_captions; }
			set { m_captions = value; }
		}

		/// <summary>
		/// Places the control named by the layout's right type name beside the file list.
		/// </summary>
		public new DialogLayout Layout
		{
			get { return m_layout; }
			set
			{
				m_layout = value;
				// Right must be a name that Type.GetType resolves (assembly-qualified unless the
				// type is in this assembly or mscorlib), and the type must derive from Control and
				// have a public parameterless constructor.
				m_rightControl = (Control)Activator.CreateInstance(Type.GetType(value.Right));
				m_rightControl.Dock = DockStyle.Right;
				middlePanel.Controls.Add(m_rightControl);
				// The form grows by the control's width so that the file list keeps its size.
				Width += m_rightControl.Width;
			}
		}

		public Control RightControl
		{
			get { return m_rightControl; }
		}
		#endregion

		private static string ToLocalPath(string path)
		{
			// Stored paths may use backslashes; on Windows this changes nothing.
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// Each showing starts in the preset file's folder, else in InitialDirectory, with the
		/// preset name and filter, and then raises InitDone.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				string fileName = ToLocalPath(m_fileName);
				// Example: a FileName of "C:\p\a.hpr" starts in "C:\p", while a bare name starts
				// in InitialDirectory.
				string folder = Path.IsPathRooted(fileName) ? Path.GetDirectoryName(fileName) : ToLocalPath(m_initialDirectory);
				if (!Directory.Exists(folder))
					folder = Directory.Exists(ToLocalPath(m_initialDirectory)) ? ToLocalPath(m_initialDirectory) : Directory.GetCurrentDirectory();
				fileNameBox.Text = Path.GetFileName(fileName);
				m_patterns.Clear();
				fileTypeCombo.Items.Clear();
				string[] parts = m_filter.Split('|');
				// The loop reads description and pattern pairs; a trailing description without a
				// pattern is dropped. Example: "Images|*.png;*.tga|All|*" gives two items.
				for (int i = 0; i + 1 < parts.Length; i += 2)
				{
					fileTypeCombo.Items.Add(parts[i]);
					m_patterns.Add(parts[i + 1]);
				}
				// This is set before the type is selected, because the type box's change handler
				// lists m_folder.
				m_folder = Path.GetFullPath(folder);
				if (fileTypeCombo.Items.Count > 0)
					fileTypeCombo.SelectedIndex = Math.Max(0, Math.Min(m_filterIndex, fileTypeCombo.Items.Count) - 1);
				ShowFolder(m_folder);
				fileNameBox.Select();
				if (InitDone != null)
					InitDone(this, EventArgs.Empty);
			}
			base.OnVisibleChanged(e);
		}

		private void ShowFolder(string folder)
		{
			m_folder = folder;
			folderBox.Text = folder;
			fileList.BeginUpdate();
			fileList.Items.Clear();
			try
			{
				string[] dirs = Directory.GetDirectories(folder);
				Array.Sort(dirs);
				foreach (string dir in dirs)
					fileList.Items.Add(new ListViewItem(Path.GetFileName(dir) + Path.DirectorySeparatorChar)).Tag = dir;
				ArrayList files = new ArrayList();
				// With no filter pairs, every file is listed.
				string patterns = fileTypeCombo.SelectedIndex >= 0 ? (string)m_patterns[fileTypeCombo.SelectedIndex] : "*";
				foreach (string pattern in patterns.Split(';'))
				{
					// Each pattern is searched separately, so a file that matches two patterns is
					// listed once.
					foreach (string file in Directory.GetFiles(folder, pattern.Trim()))
					{
						if (!files.Contains(file))
							files.Add(file);
					}
				}
				files.Sort();
				foreach (string file in files)
					fileList.Items.Add(new ListViewItem(Path.GetFileName(file))).Tag = file;
			}
			catch (Exception ex)
			{
				// A folder that cannot be read leaves the list short or empty, and the dialog
				// stays open.
				Console.WriteLine(ex.Message);
			}
			fileList.EndUpdate();
		}

		private void upBtn_Click(object sender, EventArgs e)
		{
			// At a root GetParent returns null, and the button does nothing.
			DirectoryInfo parent = Directory.GetParent(m_folder);
			if (parent != null)
				ShowFolder(parent.FullName);
		}

		private void fileTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowFolder(m_folder);
		}

		private void fileList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (fileList.SelectedItems.Count == 0)
				return;
			string path = (string)fileList.SelectedItems[0].Tag;
			// Only files update the name box and FileName, so SelectionChanged handlers, such as a
			// preview, see the highlighted file's full path.
			if (File.Exists(path))
			{
				fileNameBox.Text = Path.GetFileName(path);
				m_fileName = path;
				if (SelectionChanged != null)
					SelectionChanged(this, EventArgs.Empty);
			}
		}

		private void fileList_ItemActivate(object sender, EventArgs e)
		{
			if (fileList.SelectedItems.Count == 0)
				return;
			string path = (string)fileList.SelectedItems[0].Tag;
			// Activating a folder opens it; activating a file acts like OK.
			if (Directory.Exists(path))
				ShowFolder(path);
			else
				okBtn_Click(sender, e);
		}

		/// <summary>
		/// A folder name opens the folder. A save adds the type's extension to a name without one;
		/// an open accepts only an existing file, a save only a name in an existing folder.
		/// </summary>
		private void okBtn_Click(object sender, EventArgs e)
		{
			string name = ToLocalPath(fileNameBox.Text.Trim());
			if (name.Length == 0)
				return;
			// A rooted name replaces m_folder in Combine, so a typed full path works; "..\x"
			// resolves against the current folder.
			string path = Path.GetFullPath(Path.Combine(m_folder, name));
			if (Directory.Exists(path))
			{
				fileNameBox.Text = String.Empty;
				ShowFolder(path);
				return;
			}
			int index = fileTypeCombo.SelectedIndex;
			string pattern = index >= 0 ? ((string)m_patterns[index]).Split(';')[0].Trim() : String.Empty;
			// Only a plain "*.ext" first pattern is added. Example: "proj" with "*.hpr;*.bak"
			// becomes "proj.hpr", while "*" or "*.*" adds nothing.
			if (m_save && Path.GetExtension(path).Length == 0 && pattern.StartsWith("*.") && pattern.IndexOf('*', 1) < 0)
				path += pattern.Substring(1);
			if (!m_save && !File.Exists(path))
			{
				MessageBox.Show(this, path + "\nFile not found.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string folder = Path.GetDirectoryName(path);
			if (m_save && !Directory.Exists(folder))
			{
				MessageBox.Show(this, folder + "\nFolder not found.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			m_fileName = path;
			// The index is stored back as 1-based.
			if (index >= 0)
				m_filterIndex = index + 1;
			// Setting DialogResult closes the modal dialog, and ShowDialog returns OK.
			DialogResult = DialogResult.OK;
		}
	}
}
