using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.SA;
using Bradanor.SA.Core;
using Bradanor.SA.Gui;
using Bradanor.SA.Panels;
using Xunit;

public class MainWindowTests
{
	private static T Field<T>(SAWnd wnd, string name)
	{
		return (T)typeof(SAWnd).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wnd);
	}

	private static void StartMainWindow(Action<SAWnd> check, params string[] args)
	{
		string[] hostArgs = CommandLine.Set(args);
		try
		{
			// As Main does: the constructor loads preferences and localization, Load (on Show)
			// builds the panels.
			using (SAWnd wnd = new SAWnd())
			{
				wnd.Show();
				Application.DoEvents();
				check(wnd);
				wnd.Close();
			}
		}
		finally
		{
			CommandLine.Restore(hostArgs);
		}
	}

	[Fact]
	public void Load_BuildsTheSixPanelsInToolbarOrder()
	{
		StartMainWindow(delegate(SAWnd wnd)
		{
			Control.ControlCollection panels = Field<Control>(wnd, "animationPanel").Controls;
			Assert.Equal(6, panels.Count);
			Assert.IsType<ProjectPanel>(panels[PanelIDs.CONST_PROJECT_PANEL_ID]);
			Assert.IsType<GroupsPanel>(panels[PanelIDs.CONST_GROUPS_PANEL_ID]);
			Assert.IsType<ToolsPanel>(panels[PanelIDs.CONST_TOOLS_PANEL_ID]);
			Assert.IsType<PrintPanel>(panels[PanelIDs.CONST_PRINT_PANEL_ID]);
			Assert.IsType<OptionsPanel>(panels[PanelIDs.CONST_OPTIONS_PANEL_ID]);
			Assert.IsType<AssistantPanel>(panels[PanelIDs.CONST_ASSISTANT_PANEL_ID]);
			Assert.True(panels[PanelIDs.CONST_PROJECT_PANEL_ID].Visible);

			// Each of the first five toolbar buttons shows the panel of its index.
			ToolBar toolBar = Field<ToolBar>(wnd, "hmToolBar");
			MethodInfo click = typeof(SAWnd).GetMethod("hmToolBar_ButtonClick", BindingFlags.Instance | BindingFlags.NonPublic);
			for (int index = PanelIDs.CONST_OPTIONS_PANEL_ID; index >= PanelIDs.CONST_PROJECT_PANEL_ID; index--)
			{
				click.Invoke(wnd, new object[] { toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[index]) });
				Application.DoEvents();
				Assert.True(panels[index].Visible);
				Assert.True(toolBar.Buttons[index].Pushed);
			}
		});
	}

	[Fact]
	public void StartedWithAProjectFile_OpensIt()
	{
		string dir = Path.Combine(Path.GetTempPath(), "MainWindowTests");
		Directory.CreateDirectory(dir);
		string png = Path.Combine(dir, "photo.png");
		string hpr = Path.Combine(dir, "project.hpr");
		using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(40, 30))
		{
			bmp.SetPixel(5, 5, System.Drawing.Color.Red);
			bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
		}
		StartMainWindow(delegate(SAWnd wnd)
		{
			WorkArea area = Field<WorkArea>(wnd, "workArea");
			Assert.True(area.AddLayer(png, false));
			// Closing, Yes to saving, then Yes to stop saving: the window stays open.
			using (PanelsTests.User user = new PanelsTests.User("Yes", null))
			{
				wnd.Close();
				Assert.Equal(2, user.Boxes.Count);
			}
			Assert.True(wnd.Visible);
			// Two snapshots, made as the work area's "Add to snap shot" menu item makes them.
			MethodInfo addToSnapShot = typeof(SAWnd).GetMethod("addToSnapShot_Click", BindingFlags.Instance | BindingFlags.NonPublic);
			addToSnapShot.Invoke(wnd, new object[] { null, EventArgs.Empty });
			addToSnapShot.Invoke(wnd, new object[] { null, EventArgs.Empty });
			Assert.True(area.SaveProject(hpr, true));
		});

		StartMainWindow(delegate(SAWnd wnd)
		{
			WorkArea area = Field<WorkArea>(wnd, "workArea");
			Assert.Single(area.Layers);
			Assert.Equal(hpr, area.ProjectFileName);
			// The snapshots come back with their previews, which the strip shows and hovering
			// enlarges.
			SnapShot strip = Field<SnapShot>(wnd, "snapShot");
			Assert.Equal(2, strip.Items.Count);
			foreach (SnapShotItem item in strip.Items)
				Assert.NotNull(item.Image);
			// Nothing changed since the project was opened, so closing asks nothing.
			Assert.False(area.IsModified);
		}, hpr);
	}
}
