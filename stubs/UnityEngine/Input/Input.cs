// Stand-in for the Unity engine: Input, plus the stand-in's own controls for the example and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Stand-in controls (not Unity API):
    //   PressKey(key)             GetKeyDown/GetKey true during the next frame, GetKeyUp the frame after.
    //   SetMouse(position, down)  mousePosition and button 0 now; GetMouseButtonDown/Up on the next frame change.
    //   SetAxis(name, value)      GetAxis(name) returns value until set again.
    //   SetTouches(touches...)    the touches of the next frame; afterwards Began/Moved become Stationary
    //                             (zero delta) and Ended/Canceled disappear, unless set again.
    //   SetGyroAttitude(q)        Input.gyro.attitude.
    // Edges are computed once per frame (Time.frameCount), at the first read or after FixedUpdate.
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> downKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> upKeys = new HashSet<KeyCode>();
        private static readonly bool[] held = new bool[3], wasHeld = new bool[3], down = new bool[3], up = new bool[3];
        private static Touch[] current = new Touch[0];
        private static Touch[] pendingTouches;
        private static int frame;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; private set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static int touchCount { get { Tick(); return current.Length; } }
        public static Touch[] touches { get { Tick(); return (Touch[])current.Clone(); } }

        public static Touch GetTouch(int index)
        {
            Tick();
            return current[index];
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetKey(KeyCode key)
        {
            Tick();
            return downKeys.Contains(key);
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

        public static bool GetMouseButtonDown(int button)
        {
            Tick();
            return down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            Tick();
            return up[button];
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

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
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
            axes.Clear();
            pendingKeys.Clear();
            downKeys.Clear();
            upKeys.Clear();
            for (int i = 0; i < 3; i++)
            {
                held[i] = wasHeld[i] = down[i] = up[i] = false;
            }
            current = new Touch[0];
            pendingTouches = null;
            frame = 0;
            multiTouchEnabled = true;
            mousePosition = Vector3.zero;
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
            for (int i = 0; i < 3; i++)
            {
                down[i] = held[i] && !wasHeld[i];
                up[i] = !held[i] && wasHeld[i];
                wasHeld[i] = held[i];
            }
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
