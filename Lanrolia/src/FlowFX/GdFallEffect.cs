/*
 * A screen transition that snapshots the display, builds a copy whose form area is filled with the
 * next form's back colour, then animates frame by frame. Each frame blits one surface as
 * background, squashes the other vertically into a scaling buffer, copies it row by row with
 * per-row horizontal spans taken from a sloped line, and flips the display. Opening shows the old
 * form collapsing away over the blank form; closing plays the same frames in reverse.
 */
using System;
using Lanrolia.GapiDrawNet;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;



namespace Lanrolia.FlowFX
{
	[Obsolete("Use PocketFrog (Pf) Effects")]
	public class GdFallEffect : GapiDrawEffect
	{
		public override void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
		{
			base.Swap(lastForm,nextForm,opening);

			GapiSurface backBuffer = TakeScreenShot(-lastForm.Bounds.Y);

			GapiSurface scalingBuffer = new GapiSurface(backBuffer.GapiDraw);
			scalingBuffer.CreateSurface(Screen.PrimaryScreen.Bounds.Width,Screen.PrimaryScreen.Bounds.Height);

			GapiSurface formScreenShot = new GapiSurface(backBuffer.GapiDraw);
			formScreenShot.CreateSurface(backBuffer);

			// Spans full width from the form's top to top plus height, so only the form's area is
			// painted over.
			GDRect formRect = new GDRect(0,lastForm.Bounds.Y,formScreenShot.Width,lastForm.Bounds.Y+lastForm.Height);
			formScreenShot.FillRect(formRect,GapiUtility.RGB(nextForm.BackColor));

			int count = 0;

			gapiDisplay.BackBuffer.SetClipper(0,0,backBuffer.Width,backBuffer.Height);
			scalingBuffer.SetClipper(0,0,backBuffer.Width,backBuffer.Height);

			while(count < backBuffer.Height)
			{
				
				if(opening)
				{
					gapiDisplay.BackBuffer.Blt(formScreenShot,0,0);
					FallDown(count,scalingBuffer,backBuffer,gapiDisplay.BackBuffer);
					// The step grows with count: 0→1→2→3→4→5→7→9→12, so the fall accelerates until
					// count reaches the height.
					count+= System.Math.Max(1,(int)(Math.Abs(count) * 0.4));
				}
				else
				{
					gapiDisplay.BackBuffer.Blt(backBuffer,0,0);
					// The frame runs from the height down to 0, reversing the opening motion.
					FallDown(backBuffer.Height-count,scalingBuffer,formScreenShot,gapiDisplay.BackBuffer);
					// Steps shrink as the remainder shrinks: with height 320, count goes
					// 0→128→204, so closing starts fast and slows.
					count+= System.Math.Max(1,(int)(Math.Abs(backBuffer.Height-count) * 0.4));
				}
				
				gapiDisplay.Flip();

			}
			backBuffer.Dispose();
			scalingBuffer.Dispose();
			formScreenShot.Dispose();

			DrawStartBar();
		}

		private void FallDown(int frame, GapiSurface scaleBuffer,  GapiSurface surface, GapiSurface buffer)
		{

			GDRect srcRect,dstRect;
			GDBLTFX bltfx = new GDBLTFX();
			// The points step once per row from y 0 to the height, with x about twice y, giving
			// height+1 entries; frame indexes this, so frame must not exceed the height.
			Point[] centers = lineSimple2(0,0,surface.Width*2,surface.Height);
			// From the frame's centre point down to the bottom row at x 0: the row offset starts
			// near 2×frame and falls to 0 at the bottom. When the centre lies on the bottom row,
			// only one point comes back and no row is drawn.
			Point[] lines = lineSimple2(centers[frame].X,centers[frame].Y,0,surface.Height);

			// create stretched intermediate bitmap
			srcRect = new GDRect(0,0,surface.Width,surface.Height+frame);
			dstRect = new GDRect(0,0,surface.Width,surface.Height);
			scaleBuffer.Blt(ref srcRect, surface, ref dstRect, (BltOptions)0, ref bltfx);

			// dump the whole shebang to the screen directly
			for (int y = 0; y < lines.Length-1; y++) {
	
				// The source span reaches X beyond each edge, so rows near the top, where X is
				// largest, are compressed horizontally the most.
				srcRect = new GDRect(
					-lines[y].X, 
					lines[y].Y, 
					surface.Width+lines[y].X, 
					lines[y].Y+1);
				
				dstRect = new GDRect(
					0, 
					y,
					surface.Width,
					y+1);

				buffer.Blt(ref srcRect, 
					scaleBuffer, 
					ref dstRect, 
					(BltOptions)0, 
					ref bltfx);
			}
		}

		/// <summary>
		/// Swaps the axes around lineSimple, so the line steps one point per y instead of per x.
		/// </summary>
		public Point[] lineSimple2(int x0, int y0, int x1, int y1)
		{
			Point[] ret = lineSimple(y0,x0,y1,x1);
			for(int x = 0; x < ret.Length;x++)
			{
				int tmp = ret[x].X;
				ret[x].X = ret[x].Y;
				ret[x].Y = tmp;
			}
			return (ret);
			
		}

		/// <summary>
		/// Slope-intercept line with one point per unit step in x and y rounded: (0,0)→(2,4) gives
		/// (0,0),(1,2),(2,4). If x0 equals x1, only the start point is returned.
		/// </summary>
		public Point[] lineSimple(int x0, int y0, int x1, int y1)
		{
			ArrayList points = new ArrayList();
			int dx = x1 - x0;
			int dy = y1 - y0;
			points.Add(new Point(x0,y0));
			if(dx != 0) {
				float m = (float)dy/(float)dx;
				float b = y0 - m*x0;
				dx = (x1 > x0)? 1 : -1;
				while( x0 != x1 )
				{
					x0 += dx;
					y0 = (int)System.Math.Round(m*x0+b);  
					points.Add(new Point(x0,y0));
				}
			}
			return ((Point[])points.ToArray(typeof(Point)));
		}


	}
}
