/*
 * Declares the native entry points that GapiDisplay and GapiSurface call, split into display calls
 * and surface calls. The display calls and the surface-creation calls take the handle from
 * CGapiDraw_Create. Width, height, fill, clip, blit and destroy take a surface handle instead,
 * which comes from a create call or from GetBackBuffer. Each wrapper passes its stored handle
 * straight through, so a GapiSurface built without a handle passes a zero handle until a create
 * call fills it.
 */
using System;

namespace Lanrolia.GapiDrawNet
{
  /// <summary>
  /// P/Invoke declarations into the native GapiDraw library. CGapiDraw_Create returns the handle
  /// that the display calls take; surfaces are native handles of their own.
  /// </summary>
  public class GdNet
  {
    /// <summary>
    /// GapiDisplay and GapiSurface keep this handle and pass it unchanged to each display call and
    /// to each surface-creation call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiDraw_Create")]                         public static extern IntPtr CGapiDraw_Create();

    // DISPLAY
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiDisplay_OpenDisplay")]                 public static extern void   CGapiDisplay_OpenDisplay(IntPtr gapiDraw, IntPtr hWnd, OpenDisplayOptions options);
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiDisplay_SetDisplayMode")]              public static extern void   CGapiDisplay_SetDisplayMode(IntPtr gapiDraw, DisplayMode mode);
    /// <summary>
    /// GapiDisplay.BackBuffer wraps the returned surface handle in a new GapiSurface on every read.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiDisplay_GetBackBuffer")]               public static extern IntPtr CGapiDisplay_GetBackBuffer(IntPtr gapiDraw);
    /// <summary>
    /// Shows the back buffer on the screen.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiDisplay_Flip")]                        public static extern void   CGapiDisplay_Flip(IntPtr gapiDraw);

    // SURFACE
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_CreateSurface")]               public static extern IntPtr CGapiSurface_CreateSurface(IntPtr gapiDraw, int width, int height);
    /// <summary>
    /// GapiSurface.CreateSurface(GapiSurface) stores the returned handle in place of its previous
    /// one and passes the source's surface handle here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_CreateSurfaceFromSurface")]    public static extern IntPtr CGapiSurface_CreateSurfaceFromSurface(IntPtr gapiDraw, IntPtr source);
    /// <summary>
    /// image holds a whole image file, length bytes of it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_CreateSurfaceFromMem")]        public static extern IntPtr CGapiSurface_CreateSurfaceFromMem(IntPtr gapiDraw, byte[] image, CreateSurfaceOptions options, int length);
    /// <summary>
    /// GapiSurface.Dispose passes its surface handle here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_Destroy")]                     public static extern void   CGapiSurface_Destroy(IntPtr surface);
    /// <summary>
    /// GapiSurface.FillRect(uint) reads this and GetHeight to cover the whole surface; a 240x320
    /// surface gives the rectangle 0, 0, 240, 320, with right and bottom just outside.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_GetWidth")]                    public static extern int    CGapiSurface_GetWidth(IntPtr surface);
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_GetHeight")]                   public static extern int    CGapiSurface_GetHeight(IntPtr surface);
    /// <summary>
    /// color is a COLORREF, as GapiUtility.RGB makes it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_FillRect")]                   public static extern void   CGapiSurface_FillRect(IntPtr surface, ref GDRect rect, uint color);
    /// <summary>
    /// GapiSurface.SetClipper builds the rectangle from its four arguments and passes it by
    /// reference.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_SetClipper")]                 public static extern void   CGapiSurface_SetClipper(IntPtr surface, ref GDRect rect);
    /// <summary>
    /// Copies the whole source unscaled with its corner at destX, destY, unlike CGapiSurface_Blt,
    /// which maps one rectangle onto another.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_BltFast")]                    public static extern void   CGapiSurface_BltFast(IntPtr surface, int destX, int destY, IntPtr source);
    /// <summary>
    /// Stretches srcRect of source onto destRect of surface.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("GapiDraw.dll", EntryPoint="CGapiSurface_Blt")]                        public static extern void   CGapiSurface_Blt(IntPtr surface, ref GDRect destRect, IntPtr source, ref GDRect srcRect, BltOptions options, ref GDBLTFX bltFx);
  }
}
