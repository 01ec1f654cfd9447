// Stand-in for the Unity engine: Object (names, fake-null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        // True once the object has really been destroyed (end of frame); it then compares equal to null.
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsNull(this);
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component c)
            {
                go = c.gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is Resources.PrefabReference prefab)
            {
                GameObject made = null;
                EngineLoop.Build(() =>
                {
                    made = Resources.PrefabFactory != null
                        ? Resources.PrefabFactory(prefab.path)
                        : new GameObject(prefab.name);
                });
                if (made != null)
                {
                    made.name = prefab.name + "(Clone)";
                }
                return made;
            }
            // Unity can clone any Object, including scene GameObjects and components; this stub
            // clones only prefab references and throws for everything else.
            throw new NotSupportedException("The engine stand-in only instantiates prefabs returned by Resources.Load.");
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in FindAll<T>())
            {
                return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return new List<T>(FindAll<T>()).ToArray();
        }

        private static IEnumerable<T> FindAll<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T self)
                {
                    yield return self;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is T t && !c.destroyed && (!(c is Behaviour b) || b.enabled))
                    {
                        yield return t;
                    }
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute
    {
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }
}
