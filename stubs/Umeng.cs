// Stand-in for the Umeng analytics SDK: each call records its event with Debug.Log once the
// service is started with logging on; nothing is sent anywhere.
using UnityEngine;

namespace Umeng
{
    /// <summary>
    /// The analytics service: started with an app key and a channel, then events.
    /// </summary>
    public class Analytics
    {
        private static bool _IsStarted;
        private static bool _IsLogEnabled;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            _IsStarted = true;
        }

        public static void SetLogEnabled(bool value)
        {
            _IsLogEnabled = value;
        }

        public static void Event(string eventId)
        {
            Record("Event " + eventId);
        }

        protected static void Record(string entry)
        {
            if (_IsStarted && _IsLogEnabled) Debug.Log("Umeng: " + entry);
        }
    }

    /// <summary>
    /// The game analytics part: levels started, finished and failed.
    /// </summary>
    public class GA : Analytics
    {
        public static void StartLevel(string level)
        {
            Record("StartLevel " + level);
        }

        public static void FinishLevel(string level)
        {
            Record("FinishLevel " + level);
        }

        public static void FailLevel(string level)
        {
            Record("FailLevel " + level);
        }
    }
}
