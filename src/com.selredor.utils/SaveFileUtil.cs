using System.IO;
using LitJson;
using UnityEngine;

namespace com.selredor.utils
{
    /// <summary>
    /// Singleton that keeps the save data in Setting.json under the persistent data path, starting
    /// from the default save in Resources.
    /// </summary>
    public class SaveFileUtil
    {
        //单例
        private static object lockHelper = new object();
        /// <summary>
        /// Created lazily by Instance() with a double-checked lock, so every caller shares one
        /// save file.
        /// </summary>
        private static SaveFileUtil _instance;

        public SaveFileUtil()
        {

        }

        public static SaveFileUtil Instance()
        {
            if (_instance == null)
                lock (lockHelper)
                {
                    if (_instance == null) _instance = new SaveFileUtil();
                }
            return _instance;
        }

        /// <summary>
        /// 存档文件路径
        /// </summary>
        private string SavePath
        {
            get
            {
                return Path.Combine(Application.persistentDataPath, "Setting.json");
            }
        }

        /// <summary>
        /// 初始化，没有存档文件时复制默认存档(Resources/Setting)
        /// </summary>
        public void Init()
        {
            // An existing save is kept as it is; only a missing one is created from the default.
            if (!File.Exists(SavePath))
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(SavePath, (Resources.Load("Setting") as TextAsset).text);
            }
        }

        /// <summary>
        /// 读取存档文件
        /// </summary>
        /// <returns>存档数据</returns>
        public JsonData LoadSaveFile()
        {
            return JsonMapper.ToObject(File.ReadAllText(SavePath));
        }

        /// <summary>
        /// 保存存档文件
        /// </summary>
        /// <param name="data">存档数据，整个写入文件</param>
        public void Save(JsonData data)
        {
            // Written through a JsonWriter: data.ToJson() keeps the text of its last call, which
            // misses changes made inside nested entries since.
            JsonWriter writer = new JsonWriter();
            data.ToJson(writer);
            File.WriteAllText(SavePath, writer.ToString());
        }
    }
}
