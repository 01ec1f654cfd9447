/// <summary>
/// Shop entry kinds valued 0 to 5, from One to DoubleCoin.
/// </summary>
public enum ShopContentType
{
    One, 
    Two,
    OneProp,
    TwoProp,
    Gun,
    DoubleCoin,
}
