/*
 * Tests the device helpers: the platform type read from DEVICE_PLATFORM, BMP building and reading,
 * RGB555 and RGB565 packing, and PocketFrog drawing, blitting, clipping and rectangles on
 * surfaces.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Lanrolia;
using Lanrolia.FlowFX;
using Lanrolia.PocketFrog;
using Xunit;
using Point = Lanrolia.PocketFrog.Point;

public class DeviceTests
{
	[Fact]
	public void PlatformTypeFollowsThePlatformName()
	{
		// With DEVICE_PLATFORM unset, the platform name is expected to be pocketpc.
		Assert.Equal("pocketpc", Device.PlatformName);
		Assert.Equal(PlatformType.PocketPC, Device.PlatformType);
		try
		{
			// The match ignores case but not spacing, so "Pocket PC" gives Unknown.
			Environment.SetEnvironmentVariable("DEVICE_PLATFORM", "SmartPhone");
			Assert.Equal(PlatformType.Smartphone, Device.PlatformType);
			Environment.SetEnvironmentVariable("DEVICE_PLATFORM", "Pocket PC");
			Assert.Equal(PlatformType.Unknown, Device.PlatformType);
		}
		finally
		{
			// Clearing the variable in finally keeps later tests on the default platform.
			Environment.SetEnvironmentVariable("DEVICE_PLATFORM", null);
		}
		// Passes only if drawing the start bar throws nothing.
		new NoEffect().DrawStartBar();
	}

	[Fact]
	public void CreateBitmapMakesABmpThatReadsBack()
	{
		BITMAPINFO info = DrawingWrapper.GetOurNiceBitmap(4, 2);
		byte[] pixels = new byte[info.biSizeImage];
		// Rows are bottom-up and blue, green, red: the first pixel is the bottom left one.
		pixels[2] = 255;
		// A row is 4 pixels of 3 bytes, 12 bytes with no padding, so byte 13 is the green of the
		// first pixel of the second stored row, which is the top row, hence Lime at (0,0).
		pixels[4 * 3 + 1] = 255;
		using (Bitmap bitmap = new Bitmap(new MemoryStream(DrawingWrapper.CreateBitmap(4, 2, pixels, info))))
		{
			Assert.Equal(new Size(4, 2), bitmap.Size);
			Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 1).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
		}
		// A width of 3 does not fit the 4-wide header, and CreateBitmap is expected to reject it.
		Assert.Throws<ArgumentException>(() => DrawingWrapper.CreateBitmap(3, 2, pixels, info));

		Surface loaded = Surface.LoadImageFromMem(DrawingWrapper.CreateBitmap(4, 2, pixels, info));
		// The BMP loads into a PocketFrog surface, where the bottom-left pixel reads back as
		// 16-bit red.
		Assert.Equal(PFUtility.RGB(Color.Red), new Rasterizer(loaded).GetPixel(0, 1));
		loaded.Dispose();

		// Each load frees its own copy of the image: a hundred loads of a 768 KB image leave the
		// process no larger.
		BITMAPINFO large = DrawingWrapper.GetOurNiceBitmap(512, 512);
		byte[] image = DrawingWrapper.CreateBitmap(512, 512, new byte[large.biSizeImage], large);
		Process process = Process.GetCurrentProcess();
		long before = process.WorkingSet64;
		for (int i = 0; i < 100; i++)
			Surface.LoadImageFromMem(image).Dispose();
		process.Refresh();
		// 512 × 512 × 3 bytes is 768 KB; the growth must stay under 32 << 20, which is 32 MB.
		Assert.True(process.WorkingSet64 - before < 32 << 20, "grew by " + (process.WorkingSet64 - before));
	}

	[Fact]
	public void Rgb555KeepsTheTopFiveBitsOfEachChannel()
	{
		// 255 keeps its top five bits, 31, and red sits at bit 10: 31 << 10 = 0x7C00.
		Assert.Equal(0x7C00, DrawingWrapper.MakeRGB555(255, 0, 0));
		short packed = DrawingWrapper.MakeRGB555(Color.FromArgb(255, 130, 70));
		// Dropping the low three bits gives 255 → 248, 130 → 128 and 70 → 64.
		Assert.Equal(Color.FromArgb(248, 128, 64), DrawingWrapper.FromRGB555(packed));
		Assert.Equal(new int[] { 248, 128, 64 }, DrawingWrapper.FromRGB555ToInts(packed));
	}

	[Fact]
	public void PocketFrogDrawsOnSurfaces()
	{
		ushort red = PFUtility.RGB(Color.Red), green = PFUtility.color(0, 255, 0);
		Assert.Equal(0xF800, red);
		// In 565 packing 255 → 31 << 11 = 0xF800, 128 → 32 << 5 = 0x400 and 64 → 8, giving 0xFC08.
		Assert.Equal(0xFC08, PFUtility.color(255, 128, 64));

		Surface surface = new Surface(10, 8);
		Assert.Equal(new Size(10, 8), new Size(surface.Width, surface.Height));
		Rasterizer r = new Rasterizer(surface);
		r.Clear(0);
		r.FillRect(new Rect(2, 2, 4, 4), red);
		r.DrawLine(0, 7, 9, 7, green);
		r.SetPixel(new Point(5, 1) + new Point(1, 1), green);
		// (4,4) stays 0, so the fill excludes its right and bottom edges; (6,2) comes from adding
		// the two points.
		Assert.Equal(new ushort[] { red, 0, green, green, green },
			new ushort[] { r.GetPixel(3, 3), r.GetPixel(4, 4), r.GetPixel(0, 7), r.GetPixel(9, 7), r.GetPixel(6, 2) });

		// The clone is taken before the clipped Clear, so it keeps the red square.
		Surface clone = surface.Clone();
		r.SetClipping(new Rect(0, 0, 5, 5));
		r.Clear(green);
		Assert.Equal(5, r.GetClipping().GetWidth());
		Assert.Equal(new ushort[] { green, 0 }, new ushort[] { r.GetPixel(4, 4), r.GetPixel(5, 5) });

		Surface target = new Surface(20, 16);
		Rasterizer t = new Rasterizer(target);
		// A 10x8 source stretched to 20x16 doubles, so (7,7) reads source (3,3), which is red.
		t.BlitStretch(new Rect(new Point(0, 0), 20, 16), clone, clone.rect);
		Assert.Equal(red, t.GetPixel(7, 7));
		t.Blit(-2, -2, clone);
		Assert.Equal(red, t.GetPixel(1, 1));

		IntPtr from = clone.GetDC(false), to = target.GetDC(false);
		// A GDI copy between the two surfaces' DCs puts the clone at x = 10, so (13,3) reads
		// source (3,3).
		DrawingWrapper.BitBlt(to, 10, 0, 10, 8, from, 0, 0, 0xCC0020);
		clone.ReleaseDC(from);
		target.ReleaseDC(to);
		Assert.Equal(red, t.GetPixel(13, 3));

		Rect rect = new Rect(new Point(1, 2), new Point(4, 6));
		Assert.True(rect.Contains(new Point(1, 2)) && !rect.Contains(new Point(4, 2)));
		rect.Translate(1, 1);
		// Translating moves the rectangle but keeps it 3 wide and 4 high.
		Assert.Equal(new Size(3, 4), new Size(rect.GetWidth(), rect.GetHeight()));
		surface.Dispose();
		clone.Dispose();
		target.Dispose();
	}
}
