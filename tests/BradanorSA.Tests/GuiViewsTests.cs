/*
 * Exercises the thumbnail view, the animated page switcher and the snapshot strip on a real, shown
 * form. WritePart serializes a part file to disk so that ThumbView can load it from its queue.
 * ShownThumbs then reads back, by item index, whether each thumbnail's cell is visible, which is
 * how the filter tests see the result. Clicks are simulated by invoking the controls' protected
 * OnClick or OnMouseDown through reflection, so no real input is needed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Bradanor.SA.Gui;
using Bradanor.SA.IO;
using Xunit;

public class GuiViewsTests
{
	// Writes a part file the way Layer.SaveAsPart does.
	static string WritePart(string dir, string name, int type, int subtype0)
	{
		LayerInfo info = new LayerInfo();
		info.m_Rect = new RectangleF(0, 0, 8, 8);
		info.m_pPaintImage = new Bitmap(8, 8);
		info.m_PartInfo = new SPartInfo(type);
		info.m_PartInfo.subtype[0] = subtype0;
		// The Part flag marks the serialized LayerInfo as a part file rather than a project layer.
		info.Flags = SerializationFlags.Part;
		string path = Path.Combine(dir, name + ".hmp");
		info.m_strFileName = path;
		using (Stream s = File.Create(path))
			new BinaryFormatter().Serialize(s, info);
		return path;
	}

	static bool[] ShownThumbs(ThumbView view)
	{
		// The result is indexed by each item's own index, not by control order; cells holding no
		// ThumbItem are skipped.
		bool[] shown = new bool[view.ThumbsCount];
		foreach (Control cell in view.Controls)
			foreach (Control c in cell.Controls)
				if (c is ThumbItem)
					shown[view.GetItemIndex((ThumbItem)c)] = cell.Visible;
		return shown;
	}

	[Fact]
	public void ThumbViewFilterShowsMatchingPartsOnlyUntilReset()
	{
		// Each run gets its own temporary folder, removed at the end together with the part files.
		string dir = Path.Combine(Path.GetTempPath(), "gv" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		using (Form form = new Form())
		{
			ThumbView view = new ThumbView();
			form.Controls.Add(view);
			form.Show();
			// The three queued adds sit between BeginInit and EndInit, and the count is checked
			// only after EndInit.
			view.BeginInit();
			// Hair with subtype 1, beard, then hair with subtype 2: the filter at the end matches
			// only the first.
			view.AddImageInQueue(WritePart(dir, "hairF", (int)EpiTypes.PitHair, 1), "", "female hair");
			view.AddImageInQueue(WritePart(dir, "beard", (int)EpiTypes.PitBeard, 0), "", "beard");
			view.AddImageInQueue(WritePart(dir, "hairM", (int)EpiTypes.PitHair, 2), "", "male hair");
			view.EndInit();
			Assert.Equal(3, view.ThumbsCount);
			// 195 / 69 = 2.8 columns: the third thumb goes to a second row, not past the edge.
			foreach (Control cell in view.Controls)
				if (cell.Controls.Count > 0 && cell.Controls[0] is ThumbItem)
					Assert.True(cell.Right <= view.Width, cell.Right.ToString());

			SPartInfo filter = new SPartInfo((int)EpiTypes.PitHair);
			filter.subtype[0] = 1;
			view.ApplyFilter(filter);
			Assert.Equal(new bool[] { true, false, false }, ShownThumbs(view));
			// The view keeps the very filter object it was given.
			Assert.Same(filter, view.Filter);

			view.ResetFilter();
			Assert.Equal(new bool[] { true, true, true }, ShownThumbs(view));
		}
		Directory.Delete(dir, true);
	}

	[Fact]
	public void ThumbItemClickReportsPathOrTextAndTogglesCheck()
	{
		using (Form form = new Form())
		{
			ThumbView view = new ThumbView();
			// These items come from in-memory bitmaps through AddItem, with LoadFromDirectory
			// turned off.
			view.LoadFromDirectory = false;
			view.Checkboxes = true;
			form.Controls.Add(view);
			form.Show();
			using (Bitmap bmp = new Bitmap(40, 30))
			{
				view.AddItem(bmp, "a.png", Size.Empty);
				view.AddItem(bmp, "b.png", Size.Empty);
			}
			ThumbClickEventArgs got = null;
			view.ThumbClick += delegate(object s, ThumbClickEventArgs a) { got = a; };
			// The last cell added holds the second item, and that item is the cell's first child.
			ThumbItem second = (ThumbItem)view.Controls[view.Controls.Count - 1].Controls[0];
			typeof(ThumbItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(second, new object[] { EventArgs.Empty });
			Assert.Equal(1, got.ThumbIndex);
			Assert.Equal("b.png", got.Path);
			// Only the clicked item becomes checked.
			Assert.True(view.IsChecked(1));
			Assert.False(view.IsChecked(0));
		}
	}

	[Fact]
	public void AnimationPanelShowsOneChildAndRemembersThePrevious()
	{
		using (Form form = new Form())
		{
			AnimationPanel panel = new AnimationPanel();
			panel.Size = new Size(100, 100);
			form.Controls.Add(panel);
			Panel[] pages = { new Panel(), new Panel(), new Panel() };
			foreach (Panel p in pages)
			{
				p.Dock = DockStyle.Fill;
				panel.Controls.Add(p);
			}
			form.Show();
			// After Show(0) and then Show(2), only page 2 is visible and page 0 is remembered as
			// the previous one.
			panel.Show(0);
			panel.Show(2);
			Assert.False(pages[0].Visible);
			Assert.False(pages[1].Visible);
			Assert.True(pages[2].Visible);
			Assert.Equal(0, panel.PrevShowedPanel);

			// The new page must become visible only once the animation is over.
			bool animatingWhenShown = true;
			// The flag starts true, so a false result shows both that the handler ran and that
			// animation had stopped when page 1 appeared.
			pages[1].VisibleChanged += delegate { if (pages[1].Visible) animatingWhenShown = panel.IsAnimate; };
			// NumOfFrames is static, so this shorter animation applies to every AnimationPanel
			// from here on.
			AnimationPanel.NumOfFrames = 3;
			// The asserts follow the call directly, so the animation is expected to be over when
			// it returns.
			panel.ShowAndAnimate(1);
			Assert.True(pages[1].Visible);
			Assert.False(pages[2].Visible);
			Assert.False(animatingWhenShown);
			Assert.Equal(2, panel.PrevShowedPanel);
		}
	}

	[Fact]
	public void SnapShotItemClickRaisesSnapShotClickWithItsWorkArea()
	{
		using (Form form = new Form())
		{
			SnapShot shot = new SnapShot();
			shot.Size = new Size(96, 400);
			form.Controls.Add(shot);
			form.Show();
			WorkAreaInfo wai = new WorkAreaInfo();
			wai.m_strHairStyle = "Bob";
			wai.m_previewImage = new Bitmap(16, 12);
			shot.AddSnapshot(wai, true);
			Assert.Single(shot.Items);
			// Adding a snapshot leaves this strip as the static Instance.
			Assert.Same(shot, SnapShot.Instance);

			SnapShotEventArgs got = null;
			shot.SnapShotClick += delegate(object s, SnapShotEventArgs a) { got = a; };
			SnapShotItem item = (SnapShotItem)shot.Items[0];
			// A left button press at (5, 5) inside the item stands in for a user click.
			typeof(SnapShotItem).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(item, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
			Assert.Equal("Bob", got.WorkAreaInfo.m_strHairStyle);

			shot.ClearSnapshots();
			Assert.Empty(shot.Items);
		}
	}
}
