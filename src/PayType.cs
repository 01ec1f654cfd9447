/// <summary>
/// Starts at one and FourStar continues as four, so every later value depends on order.
/// </summary>
public enum PayType
{
    NewPlayer = 1,//新手礼包
    DoubleCoin = 2,//双倍金币
    ThreeStar = 3,//三星
    FourStar,//四星
    OneKeyFullLevel,//一键满级
    CoinGift,//金币礼包
    SmallCoin,//金币补给
    JewelGift,//钻石礼包
    FiveStar,//五星
    TimeLimit,//限时礼包
    KuangFeng,//狂风
    JiaoCha,//交叉
    BaoLie,//暴裂
    Reborn,//原地复活
    BulletGift,//子弹礼包
    ChangXiangGift,//长相礼包
    MonthCardGift,//月卡礼包
}
