using UnityEngine;

/// <summary>
/// Moves a UI subtree to another layer, or to another drawing order.
/// </summary>
public static class Util
{
    public static void ChangeLayer(Transform root, int layer, bool includeChildren)
    {
        root.gameObject.layer = layer;
        if (includeChildren)
        {
            for (int i = 0; i < root.childCount; i++)
            {
                ChangeLayer(root.GetChild(i), layer, true);
            }
        }
    }

    public static void ChangeSortLayer(Transform root, int sortingOrder)
    {
        foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>(true))
        {
            renderer.sortingOrder = sortingOrder;
        }
    }
}
