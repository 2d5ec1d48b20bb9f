/*
 * Tracks a stamina count that refills one point per interval, and stores it in the shared save
 * data. Init checks the stored stamina and refill time against the current time and grants any
 * points that built up while the game was closed. ReplenishEnergy and UseEnergy change the count,
 * write "power" and "replenishTime" into GlobalManager's SaveData and save the file. A full count
 * is held as 100 rather than MAX_ENERGY. A NextReplenishTime of 0 means no refill is pending, and
 * all times are seconds since 1970-01-01.
 */
using LitJson;
using System;
using UnityEngine;
using com.selredor.utils;

namespace com.selredor.salvation.common
{
    public class EnergySystem
    {
        //单例
        private static object lockHelper = new object();
        /// <summary>
        /// Single shared instance, created lazily by Instance() and used by GlobalManager and the
        /// stamina UI.
        /// </summary>
        private static EnergySystem _instance;

        //总体力为5，每次恢复1点，获得体力100
        public int Energy;
        //最大体力
        private const int MAX_ENERGY = 5;
        //体力恢复时间(秒)
        public int ReplenishInterval = 3600;

        /// <summary>
        /// Seconds since 1970-01-01 at which the next point is due, or 0 when none is pending
        /// because stamina is full.
        /// </summary>
        private double _NextReplenishTime;

        public EnergySystem()
        {
   
        }

        /// <summary>
        /// Double-checked lock: the outer check skips locking once the instance exists, and the
        /// inner check stops two threads that both saw null from each creating one.
        /// </summary>
        public static EnergySystem Instance()
        {
            if (_instance == null)
                lock (lockHelper)
                {
                    if (_instance == null) _instance = new EnergySystem();
                }
            return _instance;
        }

        /// <summary>
        /// 下次补充体力的时间点，为距离1970.1.1 0：0：0的总毫秒时间
        /// </summary>
        public double NextReplenishTime
        {
            set
            {
                _NextReplenishTime = value;
            }
            get
            {
                return _NextReplenishTime;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="energy">上次退出游戏的体力(Setting.json)</param>
        /// <param name="nextReplenishTime">下次补充体力的时间点(Setting.json)</param>
        public void Init(int energy, double nextReplenishTime)
        {
            this.NextReplenishTime = nextReplenishTime;

            // Local time since 1970-01-01 in seconds, used as "now" for the comparison below, the
            // same scale as the stored refill time.
            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            Debug.Log("当前时间:" + TimeUtil.TimeSpanForSecondToString(ts.TotalSeconds) + "," + "下次补充时间:" + TimeUtil.TimeSpanForSecondToString(nextReplenishTime));

            this.Energy = energy;
            // 100 is the full marker, so there is nothing to add and the passed refill time,
            // normally 0, is kept.
            if(this.Energy == 100)
            {
                //证明已经是满体力,不需要计算体力
                return;
            }

            // Positive means the refill is still in the future and nothing changes. Zero or
            // negative means it is overdue by -subTime seconds.
            int subTime = (int)(this.NextReplenishTime - ts.TotalSeconds);
            Debug.Log("距离下一次补充体力还需要" + subTime + "秒");
            //游戏关闭时为小于1h，所以需要补充增加点
            if(subTime <= 0)
            {
                // Example with a 3600 s interval and subTime = -4000: 4000 / 3600 = 1, plus 1 for
                // the point due at the stored time, gives 2 points.
                int frequency = (-subTime) / ReplenishInterval + 1;
                Debug.Log("超过间隔时间，需要补充" + frequency + "点体力");

                //表示下次计算体力的时间点
                double firstTime = ts.TotalSeconds - (-subTime) % ReplenishInterval;
                //next为下个体力加1点的时间需要保存到数据文件中
                nextReplenishTime = firstTime + ReplenishInterval;

                // Continuing the example: 4000 % 3600 = 400, so the current partial interval is
                // treated as starting 400 s ago and the next point falls at now + 3200 instead of
                // a fresh full hour.
                ReplenishEnergy(nextReplenishTime, frequency);
            }

        }
        /// <summary>
        /// 每次补充1点并保存到数据文件中
        /// </summary>
        /// <param name="nextReplenishTime">下个体力加1点的时间需要保存到数据文件中</param>
        public void ReplenishEnergy(double nextReplenishTime, int replenishValue = 1)
        {
            // Adds the points first and clamps afterwards. For example, 4 + 2 = 6 is stored as 100
            // with no pending refill, and 2 + 1 = 3 keeps the caller's next time. Every call
            // writes to the save file.
            Debug.Log("补充体力前：" + Energy);
            //每次补充1点
            Energy += replenishValue;
            Debug.Log("补充" + replenishValue + "点体力后：" + Energy);

            //体力最大为5时，下次补充体力时间置0
            if (Energy >= EnergySystem.MAX_ENERGY)
            {
                this.Energy = 100;
                this.NextReplenishTime = 0;
            }
            else
            {
                this.NextReplenishTime = nextReplenishTime;
            }

            GlobalManager.Instance().SaveData["power"] = this.Energy;
            if (this.NextReplenishTime == 0)
            {
                GlobalManager.Instance().SaveData["replenishTime"] = 0;
            }
            else
            {
                // The cast drops fractional seconds, so the saved time can be up to a second
                // earlier than the in-memory value.
                GlobalManager.Instance().SaveData["replenishTime"] = (int)this.NextReplenishTime;
            }
            // Saves the whole shared JsonData, including fields set elsewhere.
            SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);

        }

        /// <summary>
        /// 消耗体力
        /// </summary>
        /// <returns>是否成功使用</returns>
        public bool UseEnergy()
        {
            // At 0 nothing changes and false is returned. Otherwise one point is taken (the full
            // marker 100 counts as MAX_ENERGY, leaving MAX_ENERGY - 1), and, if no refill was
            // pending, a new interval starts from now.
            if(Energy == 0)
            {
                return false;
            }

            Debug.Log("扣除一点体力");
            this.Energy = (this.Energy == 100 ? MAX_ENERGY : this.Energy) - 1;
            if (this.NextReplenishTime == 0)
            {
                // A refill was not pending (stamina was full), so the countdown starts now. If one
                // was pending, the existing due time is kept so spending does not reset it.
                this.NextReplenishTime = TimeUtil.GetTimeSpanForSecond(DateTime.Now) + ReplenishInterval;
            }


            GlobalManager.Instance().SaveData["power"] = this.Energy;
            // Stored as a whole number of seconds, like in ReplenishEnergy.
            GlobalManager.Instance().SaveData["replenishTime"] = (int)this.NextReplenishTime;
            SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);

            //修改完体力后需要重新读取JSON文件,因为在此方法中修改完体力后关闭场景再重新载入场景
            //需要加载最新修改后的体力数据
            GlobalManager.Instance().SaveData = SaveFileUtil.Instance().LoadSaveFile();
            return true;
        }

        /// <summary>
        /// 播放广告后补偿30s
        /// </summary>
        public void CutDownReplenishTime()
        {
            // Moves the due time 30 seconds earlier and saves it. The UI picks up the change on
            // its next per-second countdown recalculation.
            this.NextReplenishTime -= 30;
            GlobalManager.Instance().SaveData["replenishTime"] = (int)this.NextReplenishTime;
            SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
        }

        public bool IsEnergyFull()
        {
            // Only the 100 marker counts as full. A raw 5 is never kept, because ReplenishEnergy
            // turns any count of 5 or more into 100.
            if(Energy == 100)
            {
                return true;
            }
            return false;
        }


    }

}
