using UnityEngine;

/// <summary>
/// The pay pop-up settings, id = PayType value: title, texts ("￥" becomes the price), the close
/// button's sprite and scale, the cancel button, the buy button's click area, colours "r*g*b*a",
/// vectors "x*y*z", and the pack's '|'-separated prop ids (gun ids in the gun packs) and counts,
/// empty for DoubleCoin, OneKeyFullLevel and Reborn. HintText1FontSize is the same in every row and
/// is read from row 1.
/// </summary>
public class PayJsonData : DataTableBase<PayJsonData>
{
    public string GetTitle(PayType payType)
    {
        return GetString((int)payType, "Title");
    }

    public string GetButtonText(PayType payType)
    {
        return GetString((int)payType, "ButtonText");
    }

    public string GetHintText1(PayType payType)
    {
        return GetString((int)payType, "HintText1");
    }

    public string GetHintText2(PayType payType)
    {
        return GetString((int)payType, "HintText2");
    }

    public Color GetHintText1Color(PayType payType)
    {
        return GetColor((int)payType, "HintText1Color");
    }

    public Color GetHintText1ShadowColor(PayType payType)
    {
        return GetColor((int)payType, "HintText1ShadowColor");
    }

    public Color GetHintText1OutlineColor(PayType payType)
    {
        return GetColor((int)payType, "HintText1OutlineColor");
    }

    public int GetHintText1FontSize()
    {
        return GetInt((int)PayType.NewPlayer, "HintText1FontSize");
    }

    public string GetCloseBtSprite(PayType payType)
    {
        return GetString((int)payType, "CloseBtSprite");
    }

    public Vector3 GetCloseBtScale(PayType payType)
    {
        return GetVector3((int)payType, "CloseBtScale");
    }

    public bool GetShowCancelBt(PayType payType)
    {
        return GetBool((int)payType, "ShowCancelBt");
    }

    public bool GetNeedShowCancelBt(PayType payType)
    {
        return GetBool((int)payType, "NeedShowCancelBt");
    }

    public Vector3 GetNowBuyOnClickArea(PayType payType)
    {
        return GetVector3((int)payType, "NowBuyOnClickArea");
    }

    public int[] GetPropTypeArr(PayType payType)
    {
        return GetIntArr((int)payType, "PropTypeArr");
    }

    public int[] GetPropCountArr(PayType payType)
    {
        return GetIntArr((int)payType, "PropCountArr");
    }

    private Color GetColor(int id, string column)
    {
        float[] v = GetFloatArr(id, column);
        return new Color(v[0], v[1], v[2], v[3]);
    }
}
