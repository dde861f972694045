/*
 * Runs each slide, flip and fall effect forward onto a red page and back to the blue root,
 * checking the screen centre both times. It also checks that the PocketFrog effects share one
 * display until the screen orientation changes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Lanrolia.FlowFX;
using Lanrolia.GapiDrawNet;
using Lanrolia.PocketFrog;
using Microsoft.WindowsCE.Forms;
using Xunit;

public class EffectTests
{
	/// <summary>
	/// Lets a test see which display the PocketFrog effects share.
	/// </summary>
	class DisplayProbe : PfSlideEffect
	{
		/// <summary>
		/// Exposes the display field that the PocketFrog effects share.
		/// </summary>
		public static Display Shared
		{
			get { return display; }
		}
	}

	/// <summary>
	/// The screen's colour at the given point, read as the GapiDraw effects read the screen.
	/// </summary>
	static int ScreenAt(int x, int y)
	{
		// Captures the whole 240x320 screen from row 0.
		byte[] image = ImageUtils.CaptureScreen(240, 320, 0);
		using (Bitmap bitmap = new Bitmap(new MemoryStream(image)))
		{
			return bitmap.GetPixel(x, y).ToArgb();
		}
	}

	[Theory]
	[InlineData(typeof(PfSlideEffect))]
	[InlineData(typeof(PfFlipEffect))]
	[InlineData(typeof(PfFallEffect))]
	[InlineData(typeof(GdSlideEffect))]
	[InlineData(typeof(GdFlipEffect))]
	[InlineData(typeof(GdFallEffect))]
	public void EffectPaintsThePageThenTheRootOnBack(Type effectType)
	{
		// The GapiDraw effects open their display on the root's window.
		GapiDrawEffect.hh = Ui.Run(() => Ui.Root.Handle);
		Page page = Ui.Run(() => new Page("One", Color.Red));
		ManualResetEvent done = Ui.Forward(page, (Effect)Activator.CreateInstance(effectType));
		Assert.Equal(Color.Red.ToArgb(), ScreenAt(120, 160));

		Ui.Run(page.PressEscape);
		Ui.Wait(done);
		Assert.Equal(Color.Blue.ToArgb(), ScreenAt(120, 160));
	}

	[Fact]
	public void NewOrientationOpensANewDisplay()
	{
		Page page = Ui.Run(() => new Page("One", Color.Red));
		ManualResetEvent done = Ui.Forward(page, new DisplayProbe());
		Display opened = DisplayProbe.Shared;
		Ui.Run(page.PressEscape);
		Ui.Wait(done);
		// With the orientation unchanged, the second run reuses the shared display.
		Assert.Same(opened, DisplayProbe.Shared);

		SystemSettings.ScreenOrientation = ScreenOrientation.Angle90;
		try
		{
			done = Ui.Forward(page, new DisplayProbe());
			// After a turn to Angle90, Forward opens a new display.
			Assert.NotSame(opened, DisplayProbe.Shared);
			Ui.Run(page.PressEscape);
			Ui.Wait(done);
		}
		finally
		{
			// Resetting in finally returns later tests to the upright orientation.
			SystemSettings.ScreenOrientation = ScreenOrientation.Angle0;
		}
	}
}
