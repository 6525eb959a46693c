// Stand-in for Unity's Application and Debug (engine stand-in; see README).
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// Logging prints to the console as well as raising logMessageReceived, and the platform is
    /// fixed at LinuxPlayer whatever the host.
    /// </summary>
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>~/.config/unity3d/StandIn/Player on this machine, made when first asked for.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "StandIn", "Player");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }

        /// <summary>There is no renderer: the PNG written is blank, superSize times the screen's size.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = Math.Max(1, superSize), w = Screen.width * scale, h = Screen.height * scale;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            using (FileStream stream = File.Create(filename))
                new ImageWriter().WritePng(new byte[w * h * 3], w, h, ColorComponents.RedGreenBlue, stream);
        }

        internal static void Log(LogType type, string message, string prefix)
        {
            Console.WriteLine(prefix + message);
            // The stack trace is always empty here, whereas Unity passes the logging call's stack
            // trace.
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(LogType.Log, message + "", ""); }
        public static void LogWarning(object message) { Application.Log(LogType.Warning, message + "", "Warning: "); }
        public static void LogError(object message) { Application.Log(LogType.Error, message + "", "Error: "); }
        public static void LogException(Exception exception) { Application.Log(LogType.Exception, exception.ToString(), "Exception: "); }
    }
}
