using System;

/// <summary>
/// The shop table, rows 1 to GetDataRow(), each on the tab of its ShopType (by name). The other
/// columns are for ShopItem: ContentType (a ShopContentType name: One or Two currency entries,
/// OneProp or TwoProp prop entries, Gun for gun ids, DoubleCoin for none), the Name shown,
/// '|'-separated PropIds and PropCounts, the price Cost paid in CostType (prop id 2 coins, 3
/// jewels) or, when CostType is 0, through PayType (a PayType name; the row's contents and cost
/// repeat that pay entry's), and IsOnce for rows that can be bought only once.
/// </summary>
public class ShopData : DataTableBase<ShopData>
{
    public ShopType GetShopType(int id)
    {
        return (ShopType)Enum.Parse(typeof(ShopType), GetString(id, "ShopType"));
    }

    public ShopContentType GetContentType(int id)
    {
        return (ShopContentType)Enum.Parse(typeof(ShopContentType), GetString(id, "ContentType"));
    }

    public string GetName(int id)
    {
        return GetString(id, "Name");
    }

    public int[] GetPropIdArr(int id)
    {
        return GetIntArr(id, "PropIds");
    }

    public int[] GetPropCountArr(int id)
    {
        return GetIntArr(id, "PropCounts");
    }

    public int GetCostType(int id)
    {
        return GetInt(id, "CostType");
    }

    public int GetCost(int id)
    {
        return GetInt(id, "Cost");
    }

    /// <summary>
    /// Only rows with CostType 0 name a PayType.
    /// </summary>
    public PayType GetPayType(int id)
    {
        return (PayType)Enum.Parse(typeof(PayType), GetString(id, "PayType"));
    }

    public bool GetIsOnce(int id)
    {
        return GetBool(id, "IsOnce");
    }
}
