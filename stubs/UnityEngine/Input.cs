// Stand-in for UnityEngine's Input: no devices; the host sets axes and presses buttons and keys,
// and each press is seen for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly HashSet<string> _buttonsDown = new HashSet<string>();
        private static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; }

        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return _buttonsDown.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysDown.Contains(key);
        }

        // Host side: an axis keeps its value until it is set again.
        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        // Host side: down during the next frame only.
        public static void PressButton(string buttonName)
        {
            _buttonsDown.Add(buttonName);
        }

        public static void PressKey(KeyCode key)
        {
            _keysDown.Add(key);
        }

        public static void EndFrame()
        {
            _buttonsDown.Clear();
            _keysDown.Clear();
        }

        public static void ResetForHost()
        {
            _axes.Clear();
            EndFrame();
            multiTouchEnabled = false;
        }
    }
}
