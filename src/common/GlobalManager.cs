/*
 * Holds game-wide state: the current chapter and level IDs, a flag for the level's target object,
 * and the loaded save document that other classes change in place and pass back to
 * SaveFileUtil.Save. GameInit does the one-time start-up in order: localization from the system
 * language, level data, the save file, a generated id when none exists, the music setting, stamina
 * restore, and then the analytics and ad SDKs. The init flag is set only after all of that, and
 * components poll IsInitFinished before they read localized text or stamina.
 */
using LitJson;
using System;
using UnityEngine;
using com.selredor.utils;
using com.selredor.salvation.utils;

namespace com.selredor.salvation.common
{

    public class GlobalManager
    {
        private static object lockHelper = new object();
        private static GlobalManager _instance;

        /// <summary>
        /// Set only as the last step of GameInit. If an earlier step throws, it stays false, and a
        /// later call repeats every step.
        /// </summary>
        private bool _IsInit = false;//游戏是否加载结束

        private string _CurrentChapterID;//当前章节ID
        private string _CurrentLevelID;//当前关卡ID

        private bool _IsGetTargetObj;//进入关卡时是否得到了目标物体

        /// <summary>
        /// Shared, mutable save document. EnergySystem writes into it before saving, so replacing
        /// it drops any unsaved changes made to the old object.
        /// </summary>
        private JsonData _SaveData;//游戏存储数据

        public GlobalManager()
        {
        }



        public string CurrentChapterID
        {
            set
            {
                _CurrentChapterID = value;
            }
            get
            {
                return _CurrentChapterID;
            }
        }

        public string CurrentLevelID
        {
            set
            {
                _CurrentLevelID = value;
            }
            get
            {
                return _CurrentLevelID;
            }
        }

        public JsonData SaveData
        {
            set
            {
                _SaveData = value;
            }
            get
            {
                return _SaveData;
            }
        }

        public bool IsGetTargetObj
        {
            set
            {
                _IsGetTargetObj = value;
            }
            get
            {
                return _IsGetTargetObj;
            }
        }

        public static GlobalManager Instance()
        {
            if (_instance == null)
                lock (lockHelper)
                {
                    if (_instance == null) _instance = new GlobalManager();
                }
            return _instance;
        }


        /// <summary>
        /// 游戏初始化方法
        /// </summary>
        public void GameInit()
        {
            // Makes repeat calls do nothing. Without it, LevelManager.LoadLevels would add the
            // same chapters again and throw on the duplicate keys.
            if(_IsInit)
            {
                return;
            }

            Debug.logger.logEnabled = true;

            //加载本地化工具类
            LocalizationUtil.Instance().Init(Application.systemLanguage);
            LocalizationUtil.Instance().LoadLocalization();

            LevelManager.Instance().LoadLevels();

            SaveFileUtil.Instance().Init();
            // SaveFileUtil.Init runs before LoadSaveFile, and everything below reads the document
            // loaded here.
            _SaveData = SaveFileUtil.Instance().LoadSaveFile();

            //判断UUID是否为空，不为空不生成UUID
            string uuidStr = _SaveData["uuid"].ToString();
            // An empty id is replaced by five hex characters taken from positions 5, 10, 15, 20
            // and 25 of an MD5 hash of a new GUID. It is saved at once, so the same id is kept on
            // later runs.
            if (uuidStr == string.Empty)
            {
                //生成UUID
                Guid guid = Guid.NewGuid();
                string Md5_uuidStr = StringUtil.Md5(guid.ToString());
                uuidStr = Md5_uuidStr.Substring(5, 1) + Md5_uuidStr.Substring(10, 1) + Md5_uuidStr.Substring(15, 1)
                    + Md5_uuidStr.Substring(20, 1) + Md5_uuidStr.Substring(25, 1);
                _SaveData["uuid"] = uuidStr;
                SaveFileUtil.Instance().Save(_SaveData);
            }

            //初始化体力系统
            int power = int.Parse(_SaveData["power"].ToString());
            // Both values are parsed from their text form, and Parse throws if a field is missing
            // or not numeric.
            double replenishTime = double.Parse(_SaveData["replenishTime"].ToString());

            // The cast requires "music" to be a JSON boolean. MusicPlayer.Instance creates a
            // player object if the scene has none.
            if ((bool)_SaveData["music"])
            {
                MusicPlayer.Instance.IsStopMusic = false;
            }
            else
            {
                MusicPlayer.Instance.IsStopMusic = true;
            }

            // Runs after the save file is loaded, so any refill points it grants are written into
            // this same document.
            EnergySystem.Instance().Init(power, replenishTime);

            Debug.Log("Google Play渠道");
            Umeng.Analytics.StartWithAppKeyAndChannelId("UMENG_APP_KEY", "Google Play");
            Umeng.Analytics.SetLogEnabled(true);

            OneWaySDK.init("ONEWAY_PUBLISH_ID", "ONEWAY_TOKEN", true);//google play

            // Set last, so pollers see true only once every service above is ready.
            _IsInit = true;
        }

        public bool IsInitFinished()
        {
            return _IsInit;
        }
    }
}
