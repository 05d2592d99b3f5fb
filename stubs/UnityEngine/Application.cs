// Stand-in for Unity's Application, Screen and RuntimePlatform: a desktop player with a data folder.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    // Unity's numbers for the platforms named here.
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        // The folder named by GAME_DATA_DIR, else .gamedata in the working directory; made if missing.
        // Read on every call, so a test may point it elsewhere (then call PlayerPrefs.Reload).
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
                }
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The desktop player of the machine it runs on.
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return RuntimePlatform.OSXPlayer;
                }
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    // A portrait phone screen by default; tests and the host may change it.
    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }
}
