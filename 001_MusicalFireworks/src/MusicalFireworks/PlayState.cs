namespace MusicalFireworks
{
	/// <summary>
	/// Free plays fireworks as tapped, Record stores them in a show, PlayBack replays a show.
	/// </summary>
	public enum PlayState
	{
		Free,
		Record,
		PlayBack
	}
}
