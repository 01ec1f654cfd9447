/*
 * Confirms the sale of parts. InitData fills the text and stores the owning PartBox and the coin
 * amount, and SureOnClick pays the coins and tells PartBox to sell.
 */
using UnityEngine;

public class SellDetailDialog : UIBoxBase
{
    public static SellDetailDialog Instance;

    public EasyFontTextMesh descText;

    private string descStr = "出售配件共N个，获得M金币";

    private PartBox partBox;
    private int addCoinCount;

    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    public void InitData(PartBox box, int amuletCount, int coinCount)
    {
        partBox = box;
        addCoinCount = coinCount;
        // For example, 5 parts and 300 coins turn the template into "出售配件共5个，获得300金币".
        descText.text = descStr.Replace("N", amuletCount.ToString()).Replace("M", coinCount.ToString());
    }

    public override void Show()
    {
        base.Show();
    }

    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.Hide(UIBoxType.SellDetailDialog);
    }

    public void SureOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.Hide(UIBoxType.SellDetailDialog);
        PlayerData.Instance.AddPropCount(PropType.Coin, addCoinCount);
        // InitData must run first, because partBox is set only there.
        partBox.SellAmulet();

        //出售配件统计
        CollectInfoEvent.SendEvent(CollectInfoEventType.Parts_Sell, new string[] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() });
    }
}
