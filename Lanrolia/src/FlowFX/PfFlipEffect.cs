using Lanrolia.PocketFrog;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrolia.FlowFX
{
	/// <summary>
	/// Fold transition: the old page folds away to a strip, is refilled with the background colour,
	/// and folds back open.
	/// </summary>
	public class PfFlipEffect: PocketFrogEffect
	{
		public override void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
		{
			base.Swap(lastForm, nextForm, opening);
			Surface oldForm = TakeScreenShot(-lastForm.Bounds.Y);
			Surface scaleBuffer = new Surface(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
			int half = oldForm.Width / 2;
			int unfoldFrame = 1;
			display.GetBackBuffer();
			display.SetClipping(new Rect(0, 0, display.GetWidth(), display.GetHeight()));
			// Phase one steps frame by 60% of itself: 1, 2, 3, 4, 6, 9...
			for (int frame = 1; frame < half; frame += Math.Max(1, (int)(Math.Abs(frame)*0.6)))
			{
				display.GetBackBuffer();
				display.Clear(0);
				if (opening)
					this.FlipOut(frame, scaleBuffer, oldForm, display);
				else
					this.FlipIn(half - frame - 1, scaleBuffer, oldForm, display);
				
				display.Update();
			}

			// Draw background over oldForm
			Rect bgRect;
			if (opening)
				bgRect = new Rect(0, nextForm.Bounds.Y, oldForm.Width, nextForm.Bounds.Y + nextForm.Height);
			else
				bgRect = new Rect(0, lastForm.Bounds.Y, oldForm.Width, lastForm.Bounds.Y + lastForm.Height);
				
			// Reuses the screenshot as the next page by painting the next form's back colour over
			// its client area.
			Rasterizer r = new Rasterizer(oldForm);
			r.FillRect(bgRect, PFUtility.RGB(nextForm.BackColor));

			half = oldForm.Width / 2;
			unfoldFrame = 1;
			// The step shrinks as unfoldFrame nears half, so the unfold slows down at the end.
			while (unfoldFrame < half)
			{
				display.GetBackBuffer();
				display.Clear(0);
				if (opening)
					this.FlipIn(unfoldFrame, scaleBuffer, oldForm, display);
				else
					this.FlipOut(half - unfoldFrame - 1, scaleBuffer, oldForm, display);

				display.Update();
				unfoldFrame += Math.Max(1, (int)(Math.Abs(half - unfoldFrame)*0.6));
			}

			oldForm.Dispose();
			scaleBuffer.Dispose();
			DrawStartBar();
		}

		/// <summary>
		/// Draw one frame of the effect
		/// </summary>
		private void FlipIn(int frame, Surface scaleBuffer, Surface surface, Display buffer)
		{
			// The fold spans half the width; frame must stay below half or the indexes into t1 and
			// t2 would overrun.
			int half = surface.Width / 2;
			Rect srcRect, dstRect;
			
			// Array of points along top of both triangles
			System.Drawing.Point[] t1 = this.lineSimple(half, 0, 0, 0);
			// t2 falls 60 pixels across its span, which sets how slanted the folded edge gets.
			System.Drawing.Point[] t2 = this.lineSimple(half, 60, surface.Width, 0);

			Rasterizer r = new Rasterizer(scaleBuffer);

			if (frame < half)
			{
				// Draw slope along the bottom of the triangle
				System.Drawing.Point[] slope = this.lineSimple(
					t2[frame].X,
					t2[frame].Y,
					t1[frame].X,
					t1[frame].Y);

				// Stretch the left hand side of the triangle
				srcRect = new Rect(0, 0, frame*2, surface.Height);
				dstRect = new Rect(0, 0, surface.Width, surface.Height);
				// The arguments are passed in BlitStretch order (dest, source, srcRect), so
				// srcRect here is the target and dstRect is the source area.
				r.BlitStretch(srcRect, surface, dstRect);

				// Draw each column
				for (int i=0; i<slope.Length-1; i++)
				{
					// Each column keeps the slope's y as a top margin and loses the same amount at
					// the bottom, which shortens the far side.
					srcRect = new Rect(slope[i].X, slope[i].Y, slope[i].X + 1, surface.Height - slope[i].Y);
					// Columns are written right to left.
					dstRect = new Rect(slope.Length - i - 1, 0, slope.Length - i, surface.Height);
					buffer.BlitStretch(srcRect, scaleBuffer, dstRect);
				}
			}
		}

		private void FlipOut(int frame, Surface scaleBuffer, Surface surface, Display buffer)
		{
			int half = surface.Width / 2;
			Rect srcRect, dstRect;
			
			// Array of points along top of both triangles
			System.Drawing.Point[] t1 = this.lineSimple(surface.Width, 0, 0, 0);
			System.Drawing.Point[] t2 = this.lineSimple(0, 0, half, 60);

			Rasterizer r = new Rasterizer(scaleBuffer);

			// If we haven't finsihed one of the diagonal lines
			if (frame < half)
			{
				// Draw slope along the bottom of the triangle
				System.Drawing.Point[] slope = this.lineSimple(
					t2[frame].X,
					t2[frame].Y,
					t1[frame].X,
					t1[frame].Y);

				// Stretch the left hand side of the triangle
				srcRect = new Rect(0, 0, surface.Width - frame*2, surface.Height);
				dstRect = new Rect(0, 0, surface.Width, surface.Height);
				// Same swap of argument roles as in FlipIn; the stretched strip narrows by two
				// pixels per frame.
				r.BlitStretch(srcRect, surface, dstRect);

				// Draw each column
				for (int i=0; i<slope.Length-1; i++)
				{
					srcRect = new Rect(slope[i].X, slope[i].Y, slope[i].X + 1, surface.Height - slope[i].Y);
					// Columns are written left to right, mirroring FlipIn.
					dstRect = new Rect(i, 0, i+1, surface.Height);
					buffer.BlitStretch(srcRect, scaleBuffer, dstRect);
				}
			}
		}
		
		/// <summary>
		/// Generates array of points along the path from (x0,y0) to (x1,y1)
		/// </summary>
		/// <param name="x0">Origin X</param>
		/// <param name="y0">Origin Y</param>
		/// <param name="x1">Destination X</param>
		/// <param name="y1">Destination Y</param>
		/// <returns>Points array</returns>
		public System.Drawing.Point[] lineSimple(int x0, int y0, int x1, int y1)
		{
			ArrayList points = new ArrayList();
			int dx = x1 - x0;
			int dy = y1 - y0;
			points.Add(new System.Drawing.Point(x0, y0));
	
			if (dx != 0)
			{
				float m = (float)dy / dx;
				// b is the intercept in y = mx + b; each y is rounded to the nearest pixel.
				float b = y0 - m * x0;

				dx = x1 > x0 ? 1 : -1;		

				while (!(x0 == x1))
				{
					x0 += dx;
					// y = mx + b
					y0 = (int)Math.Round(m * x0 + b);
					points.Add(new System.Drawing.Point(x0, y0));
				}
			}
			return (System.Drawing.Point[])points.ToArray(typeof(System.Drawing.Point));
		}
	}
}
