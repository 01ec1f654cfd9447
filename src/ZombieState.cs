/// <summary>
/// Implicit values from zero; Idle is the default for an unset field.
/// </summary>
public enum ZombieState
{
	Idle,//待机
	Run,//奔跑
	Hurt,//受伤
	Attack,//攻击
    Dead,//死亡
    TuJin,//突进
}
