// Stand-in for the Unity engine: Input, fed by the host's key presses and touches.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A key pressed or released by the host reads as down or up in the next frame only.
    /// </summary>
    public static class Input
    {
        internal static HashSet<KeyCode> _Pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> _Released = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> _Down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> _Up = new HashSet<KeyCode>();

        public static int touchCount { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return _Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _Up.Contains(key);
        }

        internal static void BeginFrame()
        {
            _Down = _Pressed;
            _Up = _Released;
            _Pressed = new HashSet<KeyCode>();
            _Released = new HashSet<KeyCode>();
        }
    }
}
