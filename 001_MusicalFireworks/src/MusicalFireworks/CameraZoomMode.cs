namespace MusicalFireworks
{
	/// <summary>
	/// Big places fireworks near the camera, Small further away.
	/// </summary>
	public enum CameraZoomMode
	{
		Big,
		Small
	}
}
