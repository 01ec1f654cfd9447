using UnityEngine;

/// <summary>
/// An inventory tile of a prop: id, count, quality and whether it is equipped.
/// </summary>
public class PropItem : MonoBehaviour
{
    public int propId;

    public int propCount;

    public int propQuality;

    public bool isHaveEquip;

    public void Init(int propId, int propCount)
    {
        throw new System.NotImplementedException();
    }

    public void SetPropCount(int count)
    {
        throw new System.NotImplementedException();
    }

    public void SetPropEquipState(bool equipped)
    {
        throw new System.NotImplementedException();
    }
}
