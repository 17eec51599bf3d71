/*
 * Round-trips the program's file formats through a temporary folder: projects with layers and
 * snapshots, project version and preview reading, parts in the serialized and older binary
 * layouts, TGA images, and the XML localizer. Sample builds a 4 x 2 bitmap with known alpha.
 * AssertSampleAlpha checks one pixel in each half of it, which shows whether alpha survives a save
 * and load. Each format is also fed a PNG under its own extension and a missing path, and the test
 * checks that both are refused.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using Bradanor.SA.IO;
using Xunit;

public class IOTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test writes into its own folder.
	/// </summary>
	private readonly string dir = Path.Combine(Path.GetTempPath(), "io-" + Guid.NewGuid().ToString("N"));

	public IOTests()
	{
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		// The recursive delete removes every file a test wrote.
		Directory.Delete(dir, true);
	}

	// 4 x 2 pixels: the left half half-transparent, the right half opaque.
	private static Bitmap Sample()
	{
		// The 32-bit ARGB format is needed so that the 128 alpha is actually stored.
		Bitmap bmp = new Bitmap(4, 2, PixelFormat.Format32bppArgb);
		for (int x = 0; x < 4; x++)
			for (int y = 0; y < 2; y++)
				bmp.SetPixel(x, y, Color.FromArgb(x < 2 ? 128 : 255, 200, 50, 10));
		return bmp;
	}

	private static void AssertSampleAlpha(Image img)
	{
		Assert.Equal(new Size(4, 2), img.Size);
		Assert.Equal(128, ((Bitmap)img).GetPixel(0, 1).A);
		Assert.Equal(255, ((Bitmap)img).GetPixel(3, 1).A);
	}

	private static LayerInfo SampleLayer(int type)
	{
		LayerInfo li = new LayerInfo();
		// The rectangle's size matches the 4 x 2 image, and its left edge of 10 is checked after
		// loading.
		li.m_Rect = new RectangleF(10, 20, 4, 2);
		li.m_pPaintImage = Sample();
		li.m_PartInfo = new SPartInfo(type);
		return li;
	}

	private string SaveProject()
	{
		WorkAreaInfo snapshot = new WorkAreaInfo();
		// The snapshot holds a beard layer and the project a hair layer, so the loaded types show
		// which list each layer came back in.
		snapshot.m_arrLayInfos.Add(SampleLayer((int)EpiTypes.PitBeard));
		snapshot.m_previewImage = Sample();

		WorkAreaInfo project = new WorkAreaInfo();
		// A 6 x 5 preview differs from the 4 x 2 sample, so the preview test can tell it apart
		// from the layer images.
		project.m_previewImage = new Bitmap(6, 5);
		project.m_nXOffset = 7;
		project.m_strHairStyle = "bob";
		project.m_arrLayInfos.Add(SampleLayer((int)EpiTypes.PitHair));
		project.AddSnapShot(snapshot);
		string path = Path.Combine(dir, "p.hpr");
		Assert.True(project.SaveProject102(path));
		return path;
	}

	[Fact]
	public void WorkAreaInfo_LoadsSavedProjectWithLayersAndSnapshots()
	{
		WorkAreaInfo loaded = new WorkAreaInfo();
		Assert.True(loaded.LoadProject102(SaveProject()));

		Assert.Equal(7, loaded.m_nXOffset);
		Assert.Equal("bob", loaded.m_strHairStyle);
		LayerInfo layer = (LayerInfo)Assert.Single(loaded.m_arrLayInfos);
		Assert.Equal((int)EpiTypes.PitHair, layer.m_PartInfo.type);
		Assert.Equal(10f, layer.m_Rect.Left);
		AssertSampleAlpha(layer.m_pPaintImage);

		WorkAreaInfo snapshot = (WorkAreaInfo)Assert.Single(loaded.GetSnapShots());
		AssertSampleAlpha(snapshot.m_previewImage);
		layer = (LayerInfo)Assert.Single(snapshot.m_arrLayInfos);
		Assert.Equal((int)EpiTypes.PitBeard, layer.m_PartInfo.type);
		AssertSampleAlpha(layer.m_pPaintImage);

		// A project that holds a type no project holds is refused.
		WorkAreaInfo foreign = new WorkAreaInfo();
		foreign.m_previewImage = Sample();
		foreign.m_arrViews["view"] = new Version(1, 2);
		string path = Path.Combine(dir, "foreign.hpr");
		// The save itself succeeds; only loading returns false.
		Assert.True(foreign.SaveProject102(path));
		Assert.False(new WorkAreaInfo().LoadProject102(path));
	}

	[Fact]
	public void ProjectPreviewInfo_ReadsVersionAndPreview()
	{
		string path = SaveProject();
		using (FileStream fs = File.OpenRead(path))
			Assert.Equal(VersionInfo.NewVersion, ProjectPreviewInfo.GetVersionInfo(fs, false));
		Assert.Equal(new Size(6, 5), ProjectPreviewInfo.GetProjectPreview(path).Size);
	}

	[Fact]
	public void ProjectFiles_OfAnotherFormatOrMissing_AreRefused()
	{
		string png = Path.Combine(dir, "a.hpr");
		// A PNG under a project extension is judged by its content: its version reads as
		// BadVersion and it has no preview.
		Sample().Save(png, ImageFormat.Png);
		string missing = Path.Combine(dir, "none.hpr");

		using (FileStream fs = File.OpenRead(png))
			Assert.Equal(VersionInfo.BadVersion, ProjectPreviewInfo.GetVersionInfo(fs, false));
		Assert.Null(ProjectPreviewInfo.GetProjectPreview(png));
		// A missing file gives null rather than an exception.
		Assert.Null(ProjectPreviewInfo.GetProjectPreview(missing));
	}

	[Fact]
	public void HMFilePart_OpensNewAndOldPartsWithImageAlphaAndPartInfo()
	{
		// A part as a layer saves it (Layer.SaveAsPart).
		string newPart = Path.Combine(dir, "new.hmp");
		// Glasses for the new layout and a hat for the old one let the loop tell which file it
		// opened.
		LayerInfo li = SampleLayer((int)EpiTypes.PitGlasses);
		li.Flags = SerializationFlags.Part;
		using (Stream stream = File.Create(newPart))
			new BinaryFormatter().Serialize(stream, li);

		// An old-format part: header, part info, then the colour image and an alpha image (blue = alpha).
		string oldPart = Path.Combine(dir, "old.hmp");
		// Grey 128 on the left and white on the right put 128 and 255 in the blue channel,
		// matching the sample's alpha.
		Bitmap alpha = new Bitmap(4, 2);
		for (int x = 0; x < 4; x++)
			for (int y = 0; y < 2; y++)
				alpha.SetPixel(x, y, x < 2 ? Color.FromArgb(128, 128, 128) : Color.White);
		byte[] rgb = HMFilePart.ConvertImageToByteArray(Sample());
		byte[] alphaBytes = HMFilePart.ConvertImageToByteArray(alpha);
		using (BinaryWriter bw = new BinaryWriter(File.Create(oldPart)))
		{
			// The header is 5 one-byte ASCII characters followed by 21 ints: 5 header ints and 16
			// part-info ints, so 5 + 84 = 89 bytes. The third and fifth ints point to the colour
			// image at 89 and the alpha image right after it.
			int rgbOffset = 5 + 5 * 4 + 16 * 4;
			bw.Write("HMFP\0".ToCharArray());
			foreach (int v in new int[] { 100, 0, rgbOffset, 0, rgbOffset + rgb.Length, (int)EpiTypes.PitHat, 0, 0, 0, 0, 0, 0, 0, 0, 1, 50, 10, 20, 0, 0, 0 })
				bw.Write(v);
			bw.Write(rgb);
			bw.Write(alphaBytes);
		}

		foreach (string path in new string[] { newPart, oldPart })
		{
			HMFilePart part = new HMFilePart();
			Assert.True(part.Open(path, true));
			// Both layouts must yield the same part type field and the same image with alpha.
			Assert.Equal(path == newPart ? (int)EpiTypes.PitGlasses : (int)EpiTypes.PitHat, part.PartInfo.type);
			AssertSampleAlpha(part.LoadHMImage());
			part.Close();
		}

		string png = Path.Combine(dir, "a.hmp");
		Sample().Save(png, ImageFormat.Png);
		// Both a PNG renamed to .hmp and a missing file make Open return false.
		Assert.False(new HMFilePart().Open(png, true));
		Assert.False(new HMFilePart().Open(Path.Combine(dir, "none.hmp"), true));
	}

	[Fact]
	public void TgaCodec_SavesAndLoadsWithAlpha()
	{
		string tga = Path.Combine(dir, "a.tga");
		Bitmap opaque = new Bitmap(3, 2, PixelFormat.Format24bppRgb);
		// This pixel lies off the first row and column, so a flipped or shifted read would give a
		// different colour.
		opaque.SetPixel(2, 1, Color.FromArgb(1, 2, 3));
		TgaCodec.SaveImage(opaque, tga);
		Bitmap loaded = (Bitmap)HMImageLoader.ImageFromFile(tga);
		Assert.Equal(PixelFormat.Format24bppRgb, loaded.PixelFormat);
		Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), loaded.GetPixel(2, 1).ToArgb());

		TgaCodec.SaveImage(Sample(), tga);
		// A 32-bit source is written with alpha and read back with its 128 and 255 values.
		loaded = TgaCodec.LoadImage(tga);
		AssertSampleAlpha(loaded);
		Assert.Equal(Color.FromArgb(128, 200, 50, 10), loaded.GetPixel(1, 0));

		string png = Path.Combine(dir, "b.tga");
		Sample().Save(png, ImageFormat.Png);
		// LoadImage returns null, without throwing, for both non-TGA content and a missing file.
		Assert.Null(TgaCodec.LoadImage(png));
		Assert.Null(TgaCodec.LoadImage(Path.Combine(dir, "none.tga")));
	}

	[Fact]
	public void Localizer_RefusesMissingFileAndOtherFormat()
	{
		string png = Path.Combine(dir, "a.xml");
		Sample().Save(png, ImageFormat.Png);
		// Unlike the readers above, the Localizer constructor throws: FileNotFoundException for a
		// missing file and XmlException for non-XML content.
		Assert.Throws<FileNotFoundException>(() => new Localizer(Path.Combine(dir, "none.xml")));
		Assert.Throws<XmlException>(() => new Localizer(png));
	}
}
