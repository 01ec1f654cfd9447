/// <summary>
/// The translucent mask that dims what lies behind the box on top.
/// </summary>
public class TranslucentUIMaskManager : MonoSingletonBase<TranslucentUIMaskManager>
{
    /// <summary>
    /// Shows the dimming mask behind the given box with the given alpha.
    /// </summary>
    public void Show(UIBoxType boxType, float alpha)
    {
        throw new System.NotImplementedException();
    }
}
