#region Directives
using System;
using System.Collections;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using Lanrolia.GapiDrawNet;
#endregion

namespace Lanrolia.FlowFX
{
  /// <summary>
  /// Good Example For Lanrolia.GapiDrawNet
  /// </summary>
  [Obsolete("Use PocketFrog (Pf) Effects")]
  public class GdFlipEffect : GapiDrawEffect
  {
    #region Methods
    /// <summary>
    /// Implementation of <see cref="Lanrolia.FlowFX.Effect.Swap"/>
    /// </summary>
    /// <param name="lastForm"><see cref="System.Windows.Forms.Form"/> last</param>
    /// <param name="nextForm"><see cref="System.Windows.Forms.Form"/> Next</param>
    /// <param name="opening"><see cref="bool"/> True: Opening, False: Closing</param>
    public override void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
    {
      base.Swap (lastForm, nextForm, opening);
      

      GapiSurface screenSurface = this.TakeScreenShot(-lastForm.Bounds.Y);
      GapiSurface backBuffer = new GapiSurface(screenSurface.GapiDraw);
      // This is the intermediate surface. Each frame, the shot is first squeezed into it and then
      // copied column by column with a taper, so it is sized to the whole screen.
      backBuffer.CreateSurface(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);

      // Frames stop below half the width. FlipIn and FlipOut change the width by frame*2 pixels,
      // and they index lineSimple arrays that hold middle+1 points.
      int middle = screenSurface.Width / 2;
      int frame = 1;

      gapiDisplay.BackBuffer.SetClipper(0,0, screenSurface.Width, screenSurface.Height);
      while (frame < middle)
      {
        // Cleared to 0 every frame so that pixels outside the tapered columns do not keep the
        // previous frame.
        gapiDisplay.BackBuffer.FillRect(0);
        // Closing plays the same frames in reverse order through middle-frame-1.
        if (opening)
          this.FlipOut(frame, backBuffer, screenSurface, gapiDisplay.BackBuffer);
        else
          this.FlipIn (middle-frame-1, backBuffer, screenSurface, gapiDisplay.BackBuffer);
        gapiDisplay.Flip();
        // The step grows with frame and is at least 1, so the motion speeds up. For a 240-pixel
        // width (middle = 120), frames go 1,2,3,4,5,7,9,12,16,22,30,42,58,81,113.
        frame += Math.Max(1, (int)(Math.Abs(frame)*0.4));
      }

      GDRect r;
      if (opening)
        r = new GDRect(0, nextForm.Bounds.Y,screenSurface.Width,nextForm.Bounds.Y+nextForm.Height);
      else
        r = new GDRect(0, lastForm.Bounds.Y,screenSurface.Width,lastForm.Bounds.Y+lastForm.Height);
      // The form area of the shot is painted in the next form's back colour, so the second half
      // shows the new form blank instead of the old content.
      screenSurface.FillRect(r, GapiUtility.RGB(nextForm.BackColor));
      
      middle = screenSurface.Width / 2;
      frame = 1;

      while (frame < middle)
      {
        gapiDisplay.BackBuffer.FillRect(0);
        if (opening)
          this.FlipIn(frame, backBuffer, screenSurface, gapiDisplay.BackBuffer);
        else
          this.FlipOut (middle-frame-1, backBuffer, screenSurface, gapiDisplay.BackBuffer);
        gapiDisplay.Flip();
        // Here the step shrinks as frame nears middle, so the motion slows down. For middle = 120,
        // frames go 1,48,76,93,103,109,113,115,117,118,119.
        frame += Math.Max(1, (int)(Math.Abs(middle-frame)*0.4));
      }

      screenSurface.Dispose();
      backBuffer.Dispose();
      this.DrawStartBar();

    }

    /// <summary>
    /// Special FlipIn Effect For Example
    /// </summary>
    /// <param name="frame"><see cref="int"/> Frame</param>
    /// <param name="scaleBuffer"><see cref="Lanrolia.GapiDrawNet.GapiSurface"/> scaleBuffer</param>
    /// <param name="surface"><see cref="Lanrolia.GapiDrawNet.GapiSurface"/> Surface</param>
    /// <param name="buffer"><see cref="Lanrolia.GapiDrawNet.GapiSurface"/> Buffer</param>
    private void FlipIn(int frame, GapiSurface scaleBuffer, GapiSurface surface, GapiSurface buffer)
    {
      // Flip In
      int middle = surface.Width / 2;
      GDRect r, rDest;
      GDBLTFX fxBlend = new GDBLTFX();

      // points runs from the centre back to the left edge. points2 runs from the centre 60 rows
      // down out to the right edge. The line s between their frame-th points gives each column's
      // inset, up to 60.
      Point[] points = this.lineSimple (middle, 0, 0,0);
      Point[] points2 = this.lineSimple (middle, 60, surface.Width, 0);

      // Keeps frame a valid index into points and points2, which hold middle+1 entries.
      if (frame < middle)
      {
        Point[] s = lineSimple(points2[frame].X,points2[frame].Y,points[frame].X,points[frame].Y);

        r = new GDRect(0, 0, frame*2, surface.Height);
        rDest = new GDRect(0,0, surface.Width, surface.Height);

        scaleBuffer.Blt (ref r, surface, ref rDest, 0, ref fxBlend);

        for (int i = 0; i < s.Length-1; i++)
        {
          // This is a one-pixel column inset by s[i].Y at top and bottom. At an inset of 60, a
          // 320-row column spans rows 60 to 260, which produces the perspective taper.
          r = new GDRect(s[i].X, s[i].Y, s[i].X+1, surface.Height-s[i].Y);
          // Columns are written right to left, the mirror of FlipOut's order.
          rDest = new GDRect(s.Length-i-1, 0, s.Length-i,surface.Height);
          buffer.Blt (ref r, scaleBuffer, ref rDest, 0, ref fxBlend);
        }
      }
    }

    /// <summary>
    /// Special FlipOut Effect For Example
    /// </summary>
    /// <param name="frame"><see cref="int"/> Frame</param>
    /// <param name="scaleBuffer"><see cref="Lanrolia.GapiDrawNet.GapiSurface"/> scaleBuffer</param>
    /// <param name="surface"><see cref="Lanrolia.GapiDrawNet.GapiSurface"/> Surface</param>
    /// <param name="buffer"><see cref="Lanrolia.GapiDrawNet.GapiSurface"/> Buffer</param>
    private void FlipOut(int frame, GapiSurface scaleBuffer, GapiSurface surface, GapiSurface buffer)
    {
      int middle = surface.Width / 2;
      GDRect r, rDest;
      GDBLTFX fxBlend = new GDBLTFX();

      Point[] points = this.lineSimple (surface.Width, 0,0,0);
      Point[] points2 = this.lineSimple (0, 0, middle, 60);

      if (frame < middle)
      {
        Point[] s = lineSimple(points2[frame].X,points2[frame].Y,points[frame].X,points[frame].Y);

        r = new GDRect(0, 0, surface.Width-frame*2,surface.Height);
        rDest = new GDRect(0,0, surface.Width, surface.Height);
        scaleBuffer.Blt (ref r, surface, ref rDest, 0, ref fxBlend);

        for (int i = 0; i < s.Length-1; i++)
        {
          r = new GDRect(s[i].X, s[i].Y, s[i].X+1, surface.Height-s[i].Y);
          rDest = new GDRect(i, 0, i+1,surface.Height);
          buffer.Blt (ref r, scaleBuffer, ref rDest, 0, ref fxBlend);
        }
      }
    }

    /// <summary>
    /// Simple Drawing Algorithm For Points
    /// </summary>
    /// <param name="x0"><see cref="int"/> X0</param>
    /// <param name="y0"><see cref="int"/> Y0</param>
    /// <param name="x1"><see cref="int"/> X1</param>
    /// <param name="y1"><see cref="int"/> Y1</param>
    /// <returns><see cref="Point[]"/> Point Array</returns>
    public Point[] lineSimple(int x0, int y0, int x1, int y1)
    {
      ArrayList points = new ArrayList();
      int deltaX = x1 - x0;
      int deltaY = y1 - y0;
      points.Add (new Point (x0, y0));
      // A vertical line (deltaX 0) yields only the start point. Otherwise there is one point per x
      // step, |x1-x0|+1 in all, and steep lines skip y values. Example: (0,0) to (3,6) gives
      // (0,0),(1,2),(2,4),(3,6).
      if (deltaX != 0)
      {
        float m = (float)deltaY / (float)deltaX;
        float b = y0 - m * x0;
        deltaX = (x1 > x0) ? 1 : -1;
        while (x0 != x1)
        {
          x0 += deltaX;
          // Math.Round sends halves to the even neighbour, so 2.5 becomes 2.
          y0 = (int) System.Math.Round (m * x0 + b);
          points.Add (new Point (x0, y0));
        }
      }
      return (Point[])points.ToArray(typeof(Point));
    }
    #endregion
  }
}
