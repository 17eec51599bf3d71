/*
 * Tests drive each painting tool and effect against one layer of a WorkArea docked on a 400 by 400
 * form. Each test builds its layer pixel by pixel with NewLayer, picks a tool with Use, copies the
 * slider values onto the tool object by hand, and feeds it mouse events through the work area's
 * protected handlers at points given in image pixels. Results are read back from the active
 * layer's PaintImage or OriginalImage and checked with the tolerance helpers Near, Same and
 * Changed. Dispose turns the current tool off before it disposes the manager and the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.SA.Core;
using Bradanor.SA.Effects;
using Bradanor.SA.IO;
using Bradanor.SA.Tools;
using Xunit;

// Tools and effects run on one layer of a work area, driven as ToolsPanel drives them: the tool
// is chosen through ToolsManager.CurrentTool, takes the slider's settings and gets mouse events
// from the work area.
public class ToolsTests : IDisposable
{
	readonly Form form = new Form();
	readonly WorkArea wa = new WorkArea();
	readonly ToolsManager tm;

	public ToolsTests()
	{
		form.ClientSize = new Size(400, 400);
		wa.Dock = DockStyle.Fill;
		form.Controls.Add(wa);
		tm = new ToolsManager();
	}

	public void Dispose()
	{
		// The tool is switched off first, the way a user leaves it, and only then is the manager
		// disposed, followed by the form that holds the work area.
		tm.CurrentTool = Tool.None;
		tm.Dispose();
		form.Dispose();
	}

	/// <summary>
	/// Fills a w by h ARGB bitmap by calling colour for every pixel, adds it, and makes layer 0
	/// active. In these tests NewLayer is the first layer added, so layer 0 is that new layer. For
	/// example, (x, y) =&gt; Color.Gray gives a uniform 128 gray, which the brush test later
	/// expects wherever it did not paint.
	/// </summary>
	Layer NewLayer(int w, int h, Func<int, int, Color> colour)
	{
		Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++)
				bmp.SetPixel(x, y, colour(x, y));
		// The cast picks the AddLayer overload that takes an Image.
		wa.AddLayer((Image)bmp);
		wa.ActiveLayer = wa.Layers[0];
		return wa.ActiveLayer;
	}

	/// <summary>
	/// The property is read again on every use, so an assertion sees the image as it stands after
	/// the tool last rebuilt it.
	/// </summary>
	Bitmap Paint { get { return (Bitmap)wa.ActiveLayer.PaintImage; } }

	/// <summary>
	/// The cast throws if the manager's object for this tool is not a T.
	/// </summary>
	T Use<T>(Tool tool) where T : class
	{
		tm.CurrentTool = tool;
		return (T)tm.ToolObject;
	}

	// Mouse event on the work area at a point of the active layer's image.
	void Mouse(string what, int x, int y, MouseButtons button = MouseButtons.Left)
	{
		// Moves image coordinates by the layer's rounded on-screen origin and does not scale them.
		// A layer shown at (150, 150) turns Mouse("Down", 20, 50) into an event at (170, 200).
		Point o = Rectangle.Round(wa.ActiveLayer.DisplayRectangle).Location;
		// OnMouseDown, OnMouseMove and OnMouseUp are protected, so reflection calls them with one
		// click and no wheel delta.
		typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(wa, new object[] { new MouseEventArgs(button, 1, o.X + x, o.Y + y, 0) });
	}

	/// <summary>
	/// Sends Down at the first point, a Move at every point including the first, then Up at the
	/// last. A single point is therefore one dab. Stroke(P(20, 50), P(80, 50)) sends only two
	/// moves, so the tool must fill in everything between them.
	/// </summary>
	void Stroke(params Point[] pts)
	{
		Mouse("Down", pts[0].X, pts[0].Y);
		foreach (Point p in pts)
			Mouse("Move", p.X, p.Y);
		Mouse("Up", pts[pts.Length - 1].X, pts[pts.Length - 1].Y);
	}

	static Point P(int x, int y) { return new Point(x, y); }

	/// <summary>
	/// The tests read R of the result as hue and B as lightness.
	/// </summary>
	static Color Hsl(Color c) { return ToolHelper.RGBtoHSL(c); }

	static bool Near(int a, int b, int tol) { return Math.Abs(a - b) <= tol; }

	static bool Same(Color a, Color b)
	{
		// All four channels must lie within 4 of each other, an inclusive range.
		return Near(a.A, b.A, 4) && Near(a.R, b.R, 4) && Near(a.G, b.G, 4) && Near(a.B, b.B, 4);
	}

	// Pixels that differ by more than the thumbnail's rounding (PaintImage is rebuilt from
	// OriginalImage through the layer's colour matrix).
	static int Changed(Bitmap before, Bitmap after)
	{
		// Both bitmaps must be the same size, because before's dimensions index after.
		int n = 0;
		for (int y = 0; y < before.Height; y++)
			for (int x = 0; x < before.Width; x++)
				if (!Same(before.GetPixel(x, y), after.GetPixel(x, y))) n++;
		return n;
	}

	[Fact]
	public void Brush_PaintsItsColourAlongTheStroke_AndWorkAreaUndoTakesItBack()
	{
		NewLayer(100, 100, (x, y) => Color.Gray);
		BrushSlider slider = new BrushSlider();
		slider.Visible = false;	// held hidden in its place, as the Tools panel holds it
		form.Controls.Add(slider);
		form.Show();
		// Its bars are inside it on screen, not in Mono's holding window.
		foreach (Control c in slider.Controls)
			Assert.Equal(slider.PointToScreen(c.Location), c.PointToScreen(Point.Empty));
		slider.PenWidth = 10;
		slider.Intensivity = 80;
		slider.PenTransparency = 255;
		slider.SelectedColor = Color.Red;
		Bradanor.SA.Tools.Brush brush = Use<Bradanor.SA.Tools.Brush>(Tool.Brush);
		brush.Radius = slider.PenWidth / 2;	// 5: the dab spacing Radius/6 is 0
		brush.SolidRadius = slider.Intensivity / 100f;
		brush.CurrentColor = slider.SelectedColor;
		brush.PenTransparency = (byte)slider.PenTransparency;

		Stroke(P(20, 50), P(80, 50));

		// Row 50 is checked every 5 px along the whole stroke for strong red.
		for (int x = 20; x <= 80; x += 5)
			Assert.True(Paint.GetPixel(x, 50).R > 200 && Paint.GetPixel(x, 50).G < 60, "no paint at " + x);
		// Row 20 is 30 px from the stroke, well outside radius 5, so it keeps its gray of 128.
		Assert.True(Near(Paint.GetPixel(50, 20).R, 128, 4) && Near(Paint.GetPixel(50, 20).G, 128, 4));

		wa.Undo();
		Assert.True(Near(Paint.GetPixel(50, 50).R, 128, 4) && Near(Paint.GetPixel(50, 50).G, 128, 4));
	}

	[Fact]
	public void Eraser_LowersAlphaWithItsMask_AndNeverRaisesIt()
	{
		// Left of x 70 is opaque blue. The right part has alpha 40, so the test can see whether
		// erasing ever raises alpha.
		NewLayer(100, 100, (x, y) => x < 70 ? Color.Blue : Color.FromArgb(40, Color.Blue));
		PenSlider pen = new PenSlider();
		pen.PenWidth = 40;
		pen.Intensivity = 50;
		Cleaner eraser = Use<Cleaner>(Tool.Cleaner);
		eraser.SolidRadius = pen.Intensivity / 100f;
		eraser.Radius = pen.PenWidth / 2;

		Stroke(P(50, 50));
		Stroke(P(75, 50));

		Assert.Equal(0, Paint.GetPixel(50, 50).A);
		// (58, 50) is 8 px from the first dab and 17 px from the second, both inside radius 20, so
		// its alpha is only partly removed.
		int rim = Paint.GetPixel(58, 50).A;
		Assert.True(rim > 0 && rim < 255, "rim alpha " + rim);
		// (50, 75) is 25 px below the first dab, outside its radius, so it stays opaque.
		Assert.Equal(255, Paint.GetPixel(50, 75).A);
		Assert.Equal(0, Paint.GetPixel(75, 50).A);
		Assert.True(Paint.GetPixel(84, 50).A <= 40);
	}

	[Fact]
	public void Diffuser_SoftensUnderTheStrokeOnly()
	{
		// In this checkerboard every pair of horizontal neighbours differs by 255 in each channel.
		NewLayer(100, 100, (x, y) => (x + y) % 2 == 0 ? Color.Black : Color.White);
		SimplePenSlider pen = new SimplePenSlider();
		pen.PenWidth = 30;
		Diffuser diffuser = Use<Diffuser>(Tool.Diffuser);
		diffuser.Radius = pen.PenWidth / 2;

		Stroke(P(40, 50), P(60, 50));

		Assert.True(Math.Abs(Paint.GetPixel(50, 50).R - Paint.GetPixel(51, 50).R) < 128);
		// Row 10 is 40 px from the stroke, beyond radius 15, so the full contrast remains.
		Assert.True(Math.Abs(Paint.GetPixel(50, 10).R - Paint.GetPixel(51, 10).R) > 200);
	}

	[Fact]
	public void ColorizerAndDyer_TakeTheColoursHue_KeepingLightness()
	{
		NewLayer(100, 100, (x, y) => x < 50 ? Color.FromArgb(180, 90, 90) : Color.FromArgb(70, 140, 70));
		Color before = Paint.GetPixel(25, 50);
		ColorizerSlider slider = new ColorizerSlider();
		slider.SelectedColor = Color.Blue;
		Colorizer colorizer = Use<Colorizer>(Tool.Colorizer);
		colorizer.Radius = 20;
		colorizer.Fade = slider.Fade;
		colorizer.CurrentColor = slider.SelectedColor;

		Stroke(P(25, 50));

		Color hsl = Hsl(Paint.GetPixel(25, 50));
		Assert.True(Near(hsl.R, Hsl(Color.Blue).R, 3) && Near(hsl.B, Hsl(before).B, 3), "colorized " + hsl);
		// (25, 10) is 40 px from the radius 20 dab, so it keeps its original hue.
		Assert.True(Near(Hsl(Paint.GetPixel(25, 10)).R, Hsl(before).R, 3));
		// Leaving the tool keeps the strokes when the layer is rebuilt from its base image.
		Use<Rotator>(Tool.Rotate).Update();
		Assert.True(Near(Hsl(Paint.GetPixel(25, 50)).R, Hsl(Color.Blue).R, 3), "kept " + Paint.GetPixel(25, 50));

		DyerSlider dyerSlider = new DyerSlider();
		Dyer dyer = Use<Dyer>(Tool.Dyer);
		dyerSlider.DyerObject = dyer;
		dyerSlider.PreviewImage = Paint;
		dyerSlider.SelectedColor = Color.Lime;
		Color right = Paint.GetPixel(75, 10);

		// One click in the left half is enough for the assertions below to expect Lime's hue at
		// (10, 10) and also at (75, 10) in the green half, with lightness kept.
		Mouse("Down", 5, 5);
		Mouse("Up", 5, 5);

		foreach (Point p in new Point[] { P(10, 10), P(75, 10) })
			Assert.True(Near(Hsl(Paint.GetPixel(p.X, p.Y)).R, Hsl(Color.Lime).R, 3), "dyed " + p + Paint.GetPixel(p.X, p.Y));
		Assert.True(Near(Hsl(Paint.GetPixel(75, 10)).B, Hsl(right).B, 3), "lightness " + Paint.GetPixel(75, 10) + right);
	}

	[Fact]
	public void Shiner_AddsBrightPointsOnOpaquePixels()
	{
		// Dark gray with R 40 above row 80 and fully transparent below, so a count of R above 60
		// finds only added points.
		NewLayer(100, 100, (x, y) => y < 80 ? Color.FromArgb(40, 40, 40) : Color.Transparent);
		ShineSlider slider = new ShineSlider();
		slider.Intension = 3;
		slider.SelectedColor = Color.White;
		Shiner shiner = Use<Shiner>(Tool.Shiner);
		shiner.Size = 10;
		shiner.Intension = slider.Intension;
		shiner.SelectedColor = slider.SelectedColor;

		Stroke(P(30, 40), P(70, 40));

		int bright = 0;
		for (int y = 20; y < 60; y++)
			for (int x = 10; x < 90; x++)
				if (Paint.GetPixel(x, y).R > 60) bright++;
		Assert.True(bright > 5, "bright points " + bright);
		Assert.Equal(0, Paint.GetPixel(50, 90).A);
	}

	[Fact]
	public void CombScatterAndScissors_WorkOnHairOnly()
	{
		Layer layer = NewLayer(100, 100, (x, y) => (x / 4 + y / 4) % 2 == 0 ? Color.Brown : Color.Wheat);
		Bitmap before = (Bitmap)Paint.Clone();
		Use<Comb>(Tool.Comb);
		Stroke(P(50, 30), P(50, 40), P(50, 50));
		// The layer's part type is still undefined here, so combing leaves every pixel as it was.
		Assert.Equal(0, Changed(before, Paint));

		layer.PartInfo.type = (int)EpiTypes.PitHair;
		CombSlider combSlider = new CombSlider();
		// The comb is still the current tool, so its object is taken again without switching
		// tools.
		Comb comb = (Comb)tm.ToolObject;
		comb.Length = 60;
		comb.Thickness = combSlider.Thickness;
		Stroke(P(50, 30), P(50, 40), P(50, 50));
		Assert.True(Changed(before, Paint) > 50, "comb");

		before = (Bitmap)Paint.Clone();
		FreeFormer scatter = Use<FreeFormer>(Tool.Scatter);
		scatter.Radius = 20;
		scatter.Intension = 0.5f;
		Stroke(P(20, 70), P(30, 70), P(40, 70), P(50, 70));
		Assert.True(Changed(before, Paint) > 50, "scatter");

		Scissor scissor = Use<Scissor>(Tool.Scissor);
		scissor.Intension = 2;
		Stroke(P(20, 20), P(30, 20), P(40, 20), P(50, 20), P(60, 20));
		int thinned = 0;
		// Only rows 0 to 49 are counted, the band around the scissor stroke at row 20.
		for (int y = 0; y < 50; y++)
			for (int x = 0; x < 100; x++)
				if (Paint.GetPixel(x, y).A < 255) thinned++;
		Assert.True(thinned > 20, "thinned " + thinned);
	}

	[Fact]
	public void Dropper_ReadsTheColourUnderItsHotSpot_AndTellsTheManager()
	{
		NewLayer(100, 100, (x, y) => x < 50 ? Color.Red : Color.Blue);
		Dropper dropper = Use<Dropper>(Tool.Dropper);
		Color told = Color.Empty;
		// told changes only on Dropper notifications, so it shows what the manager reported.
		tm.ToolPropertyChanged += (s, a) => { if (a.Tool == Tool.Dropper) told = ((Dropper)a.ToolObject).Color; };

		// The sampled point is 15 left and 4 below the cursor.
		Mouse("Down", 35, 46);
		Assert.True(Same(Color.Red, dropper.Color), "picked " + dropper.Color);
		// Following the offset above, this samples (80, 50) in the blue half. The handler is
		// expected to have reported that colour by the time Up returns.
		Mouse("Move", 95, 46);
		Mouse("Up", 95, 46);
		Assert.True(Same(Color.Blue, told), "told " + told);
	}

	[Fact]
	public void Effects_ChangeTheLayer_AsTheySay()
	{
		// 3 px squares of reddish and bluish, so (2, 1) and (3, 1) sit on either side of an edge
		// where R differs by 140.
		Layer layer = NewLayer(60, 60, (x, y) => (x / 3 + y / 3) % 2 == 0 ? Color.FromArgb(200, 60, 60) : Color.FromArgb(60, 60, 200));
		Func<Bitmap> original = () => (Bitmap)layer.OriginalImage;
		Bitmap before = (Bitmap)original().Clone();

		BlurSlider blur = new BlurSlider();
		blur.Intensity = 1;
		blur.SetWorkArea(wa);
		blur.BlurObject.Apply();
		int edge = Math.Abs(original().GetPixel(2, 1).R - original().GetPixel(3, 1).R);
		Assert.True(edge < 100, "blur edge " + edge);

		SharpenSlider sharpen = new SharpenSlider();
		sharpen.SetWorkArea(wa, new Sharpen(wa));
		sharpen.EffectObject.Apply();
		Assert.True(Math.Abs(original().GetPixel(2, 1).R - original().GetPixel(3, 1).R) > edge, "sharpen");

		JitterSlider jitter = new JitterSlider();
		jitter.Degree = 5;
		jitter.SetWorkArea(wa);
		Bitmap b = (Bitmap)original().Clone();
		jitter.JitterObject.Apply();
		Assert.True(Changed(b, original()) > 100, "jitter");

		Zebra zebra = new Zebra(wa);
		zebra.CyclesCount = 1;
		zebra.Apply();
		// With one cycle the hue runs across the width, red at the left and violet at the right
		// edge.
		Assert.True(Near(Hsl(original().GetPixel(2, 30)).R, Hsl(Color.Red).R, 6), "zebra stripe 1");
		Assert.True(Near(Hsl(original().GetPixel(57, 30)).R, Hsl(Color.Violet).R, 6), "zebra stripe 7");

		// The sharpen slider is reused to host a GrayScaler effect.
		sharpen.SetWorkArea(wa, new GrayScaler(wa));
		sharpen.EffectObject.Apply();
		Color g = original().GetPixel(30, 30);
		Assert.True(Near(g.R, g.G, 2) && Near(g.G, g.B, 2), "gray " + g);

		// Five undos, one for each of blur, sharpen, jitter, zebra and grayscale, must bring back
		// the starting pixels.
		for (int i = 0; i < 5; i++)
			wa.Undo();
		Assert.Equal(0, Changed(before, original()));
	}

	[Fact]
	public void Rotator_TurnsTheLayer_AndZoomerScalesIt()
	{
		// 80 by 40, red on the left half and blue on the right.
		Layer layer = NewLayer(80, 40, (x, y) => x < 40 ? Color.Red : Color.Blue);
		RectangleF r = layer.DisplayRectangle;
		Rotator rotator = Use<Rotator>(Tool.Rotate);
		rotator.Angle = 90;
		rotator.Update();
		RectangleF t = layer.DisplayRectangle;
		Assert.True(Near((int)t.Width, (int)r.Height, 1) && Near((int)t.Height, (int)r.Width, 1), "rotated " + t);
		Bitmap img = (Bitmap)layer.OriginalImage;
		// After the 90 degree turn the red half is expected along the top of the now 40 by 80
		// image.
		Assert.Equal(Color.Red.ToArgb(), img.GetPixel(img.Width / 2, 5).ToArgb());
		// A layer added while the rotate dialog stays open is left as it is.
		wa.AddLayer((Image)new Bitmap(20, 20));
		Layer added = wa.ActiveLayer;
		Assert.NotSame(layer, added);
		RectangleF a = added.DisplayRectangle;
		rotator.Update();
		Assert.Equal(a, added.DisplayRectangle);
		wa.ActiveLayer = layer;

		tm.CurrentTool = Tool.None;
		float w = layer.DisplayRectangle.Width;
		Use<Zoomer>(Tool.Zoomer);
		// A left button release zooms in by more than 10%, and a right button release should undo
		// that to within 1 px.
		Mouse("Up", 10, 10);
		Assert.True(layer.DisplayRectangle.Width > w * 1.1f, "zoomed in " + layer.DisplayRectangle);
		Mouse("Up", 10, 10, MouseButtons.Right);
		Assert.True(Near((int)layer.DisplayRectangle.Width, (int)w, 1), "zoomed out " + layer.DisplayRectangle);
	}

	[Fact]
	public void GifExport_KeepsTransparency()
	{
		// A new ARGB bitmap starts fully transparent, so every pixel but (5, 5) checks that
		// transparency survives.
		Bitmap bmp = new Bitmap(10, 10, PixelFormat.Format32bppArgb);
		bmp.SetPixel(5, 5, Color.Red);
		// GetTempFileName creates an empty file, which the save then overwrites.
		string file = System.IO.Path.GetTempFileName();
		ToolHelper.SaveGifWithTransparentSupport(bmp, file);
		using (Bitmap gif = new Bitmap(file))
		{
			Assert.Equal(0, gif.GetPixel(0, 0).A);
			Assert.Equal(Color.Red.ToArgb(), gif.GetPixel(5, 5).ToArgb());
		}
		System.IO.File.Delete(file);
	}
}
