/*
 * Revive offer shown after the player dies. Init fills the reward preview for the current level
 * and lets PayUIConfigurator lay out the buttons, and Buy starts a payment. A successful result
 * revives the player, restores the HUD and throws three cluster grenades; closing instead moves on
 * to the score box. Analytics events mark the show, the click and the payment.
 */
using UnityEngine;
using PayBuild;

public class RebornBox : UIBoxBase
{
    public EasyFontTextMesh hintText;

    public EasyFontTextMesh buyText;

    public EasyFontTextMesh titleText;

    public tk2dSprite[] rewardSpriteArr;

    public tk2dSprite[] rewardBgSpriteArr;

    public GameObject btnClose;

    public GameObject btnCancel;

    public GameObject btnBuy;

    public tk2dSprite closeSprite;

    public BoxCollider buyBoxCollider;

    public override void Init()
    {
        base.Init();
        int levelId = PlayerData.Instance.GetCurrentLevelId();
        int[] rewardPropIdArr = UILevelData.Instance.GetRewardPropId(levelId);
        // Each reward id needs a matching slot in both sprite arrays.
        for (int i = 0; i < rewardPropIdArr.Length; i++)
        {
            // Ids below 4 keep full scale and the normal background. Other prop ids below 100 are
            // drawn at half scale, with a background named after their quality.
            if (rewardPropIdArr[i] < 4)
            {
                rewardSpriteArr[i].scale = Vector3.one;
                rewardSpriteArr[i].SetSprite(PropData.Instance.GetIconName(rewardPropIdArr[i]));
                rewardBgSpriteArr[i].SetSprite("prop_normal_bg");
            }
            else if (rewardPropIdArr[i] < 100)
            {
                rewardSpriteArr[i].scale = Vector3.one * 0.5f;
                rewardSpriteArr[i].SetSprite(PropData.Instance.GetIconName(rewardPropIdArr[i]));
                PropQualityType type = PropData.Instance.GetPropQualityType(rewardPropIdArr[i]);
                rewardBgSpriteArr[i].SetSprite("prop_" + type.ToString().ToLower() + "_bg");
            }
            else
            {
                rewardSpriteArr[i].scale = Vector3.one * 0.5f;
                rewardSpriteArr[i].SetSprite("amulet");
                // From 100 up the id is an amulet, and its tens digit gives the quality: 123 % 100
                // = 23, and 23 / 10 = 2, so the quality is (PropQualityType)2.
                int quality = (rewardPropIdArr[i] % 100) / 10;
                PropQualityType type = (PropQualityType)(quality);
                rewardBgSpriteArr[i].SetSprite("prop_" + type.ToString().ToLower() + "_bg");
            }
        }

        PayUIConfigurator.PayUIConfig(PayType.Reborn, titleText, hintText, null, buyText, closeSprite, btnClose, btnCancel, buyBoxCollider, (isShow) =>
        {
            // When the callback passes true, Cancel and Buy sit side by side at x -100 and 100;
            // otherwise Buy is centred at x 0.
            if (isShow)
            {
                btnCancel.transform.localPosition = new Vector3(-100f, -130f, 0f);
                btnBuy.transform.localPosition = new Vector3(100f, -130f, 0f);
            }
            else
            {
                btnBuy.transform.localPosition = new Vector3(0f, -130f, 0f);
            }
        });
    }

    public override void Show()
    {
        base.Show();
        //show gift
        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_Reborn, GiftEventType.Show, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });

    }

    public void CloseOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        GameUIManager.Instance.Hide(UIBoxType.RebornBox);
        GameUIManager.Instance.Show(UIBoxType.ScoreBox);
    }

    void RebornCallBack(string result)
    {
        // Any result other than exactly "Success" leaves the box open and does nothing.
        if (result.CompareTo("Success") != 0)
        {
            return;
        }
        MonoSingletonBase<GameUIManager>.Instance.Hide(UIBoxType.RebornBox);
        MonoSingletonBase<GameUIManager>.Instance.Show(UIBoxType.GamePlayerUI);
        MonoSingletonBase<GameManager>.Instance.Reborn();
        // Goes through the HUD's static Instance, so GamePlayerUI must already have been
        // initialised; the three throws run in its coroutine.
        GamePlayerUI.Instance.ThrowGrenade(PropType.ClusterGrenade_Normal);

        CollectInfoEvent.SendEvent(CollectInfoEventType.Reborn, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_Reborn, GiftEventType.Pay, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
    }

    public void ReborenOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1);
        // The payment result arrives in RebornCallBack. The click event below is sent straight
        // away, before any result.
        PayBuildPayManage.Instance.Pay(14, RebornCallBack);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_Reborn, GiftEventType.Click, new string[] { "Level", SingletonBase<PlayerData>.Instance.GetCurrentLevelId().ToString() });
    }
}
