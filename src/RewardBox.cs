/*
 * End-of-level card draw. Show lays out one to three reward cards according to the score grade and
 * deals each a reward. Every flipped card counts down through GetCardReward, and after the last
 * flip the Get button replaces the prompt. Hiding hands input back to the score box beneath.
 */
using UnityEngine;

public class RewardBox : UIBoxBase
{
    public Transform itemContainer;

    public GameObject btnGet;

    public EasyFontTextMesh descText;

    private int cardCount;

    public override void Init()
    {
        base.Init();

        btnGet.SetActive(false);
        descText.gameObject.SetActive(true);
    }

    public override void Show()
    {
        base.Show();
        Transform itemTran;
        RewardItem item;
        int startX = 0;
        switch (GameData.Instance.scoreType)
        {
            case ScoreType.A:
            case ScoreType.S:
                // S and A give three cards, B and C two, and D one. With a spacing of 240 the row
                // stays centred, e.g. two cards sit at -120 and 120.
                cardCount = 3;
                startX = -240;
                break;
            case ScoreType.B:
            case ScoreType.C:
                cardCount = 2;
                startX = -120;
                break;
            case ScoreType.D:
                cardCount = 1;
                startX = 0;
                break;
        }
        for (int i = 0; i < cardCount; i++)
        {
            // Cards are children named RewardItem0 to RewardItem2, and unused ones are hidden by
            // the next loop.
            itemTran = itemContainer.Find("RewardItem" + i);
            itemTran.gameObject.SetActive(true);
            itemTran.localPosition = new Vector3(startX + i * 240, 0f, 0f);
            item = itemTran.GetComponent<RewardItem>();
            item.InitData(this);
        }
        for (int i = cardCount; i < 3; i++)
        {
            itemTran = itemContainer.Find("RewardItem" + i);
            itemTran.gameObject.SetActive(false);
        }
        descText.text = "点击" + cardCount + "张卡牌抽取奖品";
    }

    public void GetCardReward()
    {
        cardCount--;
        if (cardCount > 0)
        {
            descText.text = "点击" + cardCount + "张卡牌抽取奖品";
        }
        else
        {
            btnGet.SetActive(true);
            descText.gameObject.SetActive(false);
        }
    }

    public override void Hide()
    {
        base.Hide();
        this.gameObject.SetActive(false);
        // Restores the score box's input layer and its 0.4 translucent mask.
        EventLayerManager.Instance.SetEventLayer(UIBoxType.ScoreBox);
        TranslucentUIMaskManager.Instance.Show(UIBoxType.ScoreBox, 0.4f);
    }

    private void GetOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        GameUIManager.Instance.Hide(UIBoxType.RewardBox);
    }
}
