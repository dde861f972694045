using System;

namespace Lanrolia.GapiDrawNet
{
	/// <summary>
	/// Wraps a native GapiDraw surface; it has no pixels until one of the CreateSurface calls.
	/// </summary>
	public class GapiSurface : IDisposable
	{
		private IntPtr gapiDraw;
		private IntPtr uobj;

		public GapiSurface(IntPtr gapiDraw)
		{
			this.gapiDraw = gapiDraw;
		}

		internal GapiSurface(IntPtr gapiDraw, IntPtr surface)
		{
			this.gapiDraw = gapiDraw;
			uobj = surface;
		}

		public IntPtr GapiDraw
		{
			get { return gapiDraw; }
		}

		public int Width
		{
			get { return GdNet.CGapiSurface_GetWidth(uobj); }
		}

		public int Height
		{
			get { return GdNet.CGapiSurface_GetHeight(uobj); }
		}

		public void CreateSurface(int width, int height)
		{
			uobj = GdNet.CGapiSurface_CreateSurface(gapiDraw, width, height);
		}

		/// <summary>
		/// Makes this surface a copy of source.
		/// </summary>
		public void CreateSurface(GapiSurface source)
		{
			uobj = GdNet.CGapiSurface_CreateSurfaceFromSurface(gapiDraw, source.uobj);
		}

		/// <summary>
		/// Makes the surface from an image file held in memory.
		/// </summary>
		public void CreateSurface(byte[] image, CreateSurfaceOptions options, int length)
		{
			uobj = GdNet.CGapiSurface_CreateSurfaceFromMem(gapiDraw, image, options, length);
		}

		public void FillRect(uint color)
		{
			FillRect(new GDRect(0, 0, Width, Height), color);
		}

		public void FillRect(GDRect rect, uint color)
		{
			GdNet.CGapiSurface_FillRect(uobj, ref rect, color);
		}

		/// <summary>
		/// Later drawing onto this surface stays inside the given rectangle.
		/// </summary>
		public void SetClipper(int left, int top, int right, int bottom)
		{
			GDRect rect = new GDRect(left, top, right, bottom);
			GdNet.CGapiSurface_SetClipper(uobj, ref rect);
		}

		public void Blt(GapiSurface source, int x, int y)
		{
			GdNet.CGapiSurface_BltFast(uobj, x, y, source.uobj);
		}

		/// <summary>
		/// Stretches srcRect of source onto destRect of this surface.
		/// </summary>
		public void Blt(ref GDRect destRect, GapiSurface source, ref GDRect srcRect, BltOptions options, ref GDBLTFX bltFx)
		{
			GdNet.CGapiSurface_Blt(uobj, ref destRect, source.uobj, ref srcRect, options, ref bltFx);
		}

		public void Dispose()
		{
			GdNet.CGapiSurface_Destroy(uobj);
		}
	}
}
