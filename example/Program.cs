using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: plays the engine's and the phone's part. It applies the settings, registers the scenes,
    /// loads the first one, runs frames until the boot has had its time, then reads commands from
    /// standard input (see Commands) and quits at the end of its input.
    /// </summary>
    public static class Program
    {
        /// <summary>Game time that the start needs before commands are read.</summary>
        public const float BootSeconds = 40f;

        public static int Main(string[] args)
        {
            Settings.Apply();
            Scenes.Register();
            Application.LoadLevel(0);
            Commands.RunFrames(Commands.FramesFor(BootSeconds));
            Commands.Read(Console.In, Console.Out);
            return 0;
        }
    }

    /// <summary>
    /// The data folder, the platform and the network's reachability, from the environment, with defaults on
    /// this machine.
    /// </summary>
    public static class Settings
    {
        public static void Apply()
        {
            string data = Environment.GetEnvironmentVariable("LORROTEC_DATA");
            if (string.IsNullOrEmpty(data))
            {
                data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LORROTEC");
            }
            Application.persistentDataPath = data;
            string platform = Environment.GetEnvironmentVariable("LORROTEC_PLATFORM");
            if (!string.IsNullOrEmpty(platform))
            {
                Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
            }
            if (Environment.GetEnvironmentVariable("LORROTEC_OFFLINE") == "1")
            {
                Application.internetReachability = NetworkReachability.NotReachable;
            }
        }
    }
}
