// Stand-in for UnityEngine's Application: platform facts and app-level calls; the host sets the
// platform and reachability, and URL opens and quits are printed.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        WindowsEditor,
        LinuxPlayer
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private const string DefaultProductName = "FootballGame";
        private const string DefaultIdentifier = "com.example.football";
        private static string _persistentDataPath;

        static Application()
        {
            ResetForHost();
        }

        public static RuntimePlatform platform { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        public static string productName { get; set; }
        public static string identifier { get; set; }
        public static int targetFrameRate { get; set; }
        public static bool QuitRequested { get; set; }

        // Defaults to a folder named after the product under the user's local data folder; the
        // folder is made when first asked for.
        public static string persistentDataPath
        {
            get
            {
                string path = _persistentDataPath
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
                Directory.CreateDirectory(path);
                return path;
            }
            set
            {
                _persistentDataPath = value;
            }
        }

        public static void OpenURL(string url)
        {
            HostLog.Write("url: " + url);
        }

        public static void Quit()
        {
            QuitRequested = true;
            HostLog.Write("quit");
        }

        public static void ResetForHost()
        {
            platform = RuntimePlatform.Android;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            productName = DefaultProductName;
            identifier = DefaultIdentifier;
            targetFrameRate = -1;
            QuitRequested = false;
            _persistentDataPath = null;
        }
    }
}
