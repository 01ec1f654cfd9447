/// <summary>
/// Guide steps numbered from 1, so zero is no member; Game_Bullet is 9.
/// </summary>
public enum GuideType
{
    HomeBox_Start = 1,
    LevelBox_Level,
    LevelInfoBox_Gun,
    LevelInfoBox_Level,
    LevelInfoBox_Start,
    Game_Blood,
    Game_Camera,
    Game_Fire,
    Game_Bullet,
}
