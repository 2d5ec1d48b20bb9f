// Stand-in for the Unity engine: Application, the device's language, links and save folder.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// From the current UI culture: Chinese (simplified or traditional), English, else Unknown.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string culture = CultureInfo.CurrentUICulture.Name;
                if (culture.StartsWith("zh")) return culture.Contains("Hant") || culture.EndsWith("TW") || culture.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                return culture.StartsWith("en") || culture == "" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// The folder that PERSISTENT_DATA_PATH names, else SaveData/ under the working directory.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.GetFullPath("SaveData"); }
        }

        /// <summary>
        /// Prints the link that a device would open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
