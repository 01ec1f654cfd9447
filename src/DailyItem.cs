using UnityEngine;

/// <summary>
/// A daily mission row of MissionBox. Slot index n is DailyType n + 1 and DailyData row n + 1; its
/// count and claim state are in the save's Daily/CurrentCount and Daily/CurrentState.
/// </summary>
public class DailyItem : MonoBehaviour
{
    #region Components

    public EasyFontTextMesh descText;
    public EasyFontTextMesh progressText;
    public tk2dSprite iconSprite;
    public tk2dSprite bgSprite;
    public EasyFontTextMesh countText;
    public GameObject BtnContent;
    public GameObject ProgressContent;
    public GameObject FinishContent;

    #endregion

    #region Fields

    [HideInInspector]
    public int index;
    [HideInInspector]
    public GetState getState;

    private int rewardId;
    private int rewardCount;

    #endregion

    #region Public Methods

    public void Init(int index)
    {
        this.index = index;
        int id = index + 1;
        int targetCount = DailyData.Instance.GetTargetCount(id);
        int currentCount = PlayerData.Instance.GetDailyCurrentCount(index);
        rewardId = DailyData.Instance.GetRewardId(id);
        rewardCount = DailyData.Instance.GetRewardCount(id);

        // Every capital N in the description is replaced by the target count.
        descText.text = DailyData.Instance.GetDesc(id).Replace("N", targetCount.ToString());
        progressText.text = currentCount + "/" + targetCount;

        iconSprite.SetSprite(PropData.Instance.GetIconName(rewardId));
        PropQualityType quality = PropData.Instance.GetPropQualityType(rewardId);
        bgSprite.SetSprite("prop_" + quality.ToString().ToLower() + "_bg");
        // Counts of 1000 or more are shown in whole thousands, as AchievementItem shows them.
        int thousands = rewardCount / 1000;
        if (thousands > 0)
        {
            countText.text = thousands + "千";
        }
        else
        {
            countText.text = rewardCount.ToString();
        }

        // A slot state of 1 means claimed. Otherwise the reward becomes claimable once the count
        // reaches the target.
        if (PlayerData.Instance.GetDailyCurrentState(index) == 1)
        {
            getState = GetState.AfterGet;
        }
        else if (currentCount < targetCount)
        {
            getState = GetState.BeforeGet;
        }
        else
        {
            getState = GetState.NowGet;
        }

        BtnContent.SetActive(getState == GetState.NowGet);
        ProgressContent.SetActive(getState == GetState.BeforeGet);
        FinishContent.SetActive(getState == GetState.AfterGet);
    }

    public void GetOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);

        // A prop id converts to PropType by subtracting one.
        PlayerData.Instance.AddPropCount((PropType)(rewardId - 1), rewardCount);
        PlayerData.Instance.SetDailyCurrentState(index, 1);

        // The view refreshes through listeners of this slot index.
        if (GameData.Instance.DailyChangeEvent != null)
        {
            GameData.Instance.DailyChangeEvent(index);
        }
    }

    #endregion
}
