namespace VisualizerStudio
{
	/// <summary>
	/// Where the music comes from: a bundled sample song or the device's music library.
	/// </summary>
	public enum MusicSource
	{
		SampleSong,
		iPodLibrary
	}
}
