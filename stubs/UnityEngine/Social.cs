// Stand-in for the Unity engine: Social, the platform's game service screens.
using System;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Prints what a device would open.
        /// </summary>
        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Social: achievements UI");
        }
    }
}
