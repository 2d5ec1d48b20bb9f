using System;
using System.Globalization;

namespace com.selredor.utils
{
    /// <summary>
    /// Converts between DateTime and seconds since 1970-01-01 0:0:0, the scale the save file uses
    /// for the refill time.
    /// </summary>
    public class TimeUtil
    {
        /// <summary>
        /// 1970-01-01 0:0:0 with no time zone, the same origin as EnergySystem.Init.
        /// </summary>
        private static readonly DateTime _Epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        /// <summary>
        /// 获取距离1970.1.1 0：0：0的总秒数
        /// </summary>
        /// <param name="time">时间点</param>
        /// <returns>总秒数</returns>
        public static double GetTimeSpanForSecond(DateTime time)
        {
            return (time - _Epoch).TotalSeconds;
        }

        /// <summary>
        /// 将距离1970.1.1 0：0：0的总秒数转为"yyyy-MM-dd HH:mm:ss"字符串，用于日志
        /// </summary>
        /// <param name="seconds">总秒数</param>
        /// <returns>时间字符串</returns>
        public static string TimeSpanForSecondToString(double seconds)
        {
            return _Epoch.AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
