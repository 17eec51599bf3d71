/*
 * Converts Targa files to and from GDI+ bitmaps. LoadImage reads the whole file and checks its
 * 18-byte header. It then gathers the pixel bytes into one buffer, either copied as they are or
 * expanded from RLE packets, and copies that buffer row by row into a locked bitmap. SaveImage
 * writes a header and then each bitmap row from the top down. Both rely on Targa storing pixels as
 * blue, green, red (and alpha), the same byte order that GDI+ uses in memory for its 24- and
 * 32-bit formats, so no bytes are swapped.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Bradanor.SA.IO
{
	/// <summary>
	/// Targa (.tga) images: true colour, 24 bits or 32 bits with alpha; read plain or RLE, written plain.
	/// </summary>
	public class TgaCodec
	{
		private const int TGA_HEADER_SIZE = 18;
		private const int TGA_TRUECOLOR = 2;
		private const int TGA_TRUECOLOR_RLE = 10;
		private const int TGA_TOP_LEFT = 0x20;

		/// <summary>
		/// Loads a Targa file; null when it is missing or not a 24/32-bit true-colour Targa.
		/// </summary>
		public static Bitmap LoadImage(string path)
		{
			try
			{
				byte[] file = File.ReadAllBytes(path);
				// Byte 0 is the length of the image ID field, which sits between the header and
				// the pixels; width and height are 16-bit values at offsets 12 and 14.
				int idLength = file[0], colorMapType = file[1], imageType = file[2];
				int width = BitConverter.ToUInt16(file, 12), height = BitConverter.ToUInt16(file, 14);
				int bpp = file[16], descriptor = file[17];
				// Colour-mapped, greyscale and any other image types are refused, as are empty
				// images.
				if (colorMapType != 0 || (imageType != TGA_TRUECOLOR && imageType != TGA_TRUECOLOR_RLE)
					|| (bpp != 24 && bpp != 32) || width == 0 || height == 0)
					return null;

				int pixelSize = bpp / 8;
				// Example: 100 x 50 pixels at 32 bits need 20000 bytes.
				byte[] data = new byte[width * height * pixelSize];
				int src = TGA_HEADER_SIZE + idLength;
				if (imageType == TGA_TRUECOLOR)
				{
					Buffer.BlockCopy(file, src, data, 0, data.Length);
				}
				else
				{
					for (int pos = 0; pos < data.Length; )
					{
						int packet = file[src++];
						// The low seven bits plus one give the pixel count, so packet 0x83 means 4
						// pixels, or 12 bytes at 24 bits. The count is clipped to the space left
						// in data.
						int count = Math.Min(((packet & 0x7F) + 1) * pixelSize, data.Length - pos);
						if ((packet & 0x80) != 0)
						{
							// run: one pixel repeated
							for (int i = 0; i < count; i += pixelSize)
								Buffer.BlockCopy(file, src, data, pos + i, pixelSize);
							src += pixelSize;
						}
						else
						{
							Buffer.BlockCopy(file, src, data, pos, count);
							src += count;
						}
						pos += count;
					}
				}

				PixelFormat format = (bpp == 32) ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;
				Bitmap bmp = new Bitmap(width, height, format);
				BitmapData bd = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
				// Bitmap rows are padded to Stride, so pixels are copied one row at a time rather
				// than as one block.
				int rowSize = width * pixelSize;
				for (int y = 0; y < height; y++)
				{
					// rows are stored bottom-up unless the descriptor says top-down
					int row = ((descriptor & TGA_TOP_LEFT) != 0) ? y : height - 1 - y;
					// Example: a bottom-up image of height 3 fills bitmap row 0 from stored row 2.
					Marshal.Copy(data, row * rowSize, new IntPtr(bd.Scan0.ToInt64() + (long)y * bd.Stride), rowSize);
				}
				bmp.UnlockBits(bd);
				return bmp;
			}
			catch (Exception e)
			{
				// A short or unreadable file throws inside the try and ends here as null.
				Console.WriteLine(e.Message);
				return null;
			}
		}

		/// <summary>
		/// Saves as an uncompressed Targa: 32 bits when the image has alpha, else 24 bits.
		/// </summary>
		public static void SaveImage(Bitmap image, string path)
		{
			bool alpha = Image.IsAlphaPixelFormat(image.PixelFormat);
			PixelFormat format = alpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;
			int pixelSize = alpha ? 4 : 3;
			byte[] header = new byte[TGA_HEADER_SIZE];
			// Type 2 is uncompressed true colour; the ID length and colour map bytes stay zero.
			header[2] = TGA_TRUECOLOR;
			BitConverter.GetBytes((ushort)image.Width).CopyTo(header, 12);
			BitConverter.GetBytes((ushort)image.Height).CopyTo(header, 14);
			header[16] = (byte)(pixelSize * 8);
			// The top-left origin bit lets rows be written in bitmap order; the 8 gives the number
			// of alpha bits per pixel.
			header[17] = (byte)(TGA_TOP_LEFT | (alpha ? 8 : 0));

			// Locking in the chosen format makes GDI+ hand over pixels at the bit depth written in
			// the header, whatever the bitmap's own format.
			BitmapData bd = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, format);
			try
			{
				using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					fs.Write(header, 0, header.Length);
					byte[] row = new byte[image.Width * pixelSize];
					for (int y = 0; y < image.Height; y++)
					{
						// Only width times pixelSize bytes of each stride are written, which drops
						// the row padding.
						Marshal.Copy(new IntPtr(bd.Scan0.ToInt64() + (long)y * bd.Stride), row, 0, row.Length);
						fs.Write(row, 0, row.Length);
					}
				}
			}
			finally
			{
				image.UnlockBits(bd);
			}
		}
	}
}
