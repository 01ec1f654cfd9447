/// <summary>
/// Five inventory content kinds valued 0 to 4 by declaration order.
/// </summary>
public enum PackageContentType
{
    Equip, 
    Gun,
    Prop,
    Part,
    Material,
}
