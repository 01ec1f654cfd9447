// Stand-in for EasyFontTextMesh.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    /// <summary>
    /// These setters only store values, unlike the real component, which rebuilds its text mesh.
    /// </summary>
    public string text { get; set; } = "";
    public Color FontColorTop { get; set; } = new Color(1, 1, 1, 1);
    public Color FontColorBottom { get; set; } = new Color(1, 1, 1, 1);
    public bool EnableOutline { get; set; }
    public Color OutlineColor { get; set; } = new Color(0, 0, 0, 1);
    public bool EnableShadow { get; set; }
    public Color ShadowColor { get; set; } = new Color(0, 0, 0, 1);
    public int FontSize { get; set; } = 16;
    public float Size { get; set; } = 16;
}
