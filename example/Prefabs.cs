/*
 * Turns a resource path into a working object. Build keeps the path's last segment as the name and
 * makes an inactive GameObject of that name. It adds a SpawnPool for pool names, or else the game
 * class of that name, putting UI boxes on their event layer. It then runs the shaping action for
 * that name, and Fill gives every still-unset inspector field a value before the object is
 * switched on. Child reuses a same-named child, so whatever a shaping action builds first decides
 * that child's components, and the later Fill calls only complete it. Fill and Children recurse
 * through Child, with depth bounded by MaxDepth.
 */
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
    /// <summary>
    /// Fill makes placeholder children for reference fields only while depth is below this. Build
    /// starts at 0 and Children at 1, so for a numbered child the levels 1, 2 get placeholders and
    /// a reference at depth 3 stays null.
    /// </summary>
    private const int MaxDepth = 3;

    /// <summary>
    /// Each action runs after the name's component is added and before Build's Fill. This table is
    /// looked up first, so a name also in LevelPrefabs.Table takes this entry.
    /// </summary>
    private static readonly Dictionary<string, Action<GameObject>> table = new Dictionary<string, Action<GameObject>>
    {
        { "UICamera", obj => obj.AddComponent<Camera>() },
        { "tk2dUIManager", obj => obj.AddComponent<tk2dUIManager>() },
        { "HomeBox", obj => obj.GetComponent<HomeBox>().vipSprite = Child<tk2dSprite>(Child(obj, "btnBaoYue", typeof(BoxCollider)), "vipSprite") },
        { "LevelBox", LevelPrefabs.LevelBox },
        { "LevelInfoBox", LevelPrefabs.LevelInfoBox },
        { "GunCameraManager", obj => obj.AddComponent<Camera>() },
        { "UpgradeBox", obj => Children<GunTabItem>(Child(obj, "gunTabContainer", null), "GunTabItem", 0, 6) },
        { "SwitchGunBox", obj => Children<GunItem>(Child(obj, "itemContainer", null), "GunItem", 0, 2) },
        {
            "PackageBox", obj =>
            {
                // Passing Transform adds no component, so these are bare containers for the tabs
                // and pages.
                GameObject tabs = Child(obj, "tabContainer", typeof(Transform));
                GameObject pages = Child(obj, "itemContainer", typeof(Transform));
                // One tab and one page per enum member. GameType gives null for a page name with
                // no matching class, and then Child adds no component.
                foreach (string type in Enum.GetNames(typeof(PackageContentType)))
                {
                    Fill(Child(tabs, type + "TabItem", typeof(TabItem)), 1);
                    Fill(Child(pages, type + "Box", GameType(type + "Box")), 0);
                }
                // The loadout's two gun slots.
                GameObject equipBox = pages.transform.Find("EquipBox").gameObject;
                // Relies on the loop having made a page named "EquipBox", that is, on
                // PackageContentType having a member Equip.
                equipBox.GetComponent<EquipBox>().gunItemArr = Children<GunItem>(equipBox, "GunItem", 0, 2);
            }
        },
        { "AwardPropBox", obj => Children<AwardPropItem>(Child(obj, "itemContainer", null), "AwardPropItem", 0, 5) },
        // The bag's pooled tiles sit on the bag's layer.
        { "PropItem", obj => obj.layer = EventLayerManager.GetLayer(UIBoxType.PackageBox) },
        { "MaterialItem", obj => obj.layer = EventLayerManager.GetLayer(UIBoxType.PackageBox) },
        {
            "AmuletItem", obj =>
            {
                obj.layer = EventLayerManager.GetLayer(UIBoxType.PackageBox);
                // GameObject as the type adds nothing; the check mark starts hidden.
                Child(obj, "checkboxSprite", typeof(GameObject)).SetActive(false);
            }
        },
        {
            "ShopBox", obj =>
            {
                GameObject tabs = Child(obj, "tabContainer", null);
                foreach (string shopType in Enum.GetNames(typeof(ShopType)))
                {
                    Fill(Child(tabs, shopType + "TabItem", typeof(TabItem)), 1);
                }
            }
        },
        {
            "ShopItem", obj =>
            {
                obj.layer = EventLayerManager.GetLayer(UIBoxType.ShopBox);
                obj.AddComponent<UIDotweenEffect>();
                ShopItem item = obj.GetComponent<ShopItem>();
                // The three icons are made first and each bg and count hangs under its icon, so
                // the three arrays line up by index.
                item.iconSpriteArr = Array.ConvertAll(new[] { 0, 1, 2 }, i => Child<tk2dSprite>(obj, "icon" + i));
                item.bgSpriteArr = Array.ConvertAll(item.iconSpriteArr, icon => Child<tk2dSprite>(icon.gameObject, "bg"));
                item.countTextArr = Array.ConvertAll(item.iconSpriteArr, icon => Child<EasyFontTextMesh>(icon.gameObject, "countText"));
            }
        },
        {
            "PropNotEnoughBox", obj =>
            {
                PropNotEnoughBox box = obj.GetComponent<PropNotEnoughBox>();
                GameObject props = Child(obj, "propContent", null);
                GameObject guns = Child(obj, "gunContent", null);
                // As in ShopItem: index i of each prop array, and of each gun array, belongs to
                // the same icon.
                box.propIconSpriteArr = Array.ConvertAll(new[] { 0, 1, 2 }, i => Child<tk2dSprite>(props, "propIcon" + i));
                box.propBgSpriteArr = Array.ConvertAll(box.propIconSpriteArr, icon => Child<tk2dSprite>(icon.gameObject, "propBg"));
                box.propCountTextArr = Array.ConvertAll(box.propIconSpriteArr, icon => Child<EasyFontTextMesh>(icon.gameObject, "propCountText"));
                box.gunIconSpriteArr = Array.ConvertAll(new[] { 0, 1 }, i => Child<tk2dSprite>(guns, "gunIcon" + i));
                box.gunNameTextArr = Array.ConvertAll(box.gunIconSpriteArr, icon => Child<EasyFontTextMesh>(icon.gameObject, "gunNameText"));
            }
        },
        {
            "MissionBox", obj =>
            {
                MissionBox box = obj.GetComponent<MissionBox>();
                GameObject tabs = Child(obj, "tabContainer", null);
                foreach (string type in Enum.GetNames(typeof(MissionContentType)))
                {
                    Fill(Child(tabs, type + "TabItem", typeof(TabItem)), 1);
                }
                // Each list sits in its scroll area; the achievement one starts hidden behind the daily tab.
                box.achievementScrollArea = Child<tk2dUIScrollableArea>(obj, "achievementScrollArea");
                box.achievementItemContainer = Child(box.achievementScrollArea.gameObject, "achievementItemContainer", null).transform;
                // Hidden only after its container is found or made, so the container exists under
                // an inactive parent.
                box.achievementScrollArea.gameObject.SetActive(false);
                box.dailyScrollArea = Child<tk2dUIScrollableArea>(obj, "dailyScrollArea");
                box.dailyItemContainer = Child(box.dailyScrollArea.gameObject, "dailyItemContainer", null).transform;
            }
        },
        // The missions' pooled rows sit on the missions' layer; an achievement has three reward slots.
        {
            "AchievementItem", obj =>
            {
                obj.layer = EventLayerManager.GetLayer(UIBoxType.MissionBox);
                // Build's own Fill later skips these arrays, since they are no longer null.
                Fill(obj, 0);
                AchievementItem item = obj.GetComponent<AchievementItem>();
                item.rewardTranArr = Array.ConvertAll(new[] { 0, 1, 2 }, i => Child(obj, "reward" + i, null).transform);
                item.iconSpriteArr = Array.ConvertAll(item.rewardTranArr, reward => Child<tk2dSprite>(reward.gameObject, "iconSprite"));
                item.bgSpriteArr = Array.ConvertAll(item.rewardTranArr, reward => Child<tk2dSprite>(reward.gameObject, "bgSprite"));
                item.countTextArr = Array.ConvertAll(item.rewardTranArr, reward => Child<EasyFontTextMesh>(reward.gameObject, "countText"));
            }
        },
        { "DailyItem", obj => obj.layer = EventLayerManager.GetLayer(UIBoxType.MissionBox) },
    };

    public static GameObject Build(string path)
    {
        // "UI/HomeBox" gives "HomeBox"; with no slash LastIndexOf is -1, so the whole path is
        // kept.
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        // A name such as "ItemPool" gets only a SpawnPool: no game type lookup and no layer.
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
            // IsAssignableFrom(null) is false, so names without a game class never get a layer.
            // The Replace maps the prefab name AmuletBox onto the enum member AmuletDialog.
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
        // Runs after the shaping action, so fields it set are left alone and the children it made
        // are reused by name.
        Fill(obj, 0);
        obj.SetActive(true);
        return obj;
    }

    public static Type GameType(string name)
    {
        // Searches only the assembly that holds UIBoxBase; abstract types and non-components give
        // null, so AddComponent is never asked for them.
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
        // A child that already exists is returned unchanged even when it lacks the type, so the
        // first call for a name decides its components.
        Transform existing = parent.transform.Find(name);
        if (existing != null)
        {
            return existing.gameObject;
        }
        GameObject child = new GameObject(name);
        // Placeholders inherit the parent's layer, so everything inside a box sits on the box's
        // event layer.
        child.layer = parent.layer;
        // worldPositionStays false keeps the new child at its parent's origin.
        child.transform.SetParent(parent.transform, false);
        if (type != null && type != typeof(GameObject) && type != typeof(Transform))
        {
            child.AddComponent(type);
        }
        return child;
    }

    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Children named name + first, name + (first + 1), … carrying T, their own fields filled as
    /// Build does.
    /// </summary>
    public static T[] Children<T>(GameObject parent, string name, int first, int count) where T : Component
    {
        // Child names are name + first + i: ("rewardSprite", 0, 3) gives rewardSprite0..2 and
        // ("LevelItem", 1, 7) gives LevelItem1..7. A count of 0 gives an empty array.
        T[] children = new T[count];
        for (int i = 0; i < count; i++)
        {
            GameObject child = Child(parent, name + (first + i), typeof(T));
            Fill(child, 1);
            children[i] = child.GetComponent<T>();
        }
        return children;
    }

    /// <summary>
    /// Gives the inspector fields that the game's components leave unset what Unity would: blank
    /// placeholder children for references, empty strings, arrays and lists.
    /// </summary>
    public static void Fill(GameObject obj, int depth)
    {
        foreach (Component component in obj.GetComponents<Component>())
        {
            // Only the game's own components are filled; engine and library components, and null
            // entries, are passed over.
            if (component == null || component.GetType().Assembly != typeof(UIBoxBase).Assembly)
            {
                continue;
            }
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Readonly, HideInInspector and NonSerialized fields are not inspector fields, so
                // they keep what the code gives them.
                if (field.IsInitOnly || field.IsDefined(typeof(HideInInspector)) || field.IsDefined(typeof(NonSerializedAttribute)))
                {
                    continue;
                }
                object value = field.GetValue(component);
                // UnityEngine.Object overloads ==, so a destroyed reference counts as unset and is
                // filled again.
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
                    // Concrete list types get a new empty instance; abstract list types are left
                    // null.
                    field.SetValue(component, Activator.CreateInstance(type));
                }
                else if ((type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && !type.IsAbstract && depth < MaxDepth)
                {
                    // Only a child made now is filled here. One found by name was already shaped,
                    // so it is not filled a second time.
                    bool made = obj.transform.Find(field.Name) == null;
                    GameObject child = Child(obj, field.Name, type);
                    if (made)
                    {
                        Fill(child, depth + 1);
                    }
                    // A GameObject field takes the child itself, and a component field takes that
                    // component. A reused child lacking the component leaves the field null.
                    field.SetValue(component, type == typeof(GameObject) ? (object)child : child.GetComponent(type));
                }
            }
        }
    }
}
