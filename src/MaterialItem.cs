using UnityEngine;

/// <summary>
/// An inventory tile of a material or chest: id, count and quality.
/// </summary>
public class MaterialItem : MonoBehaviour
{
    public int propId;

    public int propCount;

    public int propQuality;

    public void Init(int propId, int propCount)
    {
        throw new System.NotImplementedException();
    }

    public void SetPropCount(int count)
    {
        throw new System.NotImplementedException();
    }
}
