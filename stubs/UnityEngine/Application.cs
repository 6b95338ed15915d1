// Stand-in for UnityEngine.Application: the data folder (set by the host), the frame-rate cap and OpenURL.
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        static string dataPath;

        /// <summary>Where PlayerPrefs and the save files live; the host or a test sets it. Default: a folder under the temp dir.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "GameStandIn");
                return dataPath;
            }
            set
            {
                dataPath = value;
                Directory.CreateDirectory(value);
            }
        }

        public static int targetFrameRate = -1;

        /// <summary>Stand-in only: the last URL passed to OpenURL.</summary>
        public static string LastOpenedURL;

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
        }
    }
}
