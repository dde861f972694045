/*
 * Declares the static entry points into the native PocketFrog wrapper DLL that the managed
 * PocketFrog classes call into. Every native object (display, surface, point, rect, rasterizer,
 * device context) crosses the boundary as an opaque IntPtr handle, so type checking between them
 * happens only on the native side. A display is created from a window handle, a rasterizer is
 * created on a render target, and drawing then goes through the rasterizer calls. Display and
 * surface handles have matching destroy calls, while colors travel as 16-bit ushort values in the
 * red, green and blue layout set out by the masks in Defs.
 */
using System;

namespace Lanrolia.PocketFrog
{
  // summary>
  // PocketFrog Class
  // NOTE:
  //              YOU MUST EDIT THIS FILE IF YOU CHANGE THE POCKET FROG LIB
  //  </summary>

  public class PF
  {
    //DLL IMPORTS
    //static DLL imports

    // TEST sample
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="increment")]						                    public static extern int increment(int num);
    /// <summary>
    /// These test entry points pass only plain ints by value and involve no handles.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="decrement")]						                    public static extern int decrement(int num);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="seven")]							                      public static extern int seven();
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="blonde")]							                    public static extern int blonde(int num);

    // DISPLAY FUNCTIONS
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_createdefault")]			            public static extern IntPtr display_createdefault(IntPtr hWnd);
    /// <summary>
    /// Unlike display_createdefault, this overload takes the buffer size explicitly as signed ints.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_createwidthheight")]		          public static extern IntPtr display_createwidthheight(IntPtr hWnd,int width,int height);
    /// <summary>
    /// DisplayParameters is a C# struct, so it is marshalled with sequential layout in field order:
    /// width, height, orientation, then swap effect. The native side must expect that order. Its
    /// constructor always fills in 240 by 320.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_create")]						              public static extern IntPtr display_create(IntPtr hWnd,ref DisplayParameters dparams);
    /// <summary>
    /// Releases a handle from any of the three display create calls; it returns nothing, so managed
    /// code cannot see a failure here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_destroy")]             public static extern void    display_destroy(IntPtr display);
    /// <summary>
    /// Returns a handle rather than a managed object, so the caller has to wrap it before using it
    /// as a surface.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_getbackbuffer")]       public static extern IntPtr  display_getbackbuffer(IntPtr display);
    /// <summary>
    /// The orientation comes back as a uint, while DisplayParameters stores a ScreenOrientation
    /// enum, so comparing the two needs a cast.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_getorientation")]      public static extern uint    display_getorientation(IntPtr display);
    /// <summary>
    /// Display sizes come back as signed Int32, while surface sizes below are UInt32. Code mixing
    /// them needs casts, like those in Surface.Width and Height.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_getwidth")]            public static extern Int32   display_getwidth(IntPtr display);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_getheight")]            public static extern Int32   display_getheight(IntPtr display);
    /// <summary>
    /// Both the display and the rasterizer expose a set-render-target call with this shape: it
    /// takes a target handle and returns a handle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_setrendertarget")]      public static extern IntPtr  display_setrendertarget(IntPtr display, IntPtr target);
    /// <summary>
    /// The update region is a handle, so it has to come from one of the rect_create calls below,
    /// not from a System.Drawing.Rectangle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="display_update")]               public static extern void    display_update(IntPtr display, IntPtr rect);

    // timing
    //This is just convenient to have Pocket Frog export here
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="gettickcount")]					            public static extern UInt32 gettickcount();

    // IMAGE
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="image_loadimagefromfile")]			          public static extern IntPtr image_loadimagefromfile(String filename);
    /// <summary>
    /// The resource is identified by a numeric id, a resource class string and the module handle
    /// that holds it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="image_loadimagefromresource")]  	    public static extern IntPtr image_loadimagefromresource(UInt32 resourceID, String resclass, IntPtr hModule);
    /// <summary>
    /// The image bytes are given as two raw pointers to the start and end of a buffer, so the
    /// caller must keep that buffer fixed in memory for the whole call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="image_loadimagefrommem")]  		      public static extern IntPtr image_loadimagefrommem(IntPtr pBegin, IntPtr pEnd);
    /// <summary>
    /// The bool result uses the default 4-byte Win32 BOOL marshalling, as do the other bool returns
    /// in this class.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="image_saveimage")]  			            public static extern bool image_saveimage(IntPtr surface, String filename);


    // SURFACE functions
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_create")]			            public static extern IntPtr surface_create(int width, int height);
    /// <summary>
    /// Pairs with surface_create and surface_clone; each surface handle needs its own call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_destroy")]			            public static extern void   surface_destroy(IntPtr surface);
    /// <summary>
    /// Returns a new handle. PfFallEffect disposes its clone separately from the surface it was
    /// cloned from.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_clone")]				            public static extern IntPtr surface_clone(IntPtr surface);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_getwidth")]			            public static extern UInt32 surface_getwidth(IntPtr surface);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_getheight")]			            public static extern UInt32 surface_getheight(IntPtr surface);
    /// <summary>
    /// The mask is passed as an int, while pixel colors elsewhere are ushort, so a 16-bit color has
    /// to be widened before it is passed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_setcolormask")]			          public static extern void   surface_setcolormask(IntPtr surface, int mask);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_getcolormask")]			          public static extern int    surface_getcolormask(IntPtr surface);
    /// <summary>
    /// LockInfo is passed by reference so the native side can write into it. The optional region is
    /// a rect handle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_lock")]				              public static extern bool   surface_lock(IntPtr surface, ref LockInfo lockinfo, bool bDiscard, IntPtr rect);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_unlock")]			              public static extern bool   surface_unlock(IntPtr surface, bool bDiscard);
    /// <summary>
    /// The returned value is a device context handle, and it is the value surface_releasedc expects
    /// back together with the same surface.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_getdc")]				            public static extern IntPtr surface_getdc(IntPtr surface, bool bDiscard);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="surface_releasedc")]			            public static extern bool   surface_releasedc(IntPtr surface, IntPtr hdc);

    // POINT

    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="point_create")]				            public static extern IntPtr point_create();
    /// <summary>
    /// These points are native objects, separate from System.Drawing.Point, which the FlowFX
    /// effects alias as Point for their own line math.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="point_createfromcoords")]	          public static extern IntPtr point_createfromcoords(int ax,int ay);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="point_set")]                 public static extern void   point_set(IntPtr pPoint, int ax, int ay);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="point_translate")]           public static extern void   point_translate(IntPtr pPoint, int dx, int dy);
    /// <summary>
    /// Takes two point handles and returns a handle to a third point holding the result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="point_opoverrideplus")]      public static extern IntPtr point_opoverrideplus(IntPtr pPoint, IntPtr pPointArg);

    // RECT

    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_create")]				                public static extern IntPtr rect_create();
    /// <summary>
    /// Arguments are left, top, right and bottom edges, not a width and height. PfFallEffect builds
    /// its Rect in the same order, so a form at Y 26 with height 268 on a 240-wide screen gives (0,
    /// 26, 240, 294).
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_createfromcoords")]	          public static extern IntPtr rect_createfromcoords(int l, int t, int r, int b);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_createfromrect")]			        public static extern IntPtr rect_createfromrect(IntPtr r);
    /// <summary>
    /// This is the form that takes a size: a corner point handle plus a width and a height.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_createfrompointwidthheight")]	public static extern IntPtr rect_createfrompointwidthheight(IntPtr p, int w, int h);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_createfrompoints")]			    public static extern IntPtr rect_createfrompoints(IntPtr p1, IntPtr p2);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_getwidth")]			            public static extern int    rect_getwidth(IntPtr pRect);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_getheight")]			            public static extern int    rect_getheight(IntPtr pRect);
    /// <summary>
    /// The bool result uses the same BOOL marshalling as the other predicates.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_isempty")]				            public static extern bool   rect_isempty(IntPtr pRect);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_contains")]			            public static extern bool   rect_contains(IntPtr pRect, IntPtr point);
    /// <summary>
    /// This and the following rect calls return nothing, so any result can only land in the rect
    /// behind pRect, changing it in place.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_extendusingpoint")]		        public static extern void   rect_extendusingpoint(IntPtr pRect, IntPtr point);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_extendusingrect")]			        public static extern void   rect_extendusingrect(IntPtr pRect, IntPtr rect);
    /// <summary>
    /// The intersection is written back into the first rect, so copy it first (rect_createfromrect)
    /// if the original is still needed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_intersect")]			            public static extern void   rect_intersect(IntPtr pRect, IntPtr rect);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_movetocoords")]			            public static extern void   rect_movetocoords(IntPtr pRect, int x, int y);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_movetopoint")]			            public static extern void   rect_movetopoint(IntPtr pRect, IntPtr p);
    /// <summary>
    /// Resets all four edges in the same left, top, right, bottom order as rect_createfromcoords.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_set")]					              public static extern void   rect_set(IntPtr pRect, int l, int t, int r, int b);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_translateusingdeltas")]    public static extern void   rect_translateusingdeltas(IntPtr pRect, int dx, int dy);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rect_translateusingpoint")]	    public static extern void   rect_translateusingpoint(IntPtr pRect, IntPtr p);

    // RASTERIZER

    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_create")]							                  public static extern IntPtr rasterizer_create(IntPtr renderTarget);
    /// <summary>
    /// srcRect selects the part of the source to copy to the destination coordinates.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_blitusingcoords")]						          public static extern void   rasterizer_blitusingcoords(IntPtr pRasterizer, int destX, int destY, IntPtr source, IntPtr srcRect);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_blitusingpoint")]							            public static extern void   rasterizer_blitusingpoint(IntPtr pRasterizer, IntPtr dest, IntPtr source, IntPtr srcRect);
    /// <summary>
    /// The angle is passed by reference, so the native side receives a pointer to a float variable
    /// rather than the value itself.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_blitrotated")]							              public static extern void   rasterizer_blitrotated(IntPtr pRasterizer, int destX, int destY, ref float angle, IntPtr source);
    /// <summary>
    /// The destination rect comes before the source surface and the source rect after it; swapping
    /// the two rects changes which side is scaled.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_blitstretch")]							              public static extern void   rasterizer_blitstretch(IntPtr pRasterizer, IntPtr dest, IntPtr source, IntPtr srcRect);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_blitrotatedstretchusingcoords")]		        public static extern void   rasterizer_blitrotatedstretchusingcoords(IntPtr pRasterizer, int destX, int destY, ref float angle, IntPtr source, IntPtr stretch_surface, IntPtr src_rect); 
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_blitrotatedstretchusingpoint")]		        public static extern void   rasterizer_blitrotatedstretchusingpoint(IntPtr pRasterizer, IntPtr point, ref float angle, IntPtr source, IntPtr stretch_surface, IntPtr src_rect); 
    /// <summary>
    /// The color is a 16-bit value from PFUtility.color. For Color (255, 128, 64): 65280 masked
    /// gives 0xF800, 1024 masked gives 0x0400, 64 shifted gives 8, for 0xFC08.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_clear")]									              public static extern void   rasterizer_clear(IntPtr pRasterizer, ushort color);
    /// <summary>
    /// Pixel, line, rect and circle calls below all take colors in that same 16-bit format.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_setpixelusingcoords")]					          public static extern void   rasterizer_setpixelusingcoords(IntPtr pRasterizer, int x, int y, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_setpixelusingpoint")]							        public static extern void   rasterizer_setpixelusingpoint(IntPtr pRasterizer, IntPtr point, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawcircleusingcoords")]					      public static extern void   rasterizer_drawcircleusingcoords(IntPtr pRasterizer, int x, int y, int radius, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawcircleusingpoints")]					      public static extern void   rasterizer_drawcircleusingpoints(IntPtr pRasterizer, IntPtr point, int radius, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawlineusingcoords")]						        public static extern void   rasterizer_drawlineusingcoords(IntPtr pRasterizer, int x1, int y1, int x2, int y2, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawlineusingpoints")]					        public static extern void   rasterizer_drawlineusingpoints(IntPtr pRasterizer, IntPtr point1, IntPtr point2, ushort color);
    /// <summary>
    /// Horizontal and vertical lines take a start point and a length in pixels, not two endpoints.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawhlineusingcoords")]					        public static extern void   rasterizer_drawhlineusingcoords(IntPtr pRasterizer, int x, int y, int length, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawhlineusingpoint")]					      public static extern void   rasterizer_drawhlineusingpoint(IntPtr pRasterizer, IntPtr point, int length, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawvlineusingcoords")]					      public static extern void   rasterizer_drawvlineusingcoords(IntPtr pRasterizer, int x, int y, int length, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawvlineusingpoint")]					      public static extern void   rasterizer_drawvlineusingpoint(IntPtr pRasterizer, IntPtr point, int length, ushort color);
    /// <summary>
    /// Draws only the outline through the two corners; the fillrect calls paint the interior as
    /// well.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawrectusingcoords")]						        public static extern void   rasterizer_drawrectusingcoords(IntPtr pRasterizer, int x1, int y1, int x2, int y2, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawrectusingrect")]							    public static extern void   rasterizer_drawrectusingrect(IntPtr pRasterizer, IntPtr rect, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_fillrectusingcoords")]					      public static extern void   rasterizer_fillrectusingcoords(IntPtr pRasterizer, int x1, int y1, int x2, int y2, ushort color);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_fillrectusingrect")]							    public static extern void   rasterizer_fillrectusingrect(IntPtr pRasterizer, IntPtr rect, ushort color);
    /// <summary>
    /// The font is passed by reference to its first char, so the native side reads the font data
    /// from that address. align takes the DVT constants from Defs (0 none, 1 left, 2 center, 3
    /// right), telling which part of the text sits at locX.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_drawvgatext")]							          public static extern void   rasterizer_drawvgatext(IntPtr pRasterizer, ref char pFont, String text, int align, int locX, int locY, ushort color);
    /// <summary>
    /// Reads back a pixel in the same 16-bit format that the set and fill calls take.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_getpixel")]							            public static extern ushort rasterizer_getpixel(IntPtr pRasterizer, int x, int y);
    /// <summary>
    /// Returns the clip region as a rect handle, usable with the rect functions above.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_getclipping")]							          public static extern IntPtr rasterizer_getclipping(IntPtr pRasterizer);
    /// <summary>
    /// Alpha is a byte, so blending values range from 0 to 255.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_setblending")]							          public static extern void   rasterizer_setblending(IntPtr pRasterizer, byte alpha);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_setclipping")]							          public static extern void   rasterizer_setclipping(IntPtr pRasterizer, IntPtr rect);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_setdefaultshader")]						        public static extern void   rasterizer_setdefaultshader(IntPtr pRasterizer);
    /// <summary>
    /// The shader is an opaque handle; rasterizer_setdefaultshader replaces any shader set here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_setpixelshader")]							          public static extern void   rasterizer_setpixelshader(IntPtr pRasterizer, IntPtr shader);
    [System.Runtime.InteropServices.DllImport("PocketFrogCWrapper.dll", EntryPoint="rasterizer_setrendertarget")]							        public static extern IntPtr rasterizer_setrendertarget(IntPtr pRasterizer, IntPtr target);
  }
}
