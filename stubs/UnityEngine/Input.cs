// Stand-in for the Unity engine: Input (touches, mouse button 0 and keys, fed by the start's commands).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Phase of a touch.</summary>
    public enum TouchPhase
    {
        Began
    }

    /// <summary>One finger on the screen.</summary>
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Keys the code asks for.</summary>
    public enum KeyCode
    {
        None,
        Backspace,
        Return,
        Escape,
        Space,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        Mouse0
    }

    /// <summary>The device: what the commands tap, hold and press.</summary>
    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseDown;
        internal static bool mouseUp;
        internal static Vector3 mousePos;

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static Vector3 mousePosition
        {
            get { return mousePos; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>Clears the one-frame input after a frame.</summary>
        internal static void EndFrame()
        {
            touches.Clear();
            keysDown.Clear();
            mouseDown = false;
            mouseUp = false;
        }
    }
}
