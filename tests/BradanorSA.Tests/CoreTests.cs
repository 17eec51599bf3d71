/*
 * Tests WorkArea by driving it the way the program does and checking layer positions, order,
 * images and saved files. xUnit builds a fresh instance for each test, so every test gets its own
 * docked work area and its own temporary folder, and Dispose removes both. Photo writes
 * solid-colour PNGs into that folder. Part turns one of them into a saved part file and then
 * empties the work area. Mouse calls the control's protected mouse handlers, and InLayerSpace
 * turns displayed rectangles back into layer coordinates, so assertions don't depend on zoom or
 * scroll.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.IO;
using Xunit;

// The work area as SAWnd holds it: created by the designer code, docked in a window. Photos and
// parts are files made here; a part is written by the program's own Layer.SaveAsPart.
public class CoreTests : IDisposable
{
	/// <summary>
	/// The window gives the docked work area its client size, and with it the centre that new
	/// layers are placed around.
	/// </summary>
	readonly Form form = new Form();
	readonly WorkArea wa = new WorkArea();
	/// <summary>
	/// A GUID in the folder name keeps each instance's files apart; Dispose deletes the folder
	/// recursively.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "CoreTests" + Guid.NewGuid().ToString("N"));

	public CoreTests()
	{
		Directory.CreateDirectory(dir);
		form.ClientSize = new Size(400, 300);
		wa.Dock = DockStyle.Fill;
		form.Controls.Add(wa);
	}

	public void Dispose()
	{
		form.Dispose();
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Writes a w x h PNG of one colour in 32-bit ARGB, so every pixel starts with alpha 255; the
	/// Graphics is disposed before Save so the fill is complete.
	/// </summary>
	string Photo(string name, int w, int h, Color colour)
	{
		string file = Path.Combine(dir, name);
		using (Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb))
		{
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(colour);
			bmp.Save(file, ImageFormat.Png);
		}
		return file;
	}

	// A 200 x 100 glasses part bound to the eyes, whose eye line is row 50.
	string Part()
	{
		Assert.True(wa.AddLayer(Photo("glasses.png", 200, 100, Color.Blue), false));
		Layer layer = wa.ActiveLayer;
		SPartInfo info = new SPartInfo((int)EpiTypes.PitGlasses);
		info.level_type = LevelType.A;
		info.level_y1 = 50;
		info.level_y2 = 90;
		layer.PartInfo = info;
		string file = Path.Combine(dir, "glasses.hmp");
		Assert.True(layer.SaveAsPart(file));
		// Clearing the work area here means the caller starts empty, with the part existing only
		// as the returned file.
		wa.NewProject();
		return file;
	}

	/// <summary>
	/// Mapping the display rectangle back through WorkAreaToLayer gives the same numbers at any
	/// zoom or scroll.
	/// </summary>
	RectangleF InLayerSpace(Layer layer)
	{
		return wa.WorkAreaToLayer(layer.DisplayRectangle);
	}

	[Fact]
	public void PhotoAndPartAreAddedAsLayers()
	{
		string part = Part();
		Assert.True(wa.AddLayer(Photo("face.png", 80, 60, Color.Red), false));
		Assert.True(wa.AddLayer(part, true));

		Assert.Equal(2, wa.Layers.Count);
		Layer photo = wa.Layers[0], glasses = wa.Layers[1];
		Assert.Same(photo, wa.BaseLayer);
		Assert.Same(glasses, wa.ActiveLayer);
		Assert.True(glasses.Focused && !photo.Focused);
		// A new photo is centred on the layer origin, so 80 x 60 spans -40..40 and -30..30.
		Assert.Equal(new RectangleF(-40, -30, 80, 60), InLayerSpace(photo));
		Assert.Equal((int)EpiTypes.PitGlasses, glasses.PartInfo.type);
		// Fitted to the default eyes (-50 and 50 on row 0): the part's eye line lands on row 0.
		Assert.Equal(-50, InLayerSpace(glasses).Top, 0);
		Assert.Equal(new Size(200, 100), glasses.PaintImage.Size);
		// Adding layers alone is enough to mark the project modified.
		Assert.True(wa.IsModified);
	}

	[Fact]
	public void ZOrderMovesOneStepAndToTheEnds()
	{
		for (int i = 0; i < 3; i++)
			wa.AddLayer((Image)new Bitmap(10 + i, 10));
		Layer a = wa.Layers[0], b = wa.Layers[1], c = wa.Layers[2];

		// Trace: [a,b,c] becomes [b,a,c], then BringToFront moves a to index 2, where a further
		// step leaves it. SendToBack then gives [a,b,c], and moving c down one step gives [a,c,b].
		wa.BringToFrontOnePosition(a);
		Assert.Equal(new[] { b, a, c }, new[] { wa.Layers[0], wa.Layers[1], wa.Layers[2] });
		wa.BringToFront(a);
		Assert.Equal(2, wa.Layers.IndexOf(a));
		wa.BringToFrontOnePosition(a);
		Assert.Equal(2, wa.Layers.IndexOf(a));
		wa.SendToBack(a);
		wa.SendToBackOnePosition(c);
		Assert.Equal(new[] { a, c, b }, new[] { wa.Layers[0], wa.Layers[1], wa.Layers[2] });
	}

	void Mouse(string what, int x, int y)
	{
		// Calling Control.OnMouseDown/Move/Up through reflection runs the work area's own mouse
		// handling without real input, always with the left button and one click.
		typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(wa, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
	}

	[Fact]
	public void DraggedLayerMovesAndTheMoveIsUndoneAndRedone()
	{
		wa.AddLayer(Photo("face.png", 80, 60, Color.Red), false);
		Layer layer = wa.ActiveLayer;
		PointF start = layer.Location;
		// The grab point is the centre of the 80 x 60 layer, rounded to whole pixels.
		Point grab = Point.Round(new PointF(start.X + 40, start.Y + 30));
		Assert.False(wa.CanUndo);

		Mouse("Down", grab.X, grab.Y);
		Mouse("Move", grab.X + 10, grab.Y + 5);
		Mouse("Move", grab.X + 25, grab.Y + 10);
		Mouse("Up", grab.X + 25, grab.Y + 10);
		// The layer follows the whole drag from press to release, (25, 10), and not each Move
		// separately.
		PointF moved = new PointF(start.X + 25, start.Y + 10);
		Assert.Equal(moved, layer.Location);
		Assert.True(wa.CanUndo);

		wa.Undo();
		Assert.Equal(start, layer.Location);
		Assert.True(wa.CanRedo);
		// The drag was the only undo step, so after one Undo there is nothing left to undo.
		Assert.False(wa.CanUndo);

		wa.Redo();
		Assert.Equal(moved, layer.Location);
		Assert.Equal(new Size(80, 60), layer.PaintImage.Size);

		// The right-hand grip stretches the picture with the frame, 40 wider.
		Mouse("Down", grab.X + 62, grab.Y + 10);
		// The press at grab.X + 62 lies 77 px into the 80 px wide moved layer, on its right grip;
		// dragging 40 right makes it 120 wide.
		Mouse("Move", grab.X + 102, grab.Y + 10);
		Mouse("Up", grab.X + 102, grab.Y + 10);
		// Column 110 lies outside the original 80 px, so an opaque pixel there shows the image
		// itself was resized.
		Assert.Equal(255, ((Bitmap)layer.PaintImage).GetPixel(110, 30).A);

		// A locked work area (a tool is active) leaves the layers alone.
		wa.LockLayers = true;
		// Without the lock, this press and 35 px drag would move the layer.
		Mouse("Down", grab.X + 25, grab.Y + 10);
		Mouse("Move", grab.X + 60, grab.Y + 10);
		Mouse("Up", grab.X + 60, grab.Y + 10);
		Assert.Equal(moved, layer.Location);
	}

	[Fact]
	public void SavedProjectLoadsBackIntoTheSameLayersAndLevels()
	{
		string part = Part();
		wa.AddLayer(Photo("face.png", 80, 60, Color.Red), false);
		wa.AddLayer(part, true);
		// ModifyEyesPosition takes work-area points, so the layer-space eyes are converted first.
		wa.ModifyEyesPosition(wa.LayerToWorkArea(new PointF(-60, 10)), wa.LayerToWorkArea(new PointF(60, 10)));
		RectangleF photoRect = InLayerSpace(wa.Layers[0]), partRect = InLayerSpace(wa.Layers[1]);
		string file = Path.Combine(dir, "project.hpr");
		int progress = 0, loaded = 0;
		// The counters show that saving raises SerializeHook and that a load raises ProjectLoaded
		// once.
		wa.SerializeHook += (s, a) => progress++;
		wa.ProjectLoaded += (s, a) => loaded++;

		Assert.True(wa.SaveProject(file, false));
		Assert.True(progress > 0);
		Assert.False(wa.IsModified);
		wa.NewProject();
		Assert.False(wa.HasLayers);
		Assert.False(wa.IsEyesPositionChanged);

		Assert.True(wa.LoadProject(file));
		Assert.Equal(1, loaded);
		Assert.Equal(file, wa.ProjectFileName);
		Assert.Equal(2, wa.Layers.Count);
		Assert.Equal(photoRect, InLayerSpace(wa.Layers[0]));
		Assert.Equal(partRect, InLayerSpace(wa.Layers[1]));
		Assert.Equal((int)EpiTypes.PitGlasses, wa.Layers[1].PartInfo.type);
		// The project keeps its images as JPEG.
		Color red = ((Bitmap)wa.Layers[0].PaintImage).GetPixel(40, 30);
		// The limits allow for JPEG loss: the pixel only has to stay close to pure opaque red.
		Assert.True(red.R > 240 && red.G < 15 && red.B < 15 && red.A == 255, red.ToString());
		Assert.True(wa.IsEyesPositionChanged);
		// The eye positions come back exactly in layer coordinates, not just as a changed flag.
		Assert.Equal(new PointF(-60, 10), wa.WorkAreaToLayer(wa.LeftLevelEye));
		Assert.Equal(new PointF(60, 10), wa.WorkAreaToLayer(wa.RightLevelEye));
		Assert.False(wa.IsModified);

		// Saved again from the loaded layers.
		Assert.True(wa.SaveProject(file, false));
		// A second save and load from the loaded layers keeps the part rectangle, so the round
		// trip is stable.
		Assert.True(wa.LoadProject(file));
		Assert.Equal(partRect, InLayerSpace(wa.Layers[1]));
	}

	[Fact]
	public void FlatImageHasTheOverlappingLayersTopOnTop()
	{
		// An empty work area gives null, not an empty image.
		Assert.Null(wa.CreateFlatImage());
		wa.AddLayer(Photo("red.png", 40, 40, Color.Red), false);
		wa.AddLayer(Photo("blue.png", 20, 20, Color.Blue), false);
		// Blue is centred at -10..10 and moved to 10..30. Red spans -20..20, so flat x is layer x
		// + 20: x 5 is red only, 35 is where blue overlaps red and is on top, and 45 is blue only.
		// At y 2, above blue and right of red, the pixel is transparent.
		wa.Layers[1].MoveRight(20, true);

		using (Bitmap flat = (Bitmap)wa.CreateFlatImage())
		{
			// Red spans -20..20, blue 10..30 (layer x), so the union is 50 wide. Default colour
			// options leave the colours as they are.
			Assert.Equal(new Size(50, 40), flat.Size);
			Assert.Equal(Color.Red.ToArgb(), flat.GetPixel(5, 20).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), flat.GetPixel(35, 20).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), flat.GetPixel(45, 20).ToArgb());
			Assert.Equal(0, flat.GetPixel(45, 2).A);
		}

		// Copying reads the selected layers' LayerInfo, which focuses them; once the selection is
		// reset only the active layer is taken.
		wa.ActiveLayer = wa.Layers[0];
		wa.SelectAllLayers();
		_ = wa.Layers[1].LayerInfo;
		wa.ResetCapturedLayers();
		using (Bitmap selected = (Bitmap)wa.CreateFlatImageFromSelectedLayers())
			Assert.Equal(new Size(40, 40), selected.Size);
	}

	[Fact]
	public void PointConvertsToLayerSpaceAndBackAtZoom()
	{
		// Zoom 2 plus a horizontal scroll of 10 moves the centre 10 px right of the client centre.
		wa.Zoom = 2;
		wa.Scroll(false, 10);
		Point centre = new Point(wa.ClientSize.Width / 2 + 10, wa.ClientSize.Height / 2);
		Assert.Equal(centre, new Point(wa.XOffsetWCenter, wa.YOffsetWCenter));

		Point pt = new Point(centre.X + 40, centre.Y - 50);
		// Trace: the offset (40, -50) divided by zoom 2 gives (20, -25).
		Assert.Equal(new Point(20, -25), wa.WorkAreaToLayer(pt));
		Assert.Equal(pt, wa.LayerToWorkArea(wa.WorkAreaToLayer(pt)));
		Assert.Equal(new SizeF(60, 20), wa.LayerToWorkArea(new SizeF(30, 10)));

		// A layer added now shows twice as big, and scrolling moves it along.
		wa.AddLayer(Photo("face.png", 80, 60, Color.Red), false);
		// At zoom 2 the 80 x 60 photo shows as 160 x 120, centred on the shifted centre.
		Assert.Equal(new RectangleF(centre.X - 80, centre.Y - 60, 160, 120), wa.ActiveLayer.DisplayRectangle);
		wa.Scroll(true, -30);
		// A vertical scroll of -30 moves the shown layer from centre.Y - 60 to centre.Y - 90,
		// while its layer-space rectangle stays as it was.
		Assert.Equal(centre.Y - 90, wa.ActiveLayer.Location.Y);
		Assert.Equal(new RectangleF(-40, -30, 80, 60), InLayerSpace(wa.ActiveLayer));
	}

	[Fact]
	public void MovingTheEyesRelevelsABoundPart()
	{
		string part = Part();
		wa.AddLayer(Photo("face.png", 80, 60, Color.Red), false);
		wa.AddLayer(part, true);
		Layer glasses = wa.Layers[1], photo = wa.Layers[0];
		RectangleF photoRect = InLayerSpace(photo);
		float before = InLayerSpace(glasses).Width;

		// The eyes twice as far apart and 20 lower: the glasses grow twice as wide and tall, and
		// their eye line (row 50) follows the eyes.
		wa.ModifyEyesPosition(wa.LayerToWorkArea(new PointF(-100, 20)), wa.LayerToWorkArea(new PointF(100, 20)));

		// Trace: the eye distance goes from 100 to 200, so the scale is 2 and the height 100
		// becomes 200. Row 50 lies 100 below the top, so the top is 20 - 100 = -80, and the
		// painted image is resized to the same size.
		RectangleF after = InLayerSpace(glasses);
		Assert.Equal(2 * before, after.Width, 0);
		Assert.Equal(200, after.Height, 0);
		Assert.Equal(20 - 2 * 50, after.Top, 0);
		Assert.Equal(after.Size, (SizeF)glasses.PaintImage.Size);
		Assert.Equal(photoRect, InLayerSpace(photo));
		Assert.True(wa.IsEyesPositionChanged);
		Assert.False(wa.IsLipsPositionChanged);
	}

	[Fact]
	public void LoadProjectOfAFileThatIsNoProjectReturnsFalse()
	{
		wa.AddLayer(Photo("face.png", 80, 60, Color.Red), false);
		// The name is set so the test can check that failed loads leave it, and the single layer,
		// untouched.
		wa.ProjectFileName = "mine.hpr";
		string file = Path.Combine(dir, "notes.hpr");
		File.WriteAllText(file, "not a project");

		Assert.False(wa.LoadProject(file));
		Assert.False(wa.LoadProject(Path.Combine(dir, "missing.hpr")));
		Assert.Single(wa.Layers);
		Assert.Equal("mine.hpr", wa.ProjectFileName);
		Assert.False(wa.IsLoading);
	}
}
