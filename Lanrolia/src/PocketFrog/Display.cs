using System;
using System.Windows.Forms;

namespace Lanrolia.PocketFrog
{
	#region Display
	/// <summary>
	/// Wrapper over a native PocketFrog display. It is a Rasterizer whose drawing lands on the
	/// display's back buffer once GetBackBuffer has been called; Update shows that buffer.
	/// </summary>
	public class Display : Rasterizer, IDisposable
	{
		private IntPtr display;

		private Display(IntPtr display) : base(IntPtr.Zero)
		{
			this.display = display;
		}

		/// <summary>
		/// Opens a display on the control's window; returns null when the native side fails.
		/// </summary>
		public static Display Create(
			Control control,
			DisplayParameters parameters
		)
		{
			IntPtr oid = PF.display_create(control.Handle, ref parameters);
			if (oid.ToInt32() == 0) return null;
			return new Display(oid);
		}

		/// <summary>
		/// Returns the back buffer and makes it the target of the drawing calls.
		/// </summary>
		public Surface GetBackBuffer()
		{
			IntPtr buffer = PF.display_getbackbuffer(display);
			if (uobj.ToInt32() == 0)
			{
				uobj = PF.rasterizer_create(buffer);
			}
			else
			{
				PF.rasterizer_setrendertarget(uobj, buffer);
			}
			return new Surface(buffer);
		}

		public int GetWidth()
		{
			return PF.display_getwidth(display);
		}

		public int GetHeight()
		{
			return PF.display_getheight(display);
		}

		/// <summary>
		/// Shows the whole back buffer.
		/// </summary>
		public void Update()
		{
			PF.display_update(display, IntPtr.Zero);
		}

		public void Dispose()
		{
			PF.display_destroy(display);
		}
	}
	#endregion
}
