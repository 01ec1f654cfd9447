using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Makes a prefab from its name: a GameObject named after it, with the game's component of that
/// name (a pool name gives a SpawnPool), and blank placeholder children for the inspector fields
/// left unset. The table says what a name cannot give.
/// </summary>
public static class Prefabs
{
    private const int MaxDepth = 3;

    private static readonly Dictionary<string, Action<GameObject>> table = new Dictionary<string, Action<GameObject>>
    {
        { "UICamera", obj => obj.AddComponent<Camera>() },
        { "tk2dUIManager", obj => obj.AddComponent<tk2dUIManager>() },
        { "HomeBox", obj => Child(obj, "btnBaoYue", typeof(BoxCollider)) },
    };

    public static GameObject Build(string path)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        if (name.EndsWith("Pool"))
        {
            obj.AddComponent<SpawnPool>();
        }
        else
        {
            Type type = GameType(name);
            if (type != null)
            {
                obj.AddComponent(type);
            }
            UIBoxType boxType;
            if (typeof(UIBoxBase).IsAssignableFrom(type) && Enum.TryParse(name.Replace("AmuletBox", "AmuletDialog"), out boxType))
            {
                obj.layer = EventLayerManager.GetLayer(boxType);
            }
        }
        Action<GameObject> shape;
        if (table.TryGetValue(name, out shape) || LevelPrefabs.Table.TryGetValue(name, out shape))
        {
            shape(obj);
        }
        Fill(obj, 0);
        obj.SetActive(true);
        return obj;
    }

    public static Type GameType(string name)
    {
        Type type = typeof(UIBoxBase).Assembly.GetType(name);
        if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
        {
            return null;
        }
        return type;
    }

    /// <summary>
    /// A child that carries a component of the given type, its own fields filled.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Type type)
    {
        Transform existing = parent.transform.Find(name);
        if (existing != null)
        {
            return existing.gameObject;
        }
        GameObject child = new GameObject(name);
        child.layer = parent.layer;
        child.transform.SetParent(parent.transform, false);
        if (type != null && type != typeof(GameObject) && type != typeof(Transform))
        {
            child.AddComponent(type);
        }
        return child;
    }

    /// <summary>
    /// Gives the inspector fields that the game's components leave unset what Unity would: blank
    /// placeholder children for references, empty strings, arrays and lists.
    /// </summary>
    public static void Fill(GameObject obj, int depth)
    {
        foreach (Component component in obj.GetComponents<Component>())
        {
            if (component == null || component.GetType().Assembly != typeof(UIBoxBase).Assembly)
            {
                continue;
            }
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.IsInitOnly || field.IsDefined(typeof(HideInInspector)) || field.IsDefined(typeof(NonSerializedAttribute)))
                {
                    continue;
                }
                object value = field.GetValue(component);
                if (value != null && !(value is UnityEngine.Object && (UnityEngine.Object)value == null))
                {
                    continue;
                }
                Type type = field.FieldType;
                if (type == typeof(string))
                {
                    field.SetValue(component, string.Empty);
                }
                else if (type.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if (typeof(IList).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
                else if ((type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && !type.IsAbstract && depth < MaxDepth)
                {
                    bool made = obj.transform.Find(field.Name) == null;
                    GameObject child = Child(obj, field.Name, type);
                    if (made)
                    {
                        Fill(child, depth + 1);
                    }
                    field.SetValue(component, type == typeof(GameObject) ? (object)child : child.GetComponent(type));
                }
            }
        }
    }
}
