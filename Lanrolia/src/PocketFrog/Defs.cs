using System;
using DisplayOrientation = System.Windows.Forms.ScreenOrientation;

namespace Lanrolia.PocketFrog
{
	public class Defs
	{
    // DISPLAY FUNCTION
    
    public static ushort RED_MASK   = 0xF800;
    
    /// <summary>
    /// The masks, shifts and bit counts describe one 16-bit 5-6-5 pixel, and PFUtility.color
    /// depends on them. RED_MASK is a static field, so it is read at run time.
    /// </summary>
    public const ushort GREEN_MASK = 0x07E0;
    public const ushort BLUE_MASK  = 0x001F;

    public const int RED_SHIFT      = 11;
    public const int GREEN_SHIFT    = 5;
    public const int BLUE_SHIFT     = 0;

    public const int RED_BITS      = 5;
    public const int GREEN_BITS    = 6;
    public const int BLUE_BITS     = 5;

    public const int DVT_NONE          = 0; // Regular text
    public const int DVT_LEFT          = 1; // left is positioned pixel 
    public const int DVT_CENTER        = 2; // center is positioned pixel 
    public const int DVT_RIGHT         = 3; // right is positioned pixel 
	}


  /// <summary>
  /// Passed by address to display_create, so field order and types must stay as they are.
  /// </summary>
  public struct DisplayParameters
  {
    // Members

    // The width and height of the prescaled display buffer
    public UInt32 m_width;
    public UInt32 m_height;

    // The rotation orientation
    public DisplayOrientation m_orientation;

    public SwapEffect m_swapEffect;

    public DisplayParameters(DisplayOrientation orientation, SwapEffect swapEffect)
    {
      // The size is always 240x320, whatever orientation is given.
      m_width = 240;
      m_height = 320;
      m_orientation = orientation;
      m_swapEffect = swapEffect;

    }
  }

  /// <summary>
  /// How the display presents its back buffer.
  /// </summary>
  public enum SwapEffect
  {
    SWAP_DISCARD
  }

  /// <summary>
  /// Filled in by surface_lock.
  /// </summary>
  public struct LockInfo
  {
  }

}
