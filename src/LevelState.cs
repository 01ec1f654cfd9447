/// <summary>
/// Explicit values keep saved level states readable if members are reordered.
/// </summary>
public enum LevelState
{
    Lock = 0,//未解锁
    NewUnLock = 1,//新解锁
    UnLock = 2,//解锁
}
