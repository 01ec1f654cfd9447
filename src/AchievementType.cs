/// <summary>
/// Achievement kinds. Value n is slot n - 1 of AchievementCheckManager's 24-slot map and the map
/// index of the AchievementData rows of that kind, so the values run from 1 to 24.
/// </summary>
public enum AchievementType
{
    Kill_Count = 1,
    Kill_Common_Count = 2,
    Kill_Fast_Count = 3,
    Kill_Big_Count = 4,
    Kill_Remote_Count = 5,
    HeadShoot_Count = 6,
    PassLevel_Common_Count = 7,
    PassLevel_Common_One_Count = 8,
    PassLevel_Common_Two_Count = 9,
    PassLevel_Common_Three_Count = 10,
    PassLevel_Difficult_Count = 11,
    PassLevel_Difficult_One_Count = 12,
    PassLevel_Difficult_Two_Count = 13,
    PassLevel_Difficult_Three_Count = 14,
    PassLevel_Nightmare_Count = 15,
    PassLevel_Nightmare_One_Count = 16,
    PassLevel_Nightmare_Two_Count = 17,
    PassLevel_Nightmare_Three_Count = 18,
    FullBloodPassLevel_Count = 19,
    UseProp_Count = 20,
    Prop_Count = 21,
    Gun_Count = 22,
    Upgrade_Count = 23,
    FullLevel_Count = 24,
}
