/*
 * Wraps a native surface handle. The static loaders read from a file, a resource or a byte array
 * and return null when the returned handle is zero, and Clone does the same. Every instance member
 * passes the stored handle to a matching PF call. The width and height constructor and the IntPtr
 * constructor store their handle without that check. This class releases the handle only through
 * Dispose and has no finalizer.
 */
using System;
using System.Runtime.InteropServices;


namespace Lanrolia.PocketFrog
{
    public class Surface : IDisposable
    {
        public static Surface LoadImageFromFile(string filename)
        {
            IntPtr obj = PF.image_loadimagefromfile(filename);
            if (obj.ToInt32() == 0) return (null); else return (new Surface(obj));
        }

        public static Surface LoadImageFromResource(uint resourceID, string resclass, IntPtr hModule)
        {
            IntPtr obj = PF.image_loadimagefromresource(resourceID, resclass, hModule);
            if (obj.ToInt32() == 0) return (null); else return (new Surface(obj));
        }

        public static Surface LoadImageFromMem(byte[] data)
        {
            // The bytes are copied into unmanaged memory because the load call takes raw begin and
            // end pointers rather than the array.
            IntPtr buff = Marshal.AllocCoTaskMem(data.Length);
            Marshal.Copy(data, 0, buff, data.Length);
            // The end pointer lies one past the last byte: 100 bytes at address A give an end of
            // A+100.
            IntPtr obj = PF.image_loadimagefrommem(buff, new IntPtr(buff.ToInt64() + data.Length));
            // The buffer is freed right after the load returns, before the result is checked.
            Marshal.FreeCoTaskMem(buff);
            if (obj.ToInt32() == 0) return (null); else return (new Surface(obj));
        }

        public static bool SaveImage(Surface surface, string filename)
        {

            // A null surface throws NullReferenceException here.
            return (PF.image_saveimage(surface.uObject(), filename));
        }

        private IntPtr uobj;

        public IntPtr uObject() { return (uobj); }

        public Surface(int width, int height)
        {
            uobj = PF.surface_create(width, height);
        }

        public void Dispose()
        {
            
            PF.surface_destroy(uobj);
        }

        /// <summary>
        /// Used by the loaders and Clone to wrap a checked, non-zero handle.
        /// </summary>
        public Surface(IntPtr iuobj)
        {
            uobj = iuobj;
        }

        public Surface Clone()
        {
            IntPtr obj = PF.surface_clone(uobj);
            if (obj.ToInt32() == 0) return (null); else return (new Surface(obj));
        }

        public int Height
        {
            // Cast from uint to int, so a value above int.MaxValue would turn negative.
            get { return ((int)PF.surface_getheight(uobj)); }
        }

        public int Width
        {
            get { return ((int)PF.surface_getwidth(uobj)); }
        }

        public uint GetHeight()
        {
            return (PF.surface_getheight(uobj));
        }

        public uint GetWidth()
        {
            return (PF.surface_getwidth(uobj));
        }

        public void SetColorMask(int mask)
        {
            PF.surface_setcolormask(uobj, mask);
        }

        public int GetColorMask()
        {
            return (PF.surface_getcolormask(uobj));
        }

        public bool Unlock(bool discard)
        {
            return (PF.surface_unlock(uobj, discard));
        }

        public Rect rect
        {
            // A new Rect on every read, anchored at 0,0: a 240 by 320 surface gives
            // Rect(0,0,240,320).
            get { return (new Rect(0, 0, (int)GetWidth(), (int)GetHeight())); }
        }

        /// <summary>
        /// A DC obtained here is meant to be handed back through ReleaseDC with the same value.
        /// </summary>
        public IntPtr GetDC(bool discard)
        {
            return (PF.surface_getdc(uobj, discard));
        }

        public bool ReleaseDC(IntPtr hdc)
        {
            return (PF.surface_releasedc(uobj, hdc));
        }
    }
}
