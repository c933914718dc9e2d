// Plain stand-in for the Unity engine's Input (mouse and touches, set by the host), written for this project.
// A button press or release set between frames is seen by GetMouseButtonDown/Up during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        const int buttonCount = 3;
        static readonly bool[] held = new bool[buttonCount];
        static readonly bool[] pendingDown = new bool[buttonCount];
        static readonly bool[] pendingUp = new bool[buttonCount];
        static readonly bool[] downThisFrame = new bool[buttonCount];
        static readonly bool[] upThisFrame = new bool[buttonCount];
        static Touch[] currentTouches = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>Touches set by the host; Ended and Canceled ones last one frame.</summary>
        public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }

        public static bool GetMouseButton(int button) { return held[button]; }

        public static bool GetMouseButtonDown(int button) { return downThisFrame[button]; }

        public static bool GetMouseButtonUp(int button) { return upThisFrame[button]; }

        /// <summary>Host-facing: the mouse position in screen pixels.</summary>
        public static void SetMousePosition(Vector3 screenPos) { mousePosition = screenPos; }

        /// <summary>Host-facing: presses or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool down)
        {
            if (held[button] == down) return;
            held[button] = down;
            if (down) pendingDown[button] = true;
            else pendingUp[button] = true;
        }

        /// <summary>Host-facing: the touches the game sees from the next frame on.</summary>
        public static void SetTouches(Touch[] touches) { currentTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        internal static void BeginFrame()
        {
            for (int i = 0; i < buttonCount; i++)
            {
                downThisFrame[i] = pendingDown[i];
                upThisFrame[i] = pendingUp[i];
                pendingDown[i] = false;
                pendingUp[i] = false;
            }
        }

        internal static void EndFrame()
        {
            List<Touch> kept = new List<Touch>();
            foreach (Touch t in currentTouches)
            {
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) kept.Add(t);
            }
            currentTouches = kept.ToArray();
        }

        internal static void Reset()
        {
            for (int i = 0; i < buttonCount; i++)
            {
                held[i] = pendingDown[i] = pendingUp[i] = downThisFrame[i] = upThisFrame[i] = false;
            }
            currentTouches = new Touch[0];
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }
}
