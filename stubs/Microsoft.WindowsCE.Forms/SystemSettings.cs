// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms assembly, which no registry
// serves: it holds only what the library calls, the device's screen orientation.
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	/// <summary>
	/// Settings of the device; here the orientation is kept in memory, starting upright.
	/// </summary>
	public sealed class SystemSettings
	{
		private static ScreenOrientation screenOrientation = ScreenOrientation.Angle0;

		private SystemSettings()
		{
		}

		/// <summary>
		/// The device's current screen orientation.
		/// </summary>
		public static ScreenOrientation ScreenOrientation
		{
			get { return screenOrientation; }
			set { screenOrientation = value; }
		}
	}
}
