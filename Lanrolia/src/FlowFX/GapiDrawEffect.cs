/*
 * Base for GapiDraw transitions. The first Swap creates one GapiDraw instance and display, which
 * are kept in static fields shared by every subclass. The display opens on the handle stored in hh
 * at that first call, so hh must be assigned before it. TakeScreenShot captures the screen,
 * shifted by a vertical offset, into a new GapiSurface that the caller disposes.
 */
using System;
using Lanrolia.GapiDrawNet;
using System.Windows.Forms;

namespace Lanrolia.FlowFX 
{
	public abstract class GapiDrawEffect : Effect
	{
		private static IntPtr gapiDraw;
		protected static GapiDisplay gapiDisplay;
		public static IntPtr hh;
		
		protected GapiDrawEffect()
		{
		}
		
		private void initialise()
		{
			// Only the first call builds the display. Later changes to hh have no effect.
			if (gapiDisplay == null)
			{
				gapiDraw = GdNet.CGapiDraw_Create();
				gapiDisplay = new GapiDisplay(gapiDraw);
				gapiDisplay.OpenDisplay(hh, OpenDisplayOptions.GDDISPLAY_HI_RES_AWARE);
				gapiDisplay.SetDisplayMode(DisplayMode.GDDISPMODE_NORMAL);
			}
		}

		protected GapiSurface TakeScreenShot(int offset)
		{
			GapiSurface surface = new GapiSurface(gapiDraw);
			byte[] image = ImageUtils.CaptureScreen(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, offset);
			surface.CreateSurface(image, CreateSurfaceOptions.NONE, image.Length);
			return surface;
		}

		public override void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
		{
			base.Swap(lastForm, nextForm, opening);
			initialise();
		}
	}
}
