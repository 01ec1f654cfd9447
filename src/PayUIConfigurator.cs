/*
 * Fills a payment dialog's widgets from per-pay-type settings in PayJsonData and inserts a price
 * taken from PayData, or from PlayerData for ChangXiangGift. The cancel button, the two hint texts
 * and the buy collider are skipped when null. The supplied callback is stored in a static event
 * and then raised with the pay type's need-show-cancel flag.
 */
using System;
using UnityEngine;

public class PayUIConfigurator
{
    public delegate void PayUIConfigCallHander<T>(T t);

    public static event PayUIConfigCallHander<Boolean> CancelCallBack;

    public static void PayUIConfig(PayType curPayType, EasyFontTextMesh titleText, EasyFontTextMesh hintText1, EasyFontTextMesh hintText2,
        EasyFontTextMesh buyText, tk2dSprite closeSprite, GameObject btnClose, GameObject btnCancel, BoxCollider buyBoxCollider,PayUIConfigCallHander<Boolean> cancelCallBack)
    {
        // Plain assignment replaces any earlier handler instead of adding to it, so only the
        // latest caller's callback is raised.
        CancelCallBack = cancelCallBack;

        float cost = SingletonBase<PayData>.Instance.GetCost(curPayType);
        if (curPayType == PayType.ChangXiangGift)
        {
            cost = SingletonBase<PlayerData>.Instance.GetChangXiangGiftCost();
        }

        titleText.text = SingletonBase<PayJsonData>.Instance.GetTitle(curPayType);
        // Every ￥ in the template becomes the cost's default float text, so a cost of 6 shows as 6
        // and 6.5 shows as 6.5.
        buyText.text = SingletonBase<PayJsonData>.Instance.GetButtonText(curPayType).Replace("￥", cost.ToString());
        closeSprite.SetSprite(SingletonBase<PayJsonData>.Instance.GetCloseBtSprite(curPayType));
        btnClose.transform.localScale = SingletonBase<PayJsonData>.Instance.GetCloseBtScale(curPayType);

        if (btnCancel != null)
        {
            btnCancel.SetActive(SingletonBase<PayJsonData>.Instance.GetShowCancelBt(curPayType));
        }

        if (hintText1 != null)
        {
            hintText1.text = SingletonBase<PayJsonData>.Instance.GetHintText1(curPayType).Replace("￥", cost.ToString());

            hintText1.FontColorTop = SingletonBase<PayJsonData>.Instance.GetHintText1Color(curPayType);
            hintText1.FontColorBottom = SingletonBase<PayJsonData>.Instance.GetHintText1Color(curPayType);

            if (hintText1.EnableShadow)
            {
                hintText1.ShadowColor = SingletonBase<PayJsonData>.Instance.GetHintText1ShadowColor(curPayType);
            }

            if (hintText1.EnableOutline)
            {
                hintText1.OutlineColor = SingletonBase<PayJsonData>.Instance.GetHintText1OutlineColor(curPayType);
            }

            // One size value, not specific to the pay type, sets both FontSize and Size.
            hintText1.FontSize = SingletonBase<PayJsonData>.Instance.GetHintText1FontSize();
            hintText1.Size = SingletonBase<PayJsonData>.Instance.GetHintText1FontSize();
        }

        if (hintText2 != null)
        {
            hintText2.text = SingletonBase<PayJsonData>.Instance.GetHintText2(curPayType);
        }

        if (closeSprite != null)
        {
            closeSprite.SetSprite(SingletonBase<PayJsonData>.Instance.GetCloseBtSprite(curPayType));

            closeSprite.scale = SingletonBase<PayJsonData>.Instance.GetCloseBtScale(curPayType);
        }

        if (buyBoxCollider != null)
        {
            buyBoxCollider.size = SingletonBase<PayJsonData>.Instance.GetNowBuyOnClickArea(curPayType);
        }

        if (CancelCallBack != null)
        {
            // Not raised when the caller passed a null callback.
            CancelCallBack(SingletonBase<PayJsonData>.Instance.GetNeedShowCancelBt(curPayType));
        }
    }
}
