// Stand-in for UnityEngine.Input (touches, mouse, keys, location; set by the driver), GUI.Button and TouchScreenKeyboard.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape = 27, Q = 113 }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
    }

    public class LocationService
    {
        internal LocationInfo data;
        public LocationServiceStatus status { get; private set; }
        /// <summary>The last fix (the one Input.SetLocation gave), while running.</summary>
        public LocationInfo lastData { get { return status == LocationServiceStatus.Running ? data : new LocationInfo(); } }
        public void Start() { status = LocationServiceStatus.Running; }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { Start(); }
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown;

        public static Vector3 mousePosition { get; private set; }
        public static LocationService location { get; private set; } = new LocationService();
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>The fingers on the screen from the next frame on, until changed (the driver sets each frame's phases).</summary>
        public static void SetTouches(params Touch[] fingers) { touches = (Touch[])fingers.Clone(); }
        public static void ClearTouches() { touches = new Touch[0]; }

        /// <summary>The pointer at pos, pressed or not; a press makes GetMouseButtonDown(0) true for the next frame.</summary>
        public static void SetMouse(Vector3 pos, bool down)
        {
            mousePosition = pos;
            if (down && !mouseHeld) mouseDown = true;
            mouseHeld = down;
        }

        /// <summary>GetKeyDown(k) is true for the next frame.</summary>
        public static void PressKey(KeyCode k) { keysDown.Add(k); }

        /// <summary>Where the phone is; location.lastData reports it while the service runs.</summary>
        public static void SetLocation(float lon, float lat) { location.data = new LocationInfo { longitude = lon, latitude = lat }; }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = false;
        }

        internal static void Clear()
        {
            EndFrame();
            ClearTouches();
            mouseHeld = false;
            mousePosition = Vector3.zero;
            location = new LocationService();
        }
    }

    public static class GUI
    {
        /// <summary>True for the Engine.GuiClick-th button drawn in an OnGUI pass.</summary>
        public static bool Button(Rect position, string text) { return Engine.guiCalls++ == Engine.GuiClick; }
    }

    // The phone's own keyboard; the scripts only keep references to it.
    public class TouchScreenKeyboard { }
}
