/// <summary>
/// Reward rarity tags: None is zero, Equip_Normal is 4, Amulet_Normal is 8.
/// </summary>
public enum PropRareType
{
    None,
    Bullet,
    Coin,
    Jewel,

    Equip_Normal,
    Equip_Rare,
    Equip_Epic,
    Equip_Legend,

    Amulet_Normal,
    Amulet_Rare,
    Amulet_Epic,
    Amulet_Legend,
}
