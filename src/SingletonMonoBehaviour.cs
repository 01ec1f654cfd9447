using UnityEngine;

/// <summary>
/// A MonoBehaviour singleton: Instance is the component whose Awake ran first, or, before any
/// Awake, one found in the scene. A later copy leaves Instance alone and reports itself as not
/// the singleton object.
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour, ISingletonMonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
            }
            return instance;
        }
    }

    public bool isSingletonObject
    {
        get
        {
            return instance == this;
        }
    }

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = (T)this;
        }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
