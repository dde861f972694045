/*
 * Copies a screen area into a memory DIB through GDI and hands the raw pixels to
 * DrawingWrapper.CreateBitmap, which returns them as a BMP file image.
 */
using System;
using System.Runtime.InteropServices;

namespace Lanrolia.GapiDrawNet
{
	public class ImageUtils
	{
		/// <summary>
		/// Returns a BMP file image of the screen; offset is the screen row copied to the top.
		/// </summary>
		public static byte[] CaptureScreen(int width, int height, int offset)
		{
			IntPtr screenDc = DrawingWrapper.GetDC(IntPtr.Zero);
			IntPtr memoryDc = DrawingWrapper.CreateCompatibleDC(screenDc);
			BITMAPINFO bi = DrawingWrapper.GetOurNiceBitmap(width, height);
			IntPtr bits;
			IntPtr dib = DrawingWrapper.CreateDIBSection(memoryDc, bi, 0, out bits, IntPtr.Zero, 0);
			IntPtr old = DrawingWrapper.SelectObject(memoryDc, dib);
			// The copy starts at screen row offset and lands at the top of the memory bitmap.
			DrawingWrapper.BitBlt(memoryDc, 0, 0, width, height, screenDc, 0, offset, DrawingWrapper.SRCCOPY);
			byte[] pixels = new byte[bi.biSizeImage];
			Marshal.Copy(bits, pixels, 0, pixels.Length);
			// The previous bitmap is selected back before the DIB is deleted, because GDI should
			// not delete a bitmap still selected into a DC.
			DrawingWrapper.SelectObject(memoryDc, old);
			DrawingWrapper.DeleteObject(dib);
			DrawingWrapper.DeleteDC(memoryDc);
			DrawingWrapper.ReleaseDC(IntPtr.Zero, screenDc);
			return DrawingWrapper.CreateBitmap(width, height, pixels, bi);
		}
	}
}
