// Stand-in for the Everyplay screen-recording service (outside service; a plain stand-in, see README).
using System.IO;
using UnityEngine;

public static class Everyplay
{
    private static bool recording;

    public static bool IsRecording() => recording;

    public static void StartRecording()
    {
        string path = EveryplayExtras.GetVideoPath();
        if (File.Exists(path)) File.Delete(path);
        recording = true;
        Debug.Log("Everyplay: recording started");
    }

    // There is no renderer to record, so stopping leaves an empty placeholder video.
    public static void StopRecording()
    {
        if (!recording) return;
        recording = false;
        string path = EveryplayExtras.GetVideoPath();
        File.WriteAllBytes(path, new byte[0]);
        Debug.Log("Everyplay: recording stopped, video at " + path);
    }
}
