// Stand-in for 2D Toolkit: tk2dUIDropDownMenu.
using UnityEngine;

public class tk2dUIDropDownMenu : MonoBehaviour
{
    public int Index { get; set; }

    public bool IsOpen { get; private set; }

    public void ExpandButtonPressed()
    {
        IsOpen = !IsOpen;
    }
}
