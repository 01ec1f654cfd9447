/// <summary>
/// Item kinds numbered by declaration order. Bullet, Coin and Jewel are 0 to 2. Five grenade
/// families with four tiers each follow (3 to 22), then four families with three tiers each (23 to
/// 34). PropBox and PartsBox close the list with four tiers each (35 to 42). Inserting a member
/// shifts every later value.
/// </summary>
public enum PropType
{
    Bullet,
    Coin,
    Jewel,

    HighExplosivegGrenade_Normal,
    HighExplosivegGrenade_Rare,
    HighExplosivegGrenade_Epic,
    HighExplosivegGrenade_Legend,

    ClusterGrenade_Normal,
    ClusterGrenade_Rare,
    ClusterGrenade_Epic,
    ClusterGrenade_Legend,

    BurningGrenade_Normal,
    BurningGrenade_Rare,
    BurningGrenade_Epic,
    BurningGrenade_Legend,

    DecelerationGrenade_Normal,
    DecelerationGrenade_Rare,
    DecelerationGrenade_Epic,
    DecelerationGrenade_Legend,

    SingularityGrenade_Normal,
    SingularityGrenade_Rare,
    SingularityGrenade_Epic,
    SingularityGrenade_Legend,

    BloodBag_Normal,
    BloodBag_Rare,
    BloodBag_Epic,

    MagicBullet_Normal,
    MagicBullet_Rare,
    MagicBullet_Epic,

    BulletBox_Normal,
    BulletBox_Rare,
    BulletBox_Epic,

    MoneyBag_Normal,
    MoneyBag_Rare,
    MoneyBag_Epic,

    PropBox_Normal,
    PropBox_Rare,
    PropBox_Epic,
    PropBox_Legend,

    PartsBox_Normal,
    PartsBox_Rare,
    PartsBox_Epic,
    PartsBox_Legend,
}
