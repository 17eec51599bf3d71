/*
 * Tests colour and spin controls and the progress dialog by finding child controls and pressing or
 * clicking them. Find searches the control tree for the first control of a type, and Press calls
 * the protected OnMouseDown as a user's left-button press would. The colour-picker test works
 * inside the modal dialog's Shown event and checks the results after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.SA.Gui;
using Xunit;

public class GuiControlsTests
{
	/// <summary>
	/// Depth-first in Controls order, so a nested match inside an earlier child wins over a later
	/// sibling; returns null if nothing matches.
	/// </summary>
	static T Find<T>(Control parent) where T : Control
	{
		foreach (Control c in parent.Controls)
		{
			if (c is T)
				return (T)c;
			T found = Find<T>(c);
			if (found != null)
				return found;
		}
		return null;
	}

	// The user's press, as the control receives it.
	static void Press(Control c, int x, int y)
	{
		typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
	}

	[Fact]
	public void ColorPickerDlg_ReturnsColourPickedOnHueSatAndLum()
	{
		using (ColorPickerDlg dlg = new ColorPickerDlg())
		{
			dlg.SelectedColor = Color.FromArgb(20, 90, 200);
			HueSatSelector hueSat = Find<HueSatSelector>(dlg);
			LumSelector lum = Find<LumSelector>(dlg);
			Color expected = Color.Empty;
			Exception error = null;
			// ShowDialog blocks, so the presses run from Shown. Any exception is stored and the
			// dialog closed, so the test fails on the assert instead of hanging.
			dlg.Shown += delegate
			{
				try
				{
					// The colour comes from the hue/saturation pick, at the luminance picked before.
					Press(lum, 5, lum.Height / 3);
					// The middle of the width gives hue 128; the press a third of the way down the
					// luminance bar is expected to give 150..190.
					Press(hueSat, hueSat.Width / 2, hueSat.Height / 4);
					expected = ColorHelper.HSLtoRGB((byte)hueSat.Hue, (byte)hueSat.Saturation, (byte)lum.Lum);
					dlg.AcceptButton.PerformClick();
				}
				catch (Exception ex)
				{
					error = ex;
					dlg.Close();
				}
			};

			DialogResult result = dlg.ShowDialog();
			Assert.Null(error);
			Assert.Equal(DialogResult.OK, result);
			Assert.Equal(128, hueSat.Hue);
			Assert.InRange(lum.Lum, 150, 190);
			Assert.Equal(expected.ToArgb(), dlg.SelectedColor.ToArgb());
			// This shows the picks really changed the colour instead of keeping the initial one.
			Assert.NotEqual(Color.FromArgb(20, 90, 200).ToArgb(), expected.ToArgb());
		}
	}

	[Fact]
	public void ColorHelper_RoundTripsThroughHsl()
	{
		Color[] colors = { Color.Red, Color.FromArgb(0, 128, 255), Color.FromArgb(200, 180, 30), Color.Gray, Color.White, Color.Black };
		foreach (Color c in colors)
		{
			Color hsl = ColorHelper.RGBtoHSL(c);
			// RGBtoHSL packs hue, saturation and luminance into R, G and B, so red becomes (0,
			// 255, 128); the round trip may drift up to 2 per channel.
			Color back = ColorHelper.HSLtoRGB(hsl.R, hsl.G, hsl.B);
			Assert.InRange(back.R - c.R, -2, 2);
			Assert.InRange(back.G - c.G, -2, 2);
			Assert.InRange(back.B - c.B, -2, 2);
		}
		Assert.Equal(Color.FromArgb(0, 255, 128).ToArgb(), ColorHelper.RGBtoHSL(Color.Red).ToArgb());
	}

	[Fact]
	public void SkinSpinEdit_StopsAtMinAndMaxValue()
	{
		using (Form form = new Form())
		{
			SkinSpinEdit spin = new SkinSpinEdit();
			spin.MaxValue = 9900;
			spin.MinValue = 200;
			spin.Step = 100;
			spin.Value = 9700;
			int changes = 0;
			spin.ValueChanged += new SkinSpinEdit.ValueChangedHandler(delegate { changes++; });
			form.Controls.Add(spin);
			form.Show();
			// Automatic scaling widens the box; its buttons stay at its right edge.
			form.Scale(new SizeF(1.3f, 1f));
			Assert.Equal(spin.Width, spin.upBtn.Right);

			// Trace: 9700 goes to 9800, then 9900, then stays at 9900 twice; ValueChanged fires
			// only for the 2 real changes.
			for (int i = 0; i < 4; i++)
				spin.upBtn.PerformClick();
			Assert.Equal(9900, spin.Value);
			Assert.Equal(2, changes);

			// 400 steps down to 300, then 200, then stays there.
			spin.Value = 400;
			for (int i = 0; i < 4; i++)
				spin.downBtn.PerformClick();
			Assert.Equal(200, spin.Value);
		}
	}

	[Fact]
	public void ProgressDlg_ShowsProgressAndReportsCancel()
	{
		using (ProgressDlg dlg = new ProgressDlg())
		{
			dlg.Show();
			dlg.Progress = 40;
			Assert.Equal(40, dlg.Progress);

			SkinProgressBar bar = Find<SkinProgressBar>(dlg);
			using (Bitmap bmp = new Bitmap(bar.Width, bar.Height))
			{
				bar.DrawToBitmap(bmp, new Rectangle(0, 0, bar.Width, bar.Height));
				int y = bar.Height / 2;
				// At 40% progress, 30% of the width is filled with ForeColor and 60% is not.
				Assert.Equal(bar.ForeColor.ToArgb(), bmp.GetPixel(bar.Width * 30 / 100, y).ToArgb());
				Assert.NotEqual(bar.ForeColor.ToArgb(), bmp.GetPixel(bar.Width * 60 / 100, y).ToArgb());
			}

			Assert.False(dlg.CancelPressed);
			// The first SkinButton found in the dialog is the one expected to set CancelPressed.
			Find<SkinButton>(dlg).PerformClick();
			Assert.True(dlg.CancelPressed);
		}
	}
}
