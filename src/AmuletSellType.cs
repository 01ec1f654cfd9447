/// <summary>
/// Mode of the amulet list: normal, or selecting amulets to sell.
/// </summary>
public enum AmuletSellType
{
    Normal,
    Sell,
}
