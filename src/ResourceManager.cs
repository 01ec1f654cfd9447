/*
 * Loads a prefab from Resources by path and instantiates it. The clone is renamed to the prefab
 * name, which drops Unity's "(Clone)" suffix.
 */
using UnityEngine;

public class ResourceManager : SingletonBase<ResourceManager>
{
    public GameObject LoadPrefab(string prefabName)
    {
        Object prefab = Resources.Load(prefabName);
        GameObject tempObj = Object.Instantiate(prefab) as GameObject;
        tempObj.name = prefabName;

        return tempObj;
    }

    public GameObject LoadPrefab(string folderName, string prefabName)
    {
        // The folder and name are joined with "/", but the object is named by prefabName alone.
        Object prefab = Resources.Load(folderName + "/" + prefabName);
        GameObject tempObj = Object.Instantiate(prefab) as GameObject;
        tempObj.name = prefabName;

        return tempObj;
    }
}
