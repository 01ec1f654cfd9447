// Stand-in for the Unity engine: ParticleSystem (plays nothing; holds its play state).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
        }

        public void Pause()
        {
            isPaused = isPlaying;
            isPlaying = false;
        }
    }
}
