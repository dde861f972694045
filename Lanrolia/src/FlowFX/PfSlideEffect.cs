/*
 * Slides a screenshot of the last form sideways off the display with PocketFrog. A clone of it,
 * with the next form's area filled in the next form's back color, follows it in. Opening moves
 * both left and closing moves both right, with steps that grow as i grows.
 */
using Lanrolia.PocketFrog;
using System;
using System.Windows.Forms;

namespace Lanrolia.FlowFX
{
	public class PfSlideEffect: PocketFrogEffect
	{
		public override void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
		{
			base.Swap(lastForm, nextForm, opening);
			int dir = opening ? -1 : 1;
			Surface oldForm = TakeScreenShot(-lastForm.Bounds.Y);
			// The clone has its own pixels, so the background fill below leaves the outgoing image
			// unchanged.
			Surface newForm = oldForm.Clone();
			
			Rect bgRect;
			if (opening)
				bgRect = new Rect(0, nextForm.Bounds.Y, newForm.Width, nextForm.Bounds.Y + nextForm.Height);
			else
				bgRect = new Rect(0, lastForm.Bounds.Y, newForm.Width, lastForm.Bounds.Y + lastForm.Height);
				
			Rasterizer r = new Rasterizer(newForm);
			r.FillRect(bgRect, PFUtility.RGB(nextForm.BackColor));
			
			display.GetBackBuffer();
			display.SetClipping(new Rect(0, 0, display.GetWidth(), display.GetHeight()));

			// The step max(1, trunc(0.4*i)) gives i = 1,2,3,4,5,7,9,12,16,… up to the screen
			// width.
			for (int i = 1; i < Screen.PrimaryScreen.Bounds.Width; i += Math.Max(1, (int)(Math.Abs(i)*0.4)))
			{
				display.GetBackBuffer();
				display.Blit(i*dir, 0, oldForm, new Rect(0,0,oldForm.Width, oldForm.Height));
				// The copy is offset by one width opposite to dir, so it enters from the side the
				// old image is leaving toward.
				display.Blit(i*dir + oldForm.Width*dir*-1, 0, newForm, new Rect(0,0,newForm.Width,newForm.Height));
				display.Update();
			}
			oldForm.Dispose();
			newForm.Dispose();
			DrawStartBar();
		}

	}
}
