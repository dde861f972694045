/*
 * P/Invoke entry points into coredll for finding windows, reading window text, switching or
 * reading the foreground window, invalidating and repainting windows, and querying system
 * parameters. The transition effects use FindWindow and InvalidateRect to repaint the taskbar.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Lanrolia
{
	public class Coredll
	{
		/// <summary>
		/// Binds SystemParametersInfo under another name, with a StringBuilder buffer for
		/// string-valued parameters. SetLastError lets a caller read the failure code through
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[ DllImport( "coredll", EntryPoint="SystemParametersInfo", SetLastError=true) ]
		public static extern bool GetSystemParameterString( uint sysParam, uint bufferSize, StringBuilder stringBuffer, bool updateWinIni);

		[DllImport("coredll")]
		public static extern IntPtr FindWindow(string className, string name);

		[DllImport("coredll")]
		public static extern int GetWindowText(IntPtr hWnd, StringBuilder sb, int maxCount);

		[DllImport("coredll")]
		public static extern int GetWindowTextLength(IntPtr hWnd);
		
		[DllImport("coredll")]
		public static extern bool SipSetInfo(bool[] ip);
		
		[DllImport("coredll")]
		public static extern IntPtr GetForegroundWindow();
		
		[DllImport("coredll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("coredll")]
		public static extern IntPtr GetWindow(IntPtr ptr, uint c);

		[DllImport("coredll")]
		public static extern bool UpdateWindow(IntPtr ptr);

		[DllImport("coredll")]
		public static extern bool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase);	
	}
}
