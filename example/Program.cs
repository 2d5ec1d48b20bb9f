// The engine host's part: starts the game at "MainScene", runs frames and reads typed commands as a
// player's taps and keys.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace com.selredor.salvation.example
{
    /// <summary>
    /// A console host: one command a line from standard input; time passes only with "wait".
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Frames are paced in real time; the tests turn it off.
        /// </summary>
        public static bool IsPaced = true;

        /// <summary>
        /// Boots the game, prints the command list, then runs one command for each input line until
        /// standard input ends and ReadLine returns null.
        /// </summary>
        public static void Main()
        {
            // UTF-8 output lets texts outside ASCII, such as the zh_CN strings that show prints,
            // come out intact.
            Console.OutputEncoding = Encoding.UTF8;
            Boot();
            Console.WriteLine("Commands: wait SECONDS | send PATH METHOD [ARG] | key A|S|J down|up | touch N | focus on|off | background on|off | show [PATH] | save");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Run(line);
            }
        }

        /// <summary>
        /// Fills scenes as they load, loads "MainScene" and runs its first frames.
        /// </summary>
        public static void Boot()
        {
            // The sceneLoaded handler has to be in place before the load, or MainScene itself
            // would not be filled.
            Scenes.Install();
            SceneManager.LoadScene("MainScene");
            // Runs two 0.02 s frames, so the new scene's objects start before the first command.
            Wait(0.04f);
        }

        public static void Run(string line)
        {
            // Splits on spaces and drops empty words, so "  wait   1 " gives "wait" and "1"; an
            // argument cannot hold a space, and each command expects its arguments to be present.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            switch (words[0])
            {
                case "wait":
                    // The invariant culture makes "0.5" parse the same under any system locale;
                    // "wait 1" runs 50 frames.
                    Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "send":
                    // SendMessage calls METHOD on every component of the found object, passing ARG
                    // as a string when it is given and null otherwise.
                    GameObject target = Find(words[1]);
                    if (target == null) Console.WriteLine("No object " + words[1]);
                    else target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "key":
                    // Case is ignored, so "a" gives KeyCode.A; any word other than "down" releases
                    // the key.
                    KeyCode key = Enum.Parse<KeyCode>(words[1], true);
                    if (words[2] == "down") Host.KeyDown(key);
                    else Host.KeyUp(key);
                    break;
                case "touch":
                    Host.Touch(int.Parse(words[1]));
                    break;
                case "focus":
                    // Any word other than "on" turns focus off, and the same holds for background.
                    Host.Focus(words[1] == "on");
                    break;
                case "background":
                    Host.Background(words[1] == "on");
                    break;
                case "show":
                    // With no path, or a path that finds nothing, every root tree is printed.
                    GameObject shown = words.Length > 1 ? Find(words[1]) : null;
                    if (shown != null) Show(shown.transform, "");
                    else foreach (GameObject root in Host.Roots) Show(root.transform, "");
                    break;
                case "save":
                    // The same path SaveFileUtil writes, so this prints the save as the game last
                    // stored it.
                    string path = Path.Combine(Application.persistentDataPath, "Setting.json");
                    Console.WriteLine(File.Exists(path) ? File.ReadAllText(path) : "No save file");
                    break;
                default:
                    Console.WriteLine("Unknown command: " + words[0]);
                    break;
            }
        }

        /// <summary>
        /// Runs 0.02 s frames for that long.
        /// </summary>
        public static void Wait(float seconds)
        {
            // The count is seconds / 0.02 rounded, so 1 s gives 50 frames and anything under 0.01
            // s gives none; with pacing on, each frame sleeps 20 ms so frames pass at about real
            // time.
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            {
                Host.Frame();
                if (IsPaced) Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The object at a path of names from a root object, joined by '/'.
        /// </summary>
        public static GameObject Find(string path)
        {
            // Splits at the first '/' only: "Canvas/Energy/Time" gives the root "Canvas" and the
            // rest "Energy/Time", which FindChild walks one level at a time.
            string[] names = path.Split('/', 2);
            // When roots share a name, the first one in Host.Roots wins.
            GameObject root = Host.Roots.Find(go => go.name == names[0]);
            if (root == null || names.Length == 1) return root;
            Transform child = root.transform.FindChild(names[1]);
            return child == null ? null : child.gameObject;
        }

        /// <summary>
        /// Prints one line per object, with its world position, text, sprite name and whether its
        /// sound is playing, then recurses into its children, indenting each level by two more
        /// spaces.
        /// </summary>
        private static void Show(Transform transform, string indent)
        {
            GameObject go = transform.gameObject;
            // transform.position is the world place, not the local place that Scenes.Make sets.
            StringBuilder line = new StringBuilder(indent + go.name + (go.activeSelf ? "" : " (inactive)") + " " + transform.position);
            if (go.GetComponent<Text>() != null) line.Append(" text=\"" + go.GetComponent<Text>().text + "\"");
            if (go.GetComponent<SpriteRenderer>() != null) line.Append(" sprite=" + (go.GetComponent<SpriteRenderer>().sprite == null ? "none" : go.GetComponent<SpriteRenderer>().sprite.name));
            if (go.GetComponent<AudioSource>() != null && go.GetComponent<AudioSource>().isPlaying) line.Append(" (playing)");
            Console.WriteLine(line);
            for (int i = 0; i < transform.childCount; i++) Show(transform.GetChild(i), indent + "  ");
        }
    }
}
