namespace Lanrolia {
	/// <summary>
	/// The kinds of Windows Mobile device that Device tells apart.
	/// </summary>
	public enum PlatformType {
		Unknown,
		PocketPC,
		Smartphone
	}
}
