/// <summary>
/// The dimming mask drawn behind the box on top, with its opacity.
/// </summary>
public class TranslucentUIMaskManager : SingletonBase<TranslucentUIMaskManager>
{
    public UIBoxType MaskBoxType;

    public float MaskAlpha;

    public void Show(UIBoxType boxType, float alpha)
    {
        MaskBoxType = boxType;
        MaskAlpha = alpha;
    }
}
