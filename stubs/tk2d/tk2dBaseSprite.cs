// Stand-in for 2D Toolkit: tk2dBaseSprite.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    private string currentName = "";

    public string spriteName
    {
        get { return currentName; }
    }

    public Vector3 scale { get; set; } = new Vector3(1, 1, 1);

    /// <summary>
    /// Always true; tk2d returns false for unknown names.
    /// </summary>
    public bool SetSprite(string name)
    {
        currentName = name;
        return true;
    }
}
