/// <summary>
/// Implicit values from zero; Common is the default for an unset field.
/// </summary>
public enum ZombieType
{
	Common,//普通
	Remote,//远程
	Fast,//速降
	SelfBomb,//自爆者
	Big,//巨人
	Dash,//Dash
	MultiLife,//多命
	AreaDamage,
	Call,//召唤
	Boss,//头领
}
