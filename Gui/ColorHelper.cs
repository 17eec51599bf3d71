using System;
using System.Drawing;

namespace Bradanor.SA.Gui
{
	/// <summary>
	/// RGB / HSL conversions. An HSL value is packed into a Color: R is the hue, G the saturation
	/// and B the luminance, each on a 0..255 scale (hue 255 is a full turn).
	/// </summary>
	public static class ColorHelper
	{
		public static Color RGBtoHSL(Color rgb)
		{
			float r = rgb.R / 255f, g = rgb.G / 255f, b = rgb.B / 255f;
			float max = Math.Max(r, Math.Max(g, b));
			float min = Math.Min(r, Math.Min(g, b));
			float l = (max + min) / 2f;
			float h = 0f, s = 0f;
			float d = max - min;
			if (d > 0f)
			{
				s = (l <= 0.5f) ? d / (max + min) : d / (2f - max - min);
				if (max == r)
					h = (g - b) / d;
				else if (max == g)
					h = 2f + (b - r) / d;
				else
					h = 4f + (r - g) / d;
				h /= 6f;
				if (h < 0f)
					h += 1f;
			}
			return Color.FromArgb(ToByte(h), ToByte(s), ToByte(l));
		}

		public static Color HSLtoRGB(byte h, byte s, byte l)
		{
			float hue = h / 255f, sat = s / 255f, lum = l / 255f;
			if (s == 0)
				return Color.FromArgb(l, l, l);
			float q = (lum < 0.5f) ? lum * (1f + sat) : lum + sat - lum * sat;
			float p = 2f * lum - q;
			return Color.FromArgb(
				ToByte(HueToRGB(p, q, hue + 1f / 3f)),
				ToByte(HueToRGB(p, q, hue)),
				ToByte(HueToRGB(p, q, hue - 1f / 3f)));
		}

		private static float HueToRGB(float p, float q, float t)
		{
			if (t < 0f)
				t += 1f;
			if (t > 1f)
				t -= 1f;
			if (t < 1f / 6f)
				return p + (q - p) * 6f * t;
			if (t < 0.5f)
				return q;
			if (t < 2f / 3f)
				return p + (q - p) * (2f / 3f - t) * 6f;
			return p;
		}

		private static int ToByte(float v)
		{
			return Math.Max(0, Math.Min(255, (int)Math.Round(v * 255f)));
		}
	}
}
