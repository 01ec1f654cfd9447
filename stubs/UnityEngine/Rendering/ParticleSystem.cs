// Stand-in for the Unity engine: ParticleSystem (plays nothing).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Pause()
        {
        }
    }
}
