using System;

namespace Lanrolia.GapiDrawNet
{
	/// <summary>
	/// The display of a GapiDraw handle: drawing goes to BackBuffer, and Flip shows it.
	/// </summary>
	public class GapiDisplay
	{
		private IntPtr gapiDraw;

		public GapiDisplay(IntPtr gapiDraw)
		{
			this.gapiDraw = gapiDraw;
		}

		public void OpenDisplay(IntPtr hWnd, OpenDisplayOptions options)
		{
			GdNet.CGapiDisplay_OpenDisplay(gapiDraw, hWnd, options);
		}

		public void SetDisplayMode(DisplayMode mode)
		{
			GdNet.CGapiDisplay_SetDisplayMode(gapiDraw, mode);
		}

		public GapiSurface BackBuffer
		{
			get { return new GapiSurface(gapiDraw, GdNet.CGapiDisplay_GetBackBuffer(gapiDraw)); }
		}

		public void Flip()
		{
			GdNet.CGapiDisplay_Flip(gapiDraw);
		}
	}
}
