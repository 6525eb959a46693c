namespace MusicalFireworks
{
	/// <summary>
	/// Where the background comes from: a sample image, the live camera or a custom image.
	/// </summary>
	public enum BackgroundState
	{
		Sample,
		WebCam,
		Custom
	}
}
