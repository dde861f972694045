using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lanrolia {
	/// <summary>
	/// Field order and types define the marshalled layout, so they must not be reordered.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class BITMAPINFO
	{
		public int biSize;
		public int biWidth;
		public int biHeight;
		public short biPlanes;
		public short biBitCount;
		public int biCompression;
		public int biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public int biClrUsed;
		public int biClrImportant;
	}

	public class DrawingWrapper
	{
		/// <summary>
		/// Raster operation code for a plain source copy.
		/// </summary>
		internal const int SRCCOPY = 0xCC0020;
		
		[DllImport("coredll.dll")]
		internal static extern IntPtr CreateDIBSection(IntPtr hdc, BITMAPINFO pbmi, uint iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset);

		[DllImport("coredll.dll")]
		internal static extern IntPtr DeleteDC(IntPtr hdc);

		[DllImport("coredll.dll")]
		internal static extern bool DeleteObject(IntPtr hObject);

		[DllImport("coredll.dll")] 
		internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("coredll.dll")]
		internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("coredll.dll")]
		internal static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("coredll.dll")]
		internal static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("coredll.dll")]
		internal static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("coredll")] 
		public static extern bool BitBlt(IntPtr dest, int xdest, int ydest, int width, int height,
			IntPtr src, int xsrc, int ysrc, uint op);

		[DllImport("coredll")]
		public static extern bool PatBlt(IntPtr hdc, int nXLeft, int nYLeft, int nWidth, int nHeight, uint dwRop);

		[DllImport("coredll.dll")]
		public static extern bool StretchBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth,
			int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int nWidthSrc, int nHeightSrc, uint dwRop);

		[DllImport("coredll.dll")]
		internal static extern IntPtr LocalAlloc(uint flags, int cb);

		[DllImport("coredll.dll")]
		internal static extern IntPtr LocalFree(IntPtr hMem);
		
		[DllImport("coredll")]
		internal static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Builds a BMP file image in memory: a 14-byte file header, then the info header, then the
		/// pixels.
		/// </summary>
		public static byte[] CreateBitmap(int width, int height, byte[] bitmapData, BITMAPINFO bi)
		{
			// Odd widths are rejected outright.
			if ((width & 1)==1)
				throw new System.ArgumentException("Width must be an even number"); 
 
 
			// calculate total size of bitmap (14 byte header + 40 byte BITMAPINFOHEADER) 
			int fullSize = 14 + Marshal.SizeOf(typeof(BITMAPINFO)) + (width * 8 * height); 
 
 
			//Size of full bitmap is 54(above) + number of bytes required to fill rectangle 
			byte[] bitmap = new byte[fullSize]; 
 
 
			// BITMAPFILEHEADER is 14 bytes and starts at offset 0 in the array 
 
			// 14 byte File header 
			System.BitConverter.GetBytes((short)('B' + 
     ('M' << 8))    ).CopyTo(bitmap, 0); 
 
 
			// Offset 2 stores the total file size; offset 10 stores where the pixel data starts.
			System.BitConverter.GetBytes(fullSize).CopyTo(bitmap, 2);       // 2-5 bfSize: size of bitmap file 
			int offBits = (14 + Marshal.SizeOf(typeof(BITMAPINFO)));
			System.BitConverter.GetBytes(offBits).CopyTo(bitmap, 10);        // 10-13 bfOffBits: pixel data offset 
 
 
			// BITMAPINFOHEADER is 40 bytes and starts at offset 14 in the array 
			byte[] bmi = GetBytes(bi); 
 
			System.Buffer.BlockCopy(bmi, 0, bitmap, 14, bmi.Length); 
 
 
			// Copy our pixel data 
			System.Buffer.BlockCopy(bitmapData, 0, bitmap, offBits, Math.Min(bitmapData.Length, bi.biSizeImage)); 
			return bitmap; 
		}

		/// <summary>
		/// Packs into 5 bits per channel at bits 10, 5 and 0; for example (255,0,0) becomes 0x7C00.
		/// </summary>
		public static short MakeRGB555(byte r, byte g, byte b) 
		{ 
    		return (short)(((r >> 3) << 10) | ((g >> 3) << 5) | b >> 3); 
		}

		public static void MakeRGB555(ref byte r, ref byte g, ref byte b, ref short mc) 
		{ 
    		mc = (short)(((r >> 3) << 10) | ((g >> 3) << 5) | b >> 3); 
		}

		public static short MakeRGB555(Color c) 
		{ 
    		return MakeRGB555(c.R, c.G, c.B); 
		} 

		public static Color FromRGB555(short s) 
		{ 
			byte[] tmp = FromRGB555ToBytes(s); 
			return Color.FromArgb( tmp[0], tmp[1], tmp[2] ); 
		} 

		public static byte[] FromRGB555ToBytes(short s) 
		{ 
			byte[] b = new byte[3]; 
			// The shifts do not mask the other channels; the cast to byte keeps only the low 8
			// bits of each result.
			b[0] = (byte)((s >> 10) << 3); 
			b[1] = (byte)((s >> 5) << 3); 
			b[2] = (byte)(s << 3); 
			return b; 
		} 

		public static void FromRGB555ToBytes(ref short s, ref byte[] b) 
		{ 
			b[0] = (byte)((s >> 10) << 3); 
			b[1] = (byte)((s >> 5) << 3); 
			b[2] = (byte)(s << 3); 
		} 

		public static int[] FromRGB555ToInts(short s) 
		{ 
			int[] b = new int[3]; 
			b[0] = (byte)((s >> 10) << 3); 
			b[1] = (byte)((s >> 5) << 3); 
			b[2] = (byte)(s << 3); 
			return b; 
		}
		
		/// <summary>
		/// Goes through unmanaged memory because Marshal.StructureToPtr only writes to a native
		/// pointer.
		/// </summary>
		private static byte[] GetBytes(object o) 
		{	
			// Get the required size of the buffer. In our case - the size of BITMAPINFO 
			int rawsize = Marshal.SizeOf( o.GetType() ); 
			// Return IntPtr to a buffer filled with zeroes 
			IntPtr buffer = DrawingWrapper.LocalAlloc( 0x40, rawsize); 
			// convert structure to IntPtr 
			Marshal.StructureToPtr(o, buffer, false); 
			byte [] rawdatas = new byte[rawsize]; 
			// Copy from unmanaged memory to managed byte array 
			Marshal.Copy(buffer,rawdatas,0,rawsize); 
			// Free allocated memory 
			DrawingWrapper.LocalFree(buffer); 
			return rawdatas; 
		}

		/// <summary>
		/// Produces a 24-bit uncompressed header; a positive height makes the rows bottom-up.
		/// </summary>
		public static BITMAPINFO GetOurNiceBitmap(int width, int height)
		{
			BITMAPINFO bi = new BITMAPINFO(); 
			bi.biSize = System.Runtime.InteropServices.Marshal.SizeOf(bi);
			bi.biBitCount = 24; 
			bi.biPlanes = 1; 
			bi.biWidth = width; 
			bi.biHeight = height; 
			// 2834 pixels per metre is about 72 dpi.
			bi.biXPelsPerMeter = 2834; //72dpi? 
			bi.biYPelsPerMeter = 2834; //Lord knows how to get actual dpi accurately on device 
			// calculate sizeimage 
			bi.biSizeImage = bi.biWidth * bi.biHeight * bi.biBitCount / 8; 
			bi.biClrUsed = 0; 
			bi.biClrImportant = 0; 
			bi.biCompression = 0; 
			return bi; 

		}
	}
}
