using System.Drawing;

namespace Lanrolia.GapiDrawNet
{
	/// <summary>
	/// A rectangle given by its corners; right and bottom lie just outside it.
	/// </summary>
	public struct GDRect
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public GDRect(int left, int top, int right, int bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}
	}

	/// <summary>
	/// Effects of a blit.
	/// </summary>
	public struct GDBLTFX
	{
	}

	public enum BltOptions
	{
	}

	public enum OpenDisplayOptions
	{
		GDDISPLAY_HI_RES_AWARE
	}

	public enum DisplayMode
	{
		GDDISPMODE_NORMAL
	}

	public enum CreateSurfaceOptions
	{
		NONE
	}

	public class GapiUtility
	{
		/// <summary>
		/// The COLORREF of a colour: red in the low byte, then green, then blue.
		/// </summary>
		public static uint RGB(Color color)
		{
			return (uint)(color.R | (color.G << 8) | (color.B << 16));
		}
	}
}
