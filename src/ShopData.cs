using System;

/// <summary>
/// The shop table, rows 1 to GetDataRow(), each on the tab of its ShopType (by name). The other
/// columns are for ShopItem: ContentType (a ShopContentType name: One or Two currency entries,
/// OneProp or TwoProp prop entries, Gun for gun ids, DoubleCoin for none), '|'-separated PropIds
/// and PropCounts, the price Cost paid in CostType (prop id 2 coins, 3 jewels) or, when CostType is
/// 0, through PayType (a PayType name, with that pay entry's contents and cost), and IsOnce for rows
/// that can be bought only once.
/// </summary>
public class ShopData : DataTableBase<ShopData>
{
    public ShopType GetShopType(int id)
    {
        return (ShopType)Enum.Parse(typeof(ShopType), GetString(id, "ShopType"));
    }
}
