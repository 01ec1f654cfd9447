// Stand-in for the Unity engine: Input, plus the stand-in's own controls for the example and tests.
using System.Collections.Generic;

namespace UnityEngine
{
    // Stand-in controls (not Unity API):
    //   PressKey(key)             GetKeyDown true during the next frame, GetKeyUp the frame after.
    //   SetMouse(position, down)  mousePosition and button 0 now; the axes "Mouse X" and "Mouse Y" give the
    //                             move over the next frame.
    //   SetTouches(touches...)    the touches of the next frame; afterwards Began/Moved become Stationary
    //                             (zero delta) and Ended/Canceled disappear, unless set again.
    //   SetGyroAttitude(q)        Input.gyro.attitude.
    // Edges are computed once per frame (Time.frameCount), at the first read or after FixedUpdate.
    public static class Input
    {
        private static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> downKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> upKeys = new HashSet<KeyCode>();
        private static readonly bool[] held = new bool[3];
        private static Vector3 lastMousePosition, mouseDelta;
        private static Touch[] current = new Touch[0];
        private static Touch[] pendingTouches;
        private static int frame;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static int touchCount { get { Tick(); return current.Length; } }
        public static Touch[] touches { get { Tick(); return (Touch[])current.Clone(); } }

        // The mouse axes: the pointer's move over the last frame, times Unity's default sensitivity 0.1.
        public static float GetAxis(string axisName)
        {
            Tick();
            return axisName == "Mouse X" ? mouseDelta.x * 0.1f : axisName == "Mouse Y" ? mouseDelta.y * 0.1f : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            Tick();
            return downKeys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            Tick();
            return upKeys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            Tick();
            return held[button];
        }

        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        public static void SetMouse(Vector3 position, bool buttonDown)
        {
            mousePosition = position;
            held[0] = buttonDown;
        }

        public static void SetTouches(params Touch[] touches)
        {
            pendingTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        public static void SetGyroAttitude(Quaternion q)
        {
            gyro.attitude = q;
        }

        internal static void Reset()
        {
            pendingKeys.Clear();
            downKeys.Clear();
            upKeys.Clear();
            for (int i = 0; i < 3; i++)
            {
                held[i] = false;
            }
            current = new Touch[0];
            pendingTouches = null;
            frame = 0;
            multiTouchEnabled = true;
            mousePosition = lastMousePosition = mouseDelta = Vector3.zero;
            gyro.enabled = false;
            gyro.updateInterval = 0f;
            gyro.attitude = Quaternion.identity;
        }

        // Moves the input state on to the current frame, once per frame.
        internal static void Tick()
        {
            if (frame == Time.frameCount)
            {
                return;
            }
            frame = Time.frameCount;
            upKeys = downKeys;
            downKeys = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
            mouseDelta = mousePosition - lastMousePosition;
            lastMousePosition = mousePosition;
            if (pendingTouches != null)
            {
                current = pendingTouches;
                pendingTouches = null;
                return;
            }
            List<Touch> kept = new List<Touch>();
            foreach (Touch t in current)
            {
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                {
                    kept.Add(new Touch(t.fingerId, t.position, Vector2.zero, TouchPhase.Stationary));
                }
            }
            current = kept.ToArray();
        }
    }
}
