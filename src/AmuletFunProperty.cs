/// <summary>
/// The concrete effect of one amulet property row, grouped by category: recovery, defense, plus
/// (damage) and extra harvest. Starts at one.
/// </summary>
public enum AmuletFunProperty
{
    AddBloodUpperLimit = 1,
    NoHurtAddBlood,
    KillZombieAddBlood,
    AttackZombieAddBlood,

    ForeverReduceDamage,
    BloodMoreThan70ReduceDamage,
    BloodLessThan70ReduceDamage,

    UseHandGunAddDamage,
    UseSubmachineGunAddDamage,
    UseAssualtRifleAddDamage,
    UseShotGunAddDamage,
    UseMachineGunAddDamage,
    AttackSmallEnemyAddDamage,
    AttackMidEnemyAddDamage,
    AttackBigEnemyAddDamage,
    FullBloodAddDamage,
    BloodLessThan70AddDamage,
    HeadShotAddDamage,

    AddCoinDrop,
    KillZombieGetBullet,
    UsePropAddBlood,
    UsePropAddDamage,
}
