using UnityEngine;

namespace com.selredor.utils
{
    /// <summary>
    /// Singleton for the platform game service (Game Center on iOS).
    /// </summary>
    public class IOSUtil
    {
        //单例
        private static object lockHelper = new object();
        /// <summary>
        /// Created lazily by Instance() with a double-checked lock, so every caller shares one
        /// instance.
        /// </summary>
        private static IOSUtil _instance;

        public IOSUtil()
        {

        }

        public static IOSUtil Instance()
        {
            if (_instance == null)
                lock (lockHelper)
                {
                    if (_instance == null) _instance = new IOSUtil();
                }
            return _instance;
        }

        /// <summary>
        /// 显示成就界面
        /// </summary>
        public void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }
    }
}
