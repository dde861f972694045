#region Directives
using System;
using System.Collections;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using Lanrolia.PocketFrog;
using Point = System.Drawing.Point;
#endregion

namespace Lanrolia.FlowFX
{
  /// <summary>
  /// Good Example For Lanrolia.Pf
  /// </summary>
  public class PfFallEffect : PocketFrogEffect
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

      Surface screenSurface = this.TakeScreenShot(-lastForm.Bounds.Y);
      Surface backBuffer = new Surface(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
      // The clone gets the next form's back colour while screenSurface keeps the old screen. Each
      // frame draws one of them as the background and the other as the falling layer.
      Surface screenClone = screenSurface.Clone ();

      PocketFrog.Rect r = new PocketFrog.Rect(0, lastForm.Bounds.Y,screenClone.Width,lastForm.Bounds.Y+lastForm.Height);
      PocketFrog.Rasterizer rast = new PocketFrog.Rasterizer (screenClone);
      rast.FillRect (r, PocketFrog.PFUtility.RGB(nextForm.BackColor));

      int frame = 0;
      display.GetBackBuffer ();
      display.SetClipping (new PocketFrog.Rect(0, 0, display.GetWidth(), display.GetHeight ()));
      // frame stays within 0..Height. That is the range FallDown may index into its points array,
      // which holds Height+1 entries.
      while (frame < screenSurface.Height)
      {
        display.GetBackBuffer ();
        if (opening)
        {
          display.Blit (0, 0, screenClone);
          this.FallDown(frame, backBuffer, screenSurface, display);
          // The step grows from at least 1, so the fall speeds up: 0,1,2,3,4,5,7,9,12,16,...
          frame += Math.Max(1, (int)(Math.Abs(frame)*0.4));
        }
        else
        {
          display.Blit (0, 0, screenSurface);
          this.FallDown(screenSurface.Height-frame, backBuffer, screenClone, display);
          // The step is 40% of what remains, so closing starts fast. With Height 320, frames go
          // 0,128,204,250,278,294,304,...
          frame += Math.Max(1, (int)(Math.Abs(screenSurface.Height-frame)*0.4));
        }
        display.Update ();
      }

      screenSurface.Dispose();
      backBuffer.Dispose();
      screenClone.Dispose();
      this.DrawStartBar();

    }

    /// <summary>
    /// Special FallDown Effect For Example
    /// </summary>
    /// <param name="frame"><see cref="int"/> Frame</param>
    /// <param name="scaleBuffer"><see cref="Lanrolia.PocketFrog.Surface"/> scaleBuffer</param>
    /// <param name="surface"><see cref="Lanrolia.PocketFrog.Surface"/> Surface</param>
    /// <param name="buffer"><see cref="Lanrolia.PocketFrog.Display"/> Buffer</param>
    private void FallDown(int frame, Surface scaleBuffer, Surface surface, Display buffer)
    {
      PocketFrog.Rect r, rDest;

      // lineSimple2 gives one point per row, so points has Height+1 entries, with x reaching twice
      // the width at the bottom. points2 runs from the frame-th point back to the bottom-left
      // corner.
      Point[] points = this.lineSimple2(0,0,surface.Width*2, surface.Height);
      Point[] points2 = this.lineSimple2 (points[frame].X, points[frame].Y, 0, surface.Height);

      // r is Height+frame rows tall against Height in rDest, which stretches the image vertically
      // by frame rows. For Height 320 and frame 160, the factor is 1.5.
      r = new PocketFrog.Rect (0, 0, surface.Width,surface.Height+frame);
      rDest = new PocketFrog.Rect(0,0, surface.Width, surface.Height);

      Rasterizer rast = new Rasterizer (scaleBuffer);
      rast.BlitStretch (r, surface, rDest);

      for (int i = 0; i < points2.Length-1; i++)
      {
        // Row i takes source row points2[i].Y, widened by points2[i].X on both sides and squeezed
        // to the width, so rows further along the line come out narrower.
        r = new PocketFrog.Rect(-points2[i].X, points2[i].Y, surface.Width+points2[i].X, points2[i].Y+1);
        rDest = new PocketFrog.Rect(0, i, surface.Width,i+1);
        buffer.BlitStretch (r, scaleBuffer, rDest);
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
    public Point[] lineSimple2(int x0, int y0, int x1, int y1)
    {
      // Swaps the axes so that lineSimple steps along y, giving one point per row and |y1-y0|+1 in
      // all. The coordinates are then swapped back.
      Point[] points = lineSimple (y0, x0, y1, x1);
      for (int i = 0; i < points.Length; i++)
      {
        int t = points[i].X;
        points[i].X = points[i].Y;
        points[i].Y = t;
      }
      return points;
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
      if (deltaX != 0)
      {
        float m = (float)deltaY / (float)deltaX;
        float b = y0 - m * x0;
        deltaX = (x1 > x0) ? 1 : -1;
        while (x0 != x1)
        {
          x0 += deltaX;
          y0 = (int) System.Math.Round (m * x0 + b);
          points.Add (new Point (x0, y0));
        }
      }
      return (Point[])points.ToArray(typeof(Point));
    }
    #endregion
  }
}
