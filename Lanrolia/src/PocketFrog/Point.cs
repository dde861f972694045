/*
 * Wraps a native point handle obtained from PF calls, and each method forwards that handle back to
 * PF. The creating constructors keep a handle only when it is non-zero, otherwise uobj stays
 * IntPtr.Zero. The + operator returns null on a zero result, and this class itself never releases
 * the handle.
 */
using System;

namespace Lanrolia.PocketFrog
{
    public class Point
    {
        private IntPtr uobj;

        public IntPtr uObject() { return (uobj); }

        public Point()
        {
            IntPtr obj = PF.point_create();
            if (obj.ToInt32() != 0) uobj = obj;
        }

        /// <summary>
        /// Stores the handle as given, zero included, with no check.
        /// </summary>
        public Point(IntPtr iuobj)
        {
            uobj = iuobj;
        }

        public Point(int ax, int ay)
        {
            IntPtr obj = PF.point_createfromcoords(ax, ay);
            if (obj.ToInt32() != 0) uobj = obj;
        }

        public Point(System.Drawing.Point point)
        {
            IntPtr obj = PF.point_createfromcoords(point.X, point.Y);
            if (obj.ToInt32() != 0) uobj = obj;
        }

        public void Set(int ax, int ay)
        {
            PF.point_set(uobj, ax, ay);
        }

        public void Translate(int dx, int dy)
        {
            PF.point_translate(uobj, dx, dy);
        }

        public static Point operator +(Point p1, Point p2)
        {
            IntPtr obj = PF.point_opoverrideplus(p1.uObject(), p2.uObject());
            // Callers of + must check for null.
            if (obj.ToInt32() == 0) return (null); else return (new Point(obj));
        }
    }
}
