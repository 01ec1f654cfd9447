// Stand-in for the Unity engine: Renderer (draws nothing; holds enabled and its materials).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] mats;

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        // As in Unity, reading material(s) gives this renderer its own copies (also after Instantiate).
        public Material[] materials
        {
            get
            {
                if (mats == null)
                {
                    mats = new[] { new Material() };
                }
                for (int i = 0; i < mats.Length; i++)
                {
                    if (mats[i] != null && mats[i].owner != this)
                    {
                        mats[i] = new Material(mats[i]) { owner = this };
                    }
                }
                return (Material[])mats.Clone();
            }
            set
            {
                mats = value == null ? null : (Material[])value.Clone();
            }
        }

        public Material material
        {
            get
            {
                Material[] all = materials;
                return all.Length > 0 ? all[0] : null;
            }
            set
            {
                if (mats == null || mats.Length == 0)
                {
                    mats = new Material[1];
                }
                mats[0] = value;
            }
        }
    }
}
