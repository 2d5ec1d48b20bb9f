using System.Collections.Generic;
using UnityEngine;

namespace com.selredor.utils
{
    /// <summary>
    /// Singleton that picks the language from the system language and holds the texts of the
    /// Localization table.
    /// </summary>
    public class LocalizationUtil
    {
        //单例
        private static object lockHelper = new object();
        /// <summary>
        /// Created lazily by Instance() with a double-checked lock, so every caller shares one
        /// table.
        /// </summary>
        private static LocalizationUtil _instance;

        /// <summary>
        /// Language code, "zh_CN" or "en_US"; it names a column of the table.
        /// </summary>
        private string _Language;

        /// <summary>
        /// Texts by language code, then by key.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _Texts = new Dictionary<string, Dictionary<string, string>>();

        public LocalizationUtil()
        {

        }

        public static LocalizationUtil Instance()
        {
            if (_instance == null)
                lock (lockHelper)
                {
                    if (_instance == null) _instance = new LocalizationUtil();
                }
            return _instance;
        }

        /// <summary>
        /// 根据系统语言选择语言，中文为zh_CN，其他为en_US
        /// </summary>
        /// <param name="language">系统语言</param>
        public void Init(SystemLanguage language)
        {
            switch (language)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    _Language = "zh_CN";
                    break;
                default:
                    _Language = "en_US";
                    break;
            }
        }

        /// <summary>
        /// 加载本地化文本(Resources/Localization)
        /// </summary>
        public void LoadLocalization()
        {
            // CSV with the header "key,en_US,zh_CN"; fields hold no commas, since texts use '^'
            // for a comma and '#' for a line break.
            string[] lines = (Resources.Load("Localization") as TextAsset).text.Split('\n');
            string[] header = lines[0].TrimEnd('\r').Split(',');
            _Texts.Clear();
            for (int j = 1; j < header.Length; j++)
            {
                _Texts[header[j]] = new Dictionary<string, string>();
            }
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line == string.Empty)
                {
                    continue;
                }
                string[] fields = line.Split(',');
                for (int j = 1; j < header.Length; j++)
                {
                    _Texts[header[j]][fields[0]] = fields[j];
                }
            }
        }

        /// <summary>
        /// 获取当前语言的文本
        /// </summary>
        /// <param name="key">文本标签</param>
        /// <returns>文本，'^'为逗号，'#'为换行</returns>
        public string GetText(string key)
        {
            return _Texts[_Language][key];
        }

        /// <summary>
        /// 获取当前语言
        /// </summary>
        /// <returns>"zh_CN"或"en_US"</returns>
        public string GetSystemLanuage()
        {
            return _Language;
        }
    }
}
