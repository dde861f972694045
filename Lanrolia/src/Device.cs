/*
 * Static probes of the running device: whether a phone library file is present, and the platform
 * name read through Coredll and mapped to a PlatformType.
 */
using System;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using System.Text;
using System.IO;

namespace Lanrolia {
	/// <summary>
	/// Represents a device.
	/// </summary>
	public class Device {


		public static bool IsPhone {
			get {
				return File.Exists(@"\windows\phone.dll");
			}
		}

		/// <summary>
		/// Gets the platform name.
		/// </summary>
		public static string PlatformName {
			get {
				StringBuilder platform = new StringBuilder(128);
				// The size passed is twice the builder's capacity, counting two bytes per char:
				// 128 chars become 256.
				Coredll.GetSystemParameterString(257, (uint)(platform.Capacity *2), platform, false);
				// Lowercased so the exact comparisons below match whatever case the system
				// returns.
				return platform.ToString().ToLower();
			}
		}

		/// <summary>
		/// Gets the PlatformType.
		/// </summary>
		public static PlatformType PlatformType {
			get {
				// Any other name, including an empty one, leaves Unknown.
				PlatformType type = PlatformType.Unknown;
				string platform = PlatformName;
				if (platform == "smartphone") {
					type = PlatformType.Smartphone;
				}
				else if (platform == "pocketpc") {
					type = PlatformType.PocketPC;
				}
				return type;
			}
		}
	}
}
