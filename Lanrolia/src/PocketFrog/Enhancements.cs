/*
 * Wraps native PocketFrog rectangles and rasterizers as managed classes that each hold one native
 * handle and forward every method to a static PF call with that handle as the first argument.
 * Point, Rect and Surface arguments reach the native side through their own uObject handles, so a
 * Rect built here can be handed straight to a Rasterizer's blit, fill, draw or clipping calls. A
 * Rasterizer is bound to a Surface when it is built, and its drawing calls go to that render
 * target. Handles wrapped through the IntPtr constructors are stored as given, with no zero check.
 */
using System;
using System.Drawing;
namespace Lanrolia.PocketFrog 
{
	#region Rect
	/// <summary>
	/// Thin wrapper over a native PocketFrog rect handle; uobj stays zero if native creation
	/// returns zero.
	/// </summary>
	public class Rect
	{
		/// <summary>
		/// Native rect handle; every method passes it to PF as is, including when it is still zero.
		/// </summary>
		private IntPtr uobj;

		/// <summary>
		/// Lets other wrappers, such as Rasterizer, pass this rect to their native calls.
		/// </summary>
		public IntPtr uObject()
		{
			return uobj;
		}

		public Rect()
		{
			IntPtr oid = PF.rect_create();
			if (oid.ToInt32() != 0)
			{
				uobj = oid;
			}
		}

		/// <summary>
		/// Wraps a handle that already exists; GetClipping uses this for the handle the native side
		/// hands back.
		/// </summary>
		public Rect(IntPtr iuobj)
		{
			uobj = iuobj;
		}

		/// <summary>
		/// The arguments are corners rather than a width and height.
		/// </summary>
		public Rect(
			int l,	// X-coordinate of the upper left corner
			int t,	// Y-coordinate of the upper left corner
			int r,	// X-coordinate of the lower right corner
			int b	// Y-coordinate of the lower right corner
		)
		{
			// For example new Rect(0, 0, 240, 320) has corners (0,0) and (240,320); a one-pixel
			// column therefore needs r equal to l + 1, as PfFlipEffect builds them.
			IntPtr oid = PF.rect_createfromcoords(l, t, r, b);
			if (oid.ToInt32() != 0)
			{
				uobj = oid;
			}
		}

		/// <summary>
		/// The only constructor here that takes a size instead of a second corner.
		/// </summary>
		public Rect(
			Point p,
			int w,	// width
			int h	// height
		)
		{
			IntPtr oid = PF.rect_createfrompointwidthheight(p.uObject(), w, h);
			if (oid.ToInt32() != 0)
			{
				uobj = oid;
			}
		}
		
		/// <summary>
		/// Both corners come as PocketFrog Point wrappers and are passed by their handles.
		/// </summary>
		public Rect(
			Point p1,
			Point p2
		)
		{
			IntPtr oid = PF.rect_createfrompoints(p1.uObject(), p2.uObject());
			if (oid.ToInt32() != 0)
			{
				uobj = oid;
			}
		}			

		/// <summary>
		/// The width is worked out natively from the stored corners.
		/// </summary>
		public int GetWidth()
		{
			return PF.rect_getwidth(uobj);
		}

		public int GetHeight()
		{
			return PF.rect_getheight(uobj);
		}

		public bool IsEmpty()
		{
			return PF.rect_isempty(uobj);
		}

		public bool Contains(
			Point p
		)
		{
			return PF.rect_contains(uobj, p.uObject());
		}

		/// <summary>
		/// Returns nothing, so the grown result is left in this rect's own native object.
		/// </summary>
		public void Extend(
			Point p
		)
		{
			PF.rect_extendusingpoint(uobj, p.uObject());
		}

		public void Extend(
			Rect r
		)
		{
			PF.rect_extendusingrect(uobj, r.uObject());
		}

		/// <summary>
		/// Changes this rect's native object; r is only read through its handle.
		/// </summary>
		public void Intersect(Rect r)
		{
			PF.rect_intersect(uobj, r.uObject());
		}

		/// <summary>
		/// MoveTo places the rect at an absolute position, while Translate further down shifts it
		/// by deltas.
		/// </summary>
		public void MoveTo(
			int x,
			int y
		)
		{
			PF.rect_movetocoords(uobj, x, y);
		}

		public void MoveTo(Point p)
		{
			PF.rect_movetopoint(uobj, p.uObject());
		}

		/// <summary>
		/// Takes corners in the same order as the four-int constructor but reuses the existing
		/// native object instead of creating one.
		/// </summary>
		public void Set(
			int l,
			int t,
			int r,
			int b
		)
		{
			PF.rect_set(uobj, l, t, r, b);
		}

		public void Translate(
			int dx,
			int dy
		)
		{
			PF.rect_translateusingdeltas(uobj, dx, dy);
		}

		public void Translate(Point p)
		{
			PF.rect_translateusingpoint(uobj, p.uObject());
		}

	}
	#endregion

	#region Rasterizer
	/// <summary>
	/// Wrapper over a native rasterizer that draws onto a Surface; uobj stays zero if creation
	/// fails.
	/// </summary>
	public class Rasterizer
	{
		/// <summary>
		/// Protected, so subclasses can reach the native handle directly.
		/// </summary>
		protected IntPtr uobj;

		public IntPtr uObject() 
		{
			return uobj;
		}

		public Rasterizer(IntPtr iuobj)
		{
			uobj = iuobj;
		}

		public Rasterizer(
			Surface renderTarget
		)
		{
			// PfFlipEffect builds a new Rasterizer over its scale buffer on every frame and
			// stretches the screenshot into it.
			IntPtr oid = PF.rasterizer_create(renderTarget.uObject());
			if (oid.ToInt32() != 0)
			{
				uobj = oid;
			}
		}

		public void Blit(
			int destX,
			int destY,
			Surface source,
			Rect srcRect
		)
		{
			PF.rasterizer_blitusingcoords(uobj, destX, destY, source.uObject(), srcRect.uObject());
		}

		public void Blit(
			Point dest,
			Surface source,
			Rect srcRect
		)
		{
			PF.rasterizer_blitusingpoint(uobj, dest.uObject(), source.uObject(), srcRect.uObject());
		}

		public void Blit(
			int destX,
			int destY,
			Surface source
		)
		{
			// Uses the whole source surface as the copy area.
			Rect srcRect = new Rect(0,0,source.Width, source.Height);
			this.Blit(destX, destY, source, srcRect);
		}	

		public void BlitRotated(
			int destX,
			int destY,
			float angle,
			Surface source
		)
		{
			// angle is passed by reference because the native call takes a pointer.
			PF.rasterizer_blitrotated(uobj, destX, destY, ref angle, source.uObject());
		}

		/// <summary>
		/// dest is the area on the render target and srcRect the area read from source; the stretch
		/// fits the second into the first.
		/// </summary>
		public void BlitStretch(
			Rect dest,
			Surface source,
			Rect srcRect
		)
		{
			PF.rasterizer_blitstretch(uobj, dest.uObject(), source.uObject(), srcRect.uObject());
		}

		public void BlitRotatedStretch(
			int destX,
			int destY,
			float angle,
			Surface source,
			Surface stretch_surface,
			Rect srcRect
		)
		{
			PF.rasterizer_blitrotatedstretchusingcoords(uobj, destX, destY, ref angle, source.uObject(), stretch_surface.uObject(), srcRect.uObject());
		}

		public void BlitRotatedStretch(
			Point point,
			float angle,
			Surface source,
			Surface stretch_surface,
			Rect srcRect
		)
		{
			PF.rasterizer_blitrotatedstretchusingpoint(uobj, point.uObject(), ref angle, source.uObject(), stretch_surface.uObject(), srcRect.uObject());
		}

		/// <summary>
		/// Colours are 16-bit ushort values; PfFlipEffect produces them with PFUtility.RGB.
		/// </summary>
		public void Clear(
			ushort color
		)
		{
			PF.rasterizer_clear(uobj, color);
		}

		public void SetPixel(
			int x,
			int y,
			ushort color
		)
		{
			PF.rasterizer_setpixelusingcoords(uobj, x, y, color);
		}

		public void SetPixel(
			Point point,
			ushort color
		)
		{
			PF.rasterizer_setpixelusingpoint(uobj, point.uObject(), color);
		}

		public void DrawCircle(
			int x,
			int y,
			int radius,
			ushort color
		)
		{
			PF.rasterizer_drawcircleusingcoords(uobj, x, y, radius, color);
		}

		public void DrawCircle(
			Point point,
			int radius,
			ushort color
		)
		{
			PF.rasterizer_drawcircleusingpoints(uobj, point.uObject(), radius, color);
		}

		/// <summary>
		/// Takes a System.Drawing.Point and sends its X and Y through the coordinate call, so no
		/// native point handle is needed.
		/// </summary>
		public void DrawCircle(
			System.Drawing.Point point,
			int radius,
			ushort color
		)
		{
			PF.rasterizer_drawcircleusingcoords(uobj, point.X, point.Y, radius, color);
		}

		public void DrawLine(
			int x1,
			int y1,
			int x2,
			int y2,
			ushort color
		)
		{
			PF.rasterizer_drawlineusingcoords(uobj, x1, y1, x2, y2, color);
		}

		public void DrawLine(
			Point point1,
			Point point2,
			ushort color
		)
		{
			PF.rasterizer_drawlineusingpoints(uobj, point1.uObject(), point2.uObject(), color);
		}

		/// <summary>
		/// Takes a start point and a length, unlike DrawLine, which takes two end points.
		/// </summary>
		public void DrawHLine(
			int x,
			int y,
			int length,
			ushort color
		)
		{
			PF.rasterizer_drawhlineusingcoords(uobj, x, y, length, color);
		}

		public void DrawHLine(
			Point point,
			int length,
			ushort color
		)
		{
			PF.rasterizer_drawhlineusingpoint(uobj, point.uObject(), length, color);
		}

		public void DrawVLine(
			int x,
			int y,
			int length,
			ushort color
		)
		{
			PF.rasterizer_drawvlineusingcoords(uobj, x, y, length, color);
		}

		public void DrawVLine(
			Point point,
			int length,
			ushort color
		)
		{
			PF.rasterizer_drawvlineusingpoint(uobj, point.uObject(), length, color);
		}

		/// <summary>
		/// Takes two corners, in the same form as Rect's corner constructor.
		/// </summary>
		public void DrawRect(
			int x1,
			int y1,
			int x2,
			int y2,
			ushort color
		)
		{
			PF.rasterizer_drawrectusingcoords(uobj, x1, y1, x2, y2, color);
		}

		public void DrawRect(
			Rect rect,
			ushort color
		)
		{
			PF.rasterizer_drawrectusingrect(uobj, rect.uObject(), color);
		}
		
		/// <summary>
		/// PfFlipEffect uses the Rect overload below to paint the next form's back colour over the
		/// screenshot.
		/// </summary>
		public void FillRect(
			int x1,
			int y1,
			int x2,
			int y2,
			ushort color
		)
		{
			PF.rasterizer_fillrectusingcoords(uobj, x1, y1, x2, y2, color);
		}

		public void FillRect(
			Rect rect,
			ushort color
		)
		{
			PF.rasterizer_fillrectusingrect(uobj, rect.uObject(), color);
		}

		/// <summary>
		/// Returns the raw 16-bit pixel value read from the render target.
		/// </summary>
		public ushort GetPixel(
			int x,
			int y
		)
		{
			return PF.rasterizer_getpixel(uobj, x, y);
		}

		/// <summary>
		/// Returns null when the native side returns a zero handle.
		/// </summary>
		public Rect GetClipping() 
		{
			IntPtr oid = PF.rasterizer_getclipping(uobj);
			if (oid.ToInt32() == 0) return null;
			return new Rect(oid);
		}

		/// <summary>
		/// The blending level is one byte per call and applies to later drawing on this rasterizer.
		/// </summary>
		public void SetBlending(
			byte alpha
		)
		{
			PF.rasterizer_setblending(uobj, alpha);
		}

		/// <summary>
		/// PfFlipEffect sets the clipping on its display to the full screen before drawing frames.
		/// </summary>
		public void SetClipping(
			Rect rect
		)
		{
			PF.rasterizer_setclipping(uobj, rect.uObject());
		}

		public void SetDefaultShader()
		{
			PF.rasterizer_setdefaultshader(uobj);
		}

		/// <summary>
		/// Points this rasterizer at a new target surface, so later drawing goes there.
		/// </summary>
		public Surface SetRenderTarget(
			Surface target
		)
		{
				// Returns the surface handle from the native call wrapped in a new Surface, or
				// null if it is zero.
				IntPtr oid = PF.rasterizer_setrendertarget(uobj, target.uObject());
				if (oid.ToInt32() == 0) return null;
				return new Surface(oid);

		}
		
		#endregion
	}
}
