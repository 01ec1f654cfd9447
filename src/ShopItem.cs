using UnityEngine;

/// <summary>
/// A row of the shop.
/// </summary>
public class ShopItem : MonoBehaviour
{
    public void Init(int shopDataRow)
    {
        throw new System.NotImplementedException();
    }

    public bool GetBuyState()
    {
        throw new System.NotImplementedException();
    }
}
