/// <summary>
/// Implicit values from zero; YiDong is the default for an unset field.
/// </summary>
public enum PlatformItemType 
{
	YiDong, 		// 中国移动
	DianXin, 		// 中国电信
	LianTong, 		// 中国联通
}
