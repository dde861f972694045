/*
 * Base for PocketFrog transitions. Swap calls initialise, which keeps one Display in a static
 * field shared by every subclass. It rebuilds that Display on first use and whenever
 * SystemSettings.ScreenOrientation differs from the orientation stored at the last build.
 * TakeScreenShot uses StretchBlt to copy the foreground window's DC into a new screen-sized
 * Surface that the caller disposes.
 */
using Lanrolia.PocketFrog;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Lanrolia.FlowFX 
{
	public class PocketFrogEffect: Effect
	{
		protected static Display display;
		private static ScreenOrientation lastOrientation;


		[DllImport("gx.dll", EntryPoint="?GXCloseInput@@YAHXZ")]
		private static extern int GXCloseInput();
		
		private void initialise(Form f)
		{
			// Re-initialise on first use or when the orientation changed
			if (display == null || lastOrientation != SystemSettings.ScreenOrientation)
			{
				// The previous display is disposed before the replacement is created.
				if (display != null)
					display.Dispose();
					
				lastOrientation = SystemSettings.ScreenOrientation;
				DisplayParameters parameters = new DisplayParameters(lastOrientation, SwapEffect.SWAP_DISCARD);
				display = Display.Create(new Control(), parameters);
				GXCloseInput();
			}
		}

		protected Surface TakeScreenShot(int offset)
		{
			int width = Screen.PrimaryScreen.Bounds.Width;
			int height = Screen.PrimaryScreen.Bounds.Height;
			Surface surface = new Surface(width, height);
			IntPtr destDc = surface.GetDC(false);
			IntPtr foreWindow = DrawingWrapper.GetForegroundWindow();
			IntPtr foreWindowDc = DrawingWrapper.GetDC(foreWindow);
			// The source and destination sizes are equal, so the copy is 1:1. Subclasses pass
			// -lastForm.Bounds.Y as offset, so the source rows start that many pixels above the
			// window's origin.
			DrawingWrapper.StretchBlt(destDc, 0, 0, width, height, foreWindowDc, 0, offset, width, height, DrawingWrapper.SRCCOPY);
			// Both device contexts are released after the copy, the surface's DC first.
			surface.ReleaseDC(destDc);
			DrawingWrapper.ReleaseDC(foreWindow, foreWindowDc);
			return surface;
		}

		public override void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
		{
			base.Swap(lastForm, nextForm, opening);
			initialise(lastForm);
		}
	}
}
