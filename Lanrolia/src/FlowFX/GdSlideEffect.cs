/*
 * Slides a screenshot of the last form sideways off the screen. A copy of it, with the next form's
 * area filled in the next form's back color, follows it in. When opening, both move left; when
 * closing, both move right.
 */
using Lanrolia.GapiDrawNet;
using System;
using System.Windows.Forms;

namespace Lanrolia.FlowFX 
{
	[Obsolete("Use PocketFrog (Pf) Effects")]
	public class GdSlideEffect: GapiDrawEffect
	{
		public override void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
		{
			base.Swap(lastForm, nextForm, opening);
			int dir = opening ? -1 : 1;
			GapiSurface oldForm = TakeScreenShot(-lastForm.Bounds.Y);
			GapiSurface newForm = new GapiSurface(oldForm.GapiDraw);
			newForm.CreateSurface(oldForm);
			GDRect bgRect;
			if (opening)
				bgRect = new GDRect(0, nextForm.Bounds.Y, newForm.Width, nextForm.Bounds.Y + nextForm.Height);
			else
				bgRect = new GDRect(0, lastForm.Bounds.Y, newForm.Width, lastForm.Bounds.Y + lastForm.Height);
			newForm.FillRect(bgRect, GapiUtility.RGB(nextForm.BackColor));
			
			gapiDisplay.BackBuffer.SetClipper(0, 0, gapiDisplay.BackBuffer.Width, gapiDisplay.BackBuffer.Height);
			
			// The step is max(1, trunc(0.4*i)), so i runs 1,2,3,4,5,7,9,12,16,22,… and the slide
			// speeds up.
			for (int i = 1; i < Screen.PrimaryScreen.Bounds.Width; i += Math.Max(1, (int)(Math.Abs(i)*0.4)))
			{
				gapiDisplay.BackBuffer.Blt(oldForm, i*dir, 0);
				// The copy sits one surface width behind the old image. When opening (dir -1) it
				// is at width-i and enters from the right; when closing it is at i-width and
				// enters from the left.
				gapiDisplay.BackBuffer.Blt(newForm, i*dir + oldForm.Width*dir*-1, 0);
				gapiDisplay.Flip();
			}
			oldForm.Dispose();
			newForm.Dispose();
			DrawStartBar();
		}

	}
}
