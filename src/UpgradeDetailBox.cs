using UnityEngine;

/// <summary>
/// The part-upgrade panel of UpgradeBox: shows a part and the coin and jewel cost of its next
/// level.
/// </summary>
public class UpgradeDetailBox : MonoBehaviour
{
    public void SetData(int gunId, int gunPartIndex, int gunPartLevel)
    {
        throw new System.NotImplementedException();
    }

    public int GetCoinCost()
    {
        throw new System.NotImplementedException();
    }

    public int GetJewelCost()
    {
        throw new System.NotImplementedException();
    }
}
