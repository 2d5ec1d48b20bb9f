using System;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.selredor.salvation.common;
using com.selredor.salvation.example;
using com.selredor.utils;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace com.selredor.salvation.tests
{
    /// <summary>
    /// The game, started once for the whole run as it lives for the whole process, with its scenes
    /// filled by the example and driven by the example's commands, unpaced.
    /// </summary>
    public static class Play
    {
        /// <summary>
        /// The save file as the first start left it.
        /// </summary>
        public static readonly string BootSave;

        static Play()
        {
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
            Program.IsPaced = false;
            Program.Boot();
            BootSave = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Setting.json"));
        }

        public static void Run(params string[] commands)
        {
            foreach (string command in commands) Program.Run(command);
        }

        public static GameObject Find(string path)
        {
            return Program.Find(path);
        }

        public static bool Active(string path)
        {
            return Find(path) != null && Find(path).activeInHierarchy;
        }

        public static double Now
        {
            get { return TimeUtil.GetTimeSpanForSecond(DateTime.Now); }
        }

        public static string Scene
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        public static JsonData Save
        {
            get { return SaveFileUtil.Instance().LoadSaveFile(); }
        }

        /// <summary>
        /// Sets the save (the default one, with that stamina and changes) through SaveFileUtil and
        /// the meter to match, then loads the scene.
        /// </summary>
        public static void Reset(string scene, int power = 100, Action<JsonData> edit = null)
        {
            Time.timeScale = 1;
            EnergySystem.Instance().Energy = power;
            EnergySystem.Instance().NextReplenishTime = power == 100 ? 0 : TimeUtil.GetTimeSpanForSecond(DateTime.Now) + 3600;
            JsonData save = JsonMapper.ToObject((Resources.Load("Setting") as TextAsset).text);
            save["uuid"] = "abcde";
            save["power"] = power;
            save["replenishTime"] = (int)EnergySystem.Instance().NextReplenishTime;
            edit?.Invoke(save);
            SaveFileUtil.Instance().Save(save);
            GlobalManager.Instance().SaveData = SaveFileUtil.Instance().LoadSaveFile();
            Load(scene);
        }

        public static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            Program.Wait(0.04f);
        }

        /// <summary>
        /// A level as level select enters it: its chapter and ID set, then its scene.
        /// </summary>
        public static void Level(string id, int power = 100, Action<JsonData> edit = null)
        {
            GlobalManager.Instance().CurrentChapterID = id.Split('_')[0];
            GlobalManager.Instance().CurrentLevelID = id;
            Reset("Level_" + id, power, edit);
        }

        public static void Wait(float seconds)
        {
            Program.Wait(seconds);
        }

        /// <summary>
        /// What the game prints while the commands run.
        /// </summary>
        public static string Output(params string[] commands)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Run(commands);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
