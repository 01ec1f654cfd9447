using UnityEngine;

/// <summary>
/// Helpers that lift a UI subtree to another layer or sorting order, used by the tutorial.
/// </summary>
public static class Util
{
    /// <summary>
    /// Moves root, and its whole subtree when includeChildren, to the given layer.
    /// </summary>
    public static void ChangeLayer(Transform root, int layer, bool includeChildren)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Sets the sorting order of the renderers under root.
    /// </summary>
    public static void ChangeSortLayer(Transform root, int sortingOrder)
    {
        throw new System.NotImplementedException();
    }
}
