/*
 * Base class for form transition effects: Swap does nothing by default, and DrawStartBar
 * invalidates the taskbar window so it repaints.
 */
using System;

namespace Lanrolia.FlowFX
{
	public abstract class Effect
	{
		public virtual void Swap(FlowForm lastForm, FlowForm nextForm, bool opening)
		{
		}

		public void DrawStartBar()
		{
			IntPtr hwnd = Coredll.FindWindow(Device.PlatformType == PlatformType.PocketPC ? "HHTaskBar" : "Tray", null);
			Coredll.InvalidateRect(hwnd, IntPtr.Zero, true);
		}
	}
}
