// Stand-in for the Unity engine: Gyroscope (attitude set through Input.SetGyroAttitude).
using System;

namespace UnityEngine
{
    public class Gyroscope
    {
        internal Gyroscope()
        {
        }

        public bool enabled { get; set; }
        public float updateInterval { get; set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }
}
