// Stand-in for the Everyplay helper that locates the recorded video (outside service; a plain stand-in, see README).
using System.IO;

public static class EveryplayExtras
{
    public static string GetVideoPath() => Path.Combine(Path.GetTempPath(), "screen-recording.mp4");
}
