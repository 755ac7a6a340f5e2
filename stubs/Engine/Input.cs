// Plain stand-in for the game engine: mouse, axes and touches, set by the host between frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 _mousePosition;
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] pendingDown = new bool[3];
        private static readonly bool[] pendingUp = new bool[3];
        private static readonly bool[] down = new bool[3];
        private static readonly bool[] up = new bool[3];
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> pendingDeltas = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> deltas = new Dictionary<string, float>();

        public static Vector3 mousePosition { get { return _mousePosition; } }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < held.Length && held[button];
        }

        // True during the one frame after the host pressed the button.
        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < down.Length && down[button];
        }

        // True during the one frame after the host released the button.
        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < up.Length && up[button];
        }

        // "Horizontal" and "Vertical" keep their value; "Mouse ScrollWheel", "Mouse X" and
        // "Mouse Y" are movements, so a value set by the host lasts one frame.
        public static float GetAxis(string axisName)
        {
            float v;
            if (IsDelta(axisName))
            {
                return deltas.TryGetValue(axisName, out v) ? v : 0f;
            }
            return axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static int touchCount { get { return 0; } }

        public static Touch[] touches { get { return new Touch[0]; } }

        // Host setters.

        public static void SetMousePosition(Vector3 position)
        {
            _mousePosition = position;
        }

        public static void SetMouseButton(int button, bool isHeld)
        {
            if (held[button] == isHeld)
            {
                return;
            }
            held[button] = isHeld;
            if (isHeld)
            {
                pendingDown[button] = true;
            }
            else
            {
                pendingUp[button] = true;
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            if (IsDelta(axisName))
            {
                pendingDeltas[axisName] = value;
            }
            else
            {
                axes[axisName] = value;
            }
        }

        private static bool IsDelta(string axisName)
        {
            return axisName == "Mouse ScrollWheel" || axisName == "Mouse X" || axisName == "Mouse Y";
        }

        // Called by the engine at the start of each frame: what the host did since the last frame
        // becomes this frame's input.
        internal static void BeginFrame()
        {
            for (int i = 0; i < held.Length; i++)
            {
                down[i] = pendingDown[i];
                up[i] = pendingUp[i];
                pendingDown[i] = false;
                pendingUp[i] = false;
            }
            deltas.Clear();
            foreach (KeyValuePair<string, float> pair in pendingDeltas)
            {
                deltas[pair.Key] = pair.Value;
            }
            pendingDeltas.Clear();
        }

        internal static void Reset()
        {
            _mousePosition = Vector3.zero;
            for (int i = 0; i < held.Length; i++)
            {
                held[i] = false;
                pendingDown[i] = false;
                pendingUp[i] = false;
                down[i] = false;
                up[i] = false;
            }
            axes.Clear();
            pendingDeltas.Clear();
            deltas.Clear();
        }
    }
}
