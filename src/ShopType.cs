/// <summary>
/// Shop categories Coin, Jewel, Bullet and Gift, valued 0 to 3.
/// </summary>
public enum ShopType
{
    Coin, 
    Jewel,
    Bullet,
    Gift,
}
