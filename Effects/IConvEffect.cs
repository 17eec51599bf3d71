/*
 * Declares the contract for effects: applying to the work area's layers and transforming a bitmap,
 * with a derived interface adding integer Intensity and Weight settings.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Bradanor.SA.Gui;
using Bradanor.SA.MarshalDialogs;
using Bradanor.SA.Core;
using Bradanor.SA.IO;
using Bradanor.SA.Tools;

namespace Bradanor.SA.Effects
{
	public interface IEffectApplictator
	{
		// Применить эффект для слоёв рабочей области
		bool Apply();
		Bitmap Transform(Bitmap b);
	}

	public interface IConvEffectApplictator :IEffectApplictator
	{
		int Intensity
		{
			get;set;
		}
		int Weight
		{
			get;set;
		}
	}
}
