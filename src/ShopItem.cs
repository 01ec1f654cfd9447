using UnityEngine;

/// <summary>
/// A row of the shop, laid out from its ShopData row: the name, up to three entries (currencies
/// and props with their counts, guns with their names, or the double-coin sign) and the price,
/// in coins or jewels or, for a row paid with money, in yuan.
/// </summary>
public class ShopItem : MonoBehaviour
{
    #region Components

    public EasyFontTextMesh nameText;
    public tk2dSprite[] iconSpriteArr;
    public tk2dSprite[] bgSpriteArr;
    public EasyFontTextMesh[] countTextArr;
    public GameObject doubleCoin;
    public tk2dSprite costSprite;
    public EasyFontTextMesh priceText;

    #endregion

    #region Fields

    private ShopType shopType;
    private int[] propIdArr;
    private int[] propCountArr;
    private int costType;
    private int cost;
    private PayType payType;
    private bool isOnce;

    #endregion

    #region Public Methods

    public void Init(int shopDataRow)
    {
        shopType = ShopData.Instance.GetShopType(shopDataRow);
        ShopContentType contentType = ShopData.Instance.GetContentType(shopDataRow);
        propIdArr = ShopData.Instance.GetPropIdArr(shopDataRow);
        propCountArr = ShopData.Instance.GetPropCountArr(shopDataRow);
        costType = ShopData.Instance.GetCostType(shopDataRow);
        cost = ShopData.Instance.GetCost(shopDataRow);
        isOnce = ShopData.Instance.GetIsOnce(shopDataRow);

        nameText.text = ShopData.Instance.GetName(shopDataRow);
        doubleCoin.SetActive(contentType == ShopContentType.DoubleCoin);
        for (int i = 0; i < iconSpriteArr.Length; i++)
        {
            iconSpriteArr[i].gameObject.SetActive(i < propIdArr.Length);
        }
        for (int i = 0; i < propIdArr.Length; i++)
        {
            int id = propIdArr[i];
            // In a gun pack, ids of 4 and above are guns and show their name; other entries show
            // their count. Props show at half size on their quality background.
            if (contentType == ShopContentType.Gun && id >= 4)
            {
                iconSpriteArr[i].SetSprite(GunData.Instance.GetIconName(id));
                iconSpriteArr[i].scale = Vector3.one;
                bgSpriteArr[i].SetSprite("prop_normal_bg");
                countTextArr[i].text = GunData.Instance.GetGunName(id);
            }
            else
            {
                iconSpriteArr[i].SetSprite(PropData.Instance.GetIconName(id));
                bool isProp = contentType == ShopContentType.OneProp || contentType == ShopContentType.TwoProp;
                iconSpriteArr[i].scale = isProp ? Vector3.one * 0.5f : Vector3.one;
                PropQualityType quality = PropData.Instance.GetPropQualityType(id);
                bgSpriteArr[i].SetSprite("prop_" + quality.ToString().ToLower() + "_bg");
                countTextArr[i].text = "x" + propCountArr[i];
            }
        }

        // CostType 0 is paid with money through the row's pay pack; otherwise it is the prop id of
        // the currency (2 coins, 3 jewels), whose icon goes beside the price.
        costSprite.gameObject.SetActive(costType != 0);
        if (costType == 0)
        {
            payType = ShopData.Instance.GetPayType(shopDataRow);
            priceText.text = cost + "元";
        }
        else
        {
            costSprite.SetSprite(PropData.Instance.GetIconName(costType));
            priceText.text = cost.ToString();
        }

        // A one-time row not yet bought leaves the shop when its purchase flag is set.
        if (isOnce && !GetBuyState())
        {
            switch (payType)
            {
                case PayType.NewPlayer:
                    PlayerData.Instance.NewPlayerChangeEvent += BuyStateChange;
                    break;
                case PayType.DoubleCoin:
                    PlayerData.Instance.DoubleCoinChangeEvent += BuyStateChange;
                    break;
                case PayType.TimeLimit:
                    PlayerData.Instance.TimeLimitChangeEvent += BuyStateChange;
                    break;
                case PayType.KuangFeng:
                    PlayerData.Instance.KuangFengChangeEvent += BuyStateChange;
                    break;
                case PayType.JiaoCha:
                    PlayerData.Instance.JiaoChaChangeEvent += BuyStateChange;
                    break;
            }
        }
    }

    /// <summary>
    /// Whether a one-time row has been bought, from its pack's purchase flag in the save.
    /// </summary>
    public bool GetBuyState()
    {
        if (!isOnce)
        {
            return false;
        }
        switch (payType)
        {
            case PayType.NewPlayer:
                return PlayerData.Instance.GetNewPlayer();
            case PayType.DoubleCoin:
                return PlayerData.Instance.GetDoubleCoin();
            case PayType.TimeLimit:
                return PlayerData.Instance.GetTimeLimit();
            case PayType.KuangFeng:
                return PlayerData.Instance.GetKuangFeng();
            case PayType.JiaoCha:
                return PlayerData.Instance.GetJiaoCha();
        }
        return false;
    }

    public void BuyOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);
        // A row paid with money opens its pack; the pack grants the goods and sets the flags.
        if (costType == 0)
        {
            PropNotEnoughBox.Instance.Show(payType);
            return;
        }

        // Coins or jewels: with too little nothing changes.
        PropType costPropType = (PropType)(costType - 1);
        if (PlayerData.Instance.GetPropCount(costPropType) < cost)
        {
            return;
        }
        PlayerData.Instance.ReducePropCount(costPropType, cost);
        for (int i = 0; i < propIdArr.Length; i++)
        {
            PlayerData.Instance.AddPropCount((PropType)(propIdArr[i] - 1), propCountArr[i]);
        }
    }

    #endregion

    #region Private Methods

    private void BuyStateChange(bool state)
    {
        gameObject.SetActive(false);
        ShopBox.Instance.RemoveItem(shopType, transform);
    }

    #endregion
}
