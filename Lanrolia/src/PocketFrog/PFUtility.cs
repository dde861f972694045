using System;

namespace Lanrolia.PocketFrog
{
  /// <summary>
  /// Summary description for PFUtility.
  /// </summary>
  public class PFUtility
  {
    /// <summary>
    /// Default Constructor
    /// </summary>
    public PFUtility()
    {
    }

    /// <summary>
		/// Converts RGB to color in current mode.
		/// </summary>
    public static ushort color(ushort red, ushort green, ushort blue)
    {
      // Packs 8-bit channels into 5-6-5. For example, (255,128,64) gives 0xF800|0x0400|0x0008 =
      // 0xFC08. Channels above 255 spill into the neighbouring field.
      return Convert.ToUInt16(((red<<8) & Defs.RED_MASK) |
                ((green<<3) & Defs.GREEN_MASK) |
                 (blue >> 3));
    }

    public static ushort RGB(System.Drawing.Color col)
    {
      return color (col.R, col.G, col.B);
    }
	}
}
