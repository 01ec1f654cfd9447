// Stand-in for the Unity engine: Camera (renders nothing; perspective rays on a 1280x720 screen).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private const float ScreenWidth = 1280f, ScreenHeight = 720f;

        public float fieldOfView { get; set; } = 60f;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            Vector3 local = new Vector3((pos.x / ScreenWidth * 2f - 1f) * tan * ScreenWidth / ScreenHeight,
                (pos.y / ScreenHeight * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
