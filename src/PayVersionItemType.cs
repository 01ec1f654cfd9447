/// <summary>
/// Implicit values from zero; LiBaoBai is the default for an unset field.
/// </summary>
public enum PayVersionItemType {
	LiBaoBai,//付费点-礼包白
	LiBaoHei,//付费点-礼包黑
	ShenHe,//控制-过IOS审核
	ChangWan,//控制-强制报错
}
