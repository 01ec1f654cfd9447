/*
 * Shows one achievement slot in a list: title, description, progress bar, up to three reward
 * icons, and the progress, claim-button or finished panel that fits its state. SetId must be
 * called before Init, because Init reads every static value by that id and reads the saved count
 * and finish flag by the slot index. Claiming grants the rewards, then moves the slot to the next
 * level's id or marks it finished. It then raises the change event so listeners can refresh.
 */
using UnityEngine;

public class AchievementItem : MonoBehaviour
{
    #region Components

    public EasyFontTextMesh titleText;
    public EasyFontTextMesh descText;
    public EasyFontTextMesh progressText;
    public Transform[] rewardTranArr;
    public tk2dSprite[] iconSpriteArr;
    public tk2dSprite[] bgSpriteArr;
    public EasyFontTextMesh[] countTextArr;
    public ProgressBarNoMask progressBar;
    public GameObject BtnContent;
    public GameObject RewardContent;
    public GameObject ProgressContent;
    public GameObject FinishContent;

    #endregion

    #region Fields

    public int id;
    public int index;
    public int level;
    private int currentCount;
    private int targetCount;
    private bool isCumulative;
    public GetState getState;

    int[] rewardIdArr;
    int[] rewardCountArr;

    #endregion

    #region Public Methods

    public void SetId(int id)
    {
        this.id = id;
    }

    public void Init(int index)
    {
        this.index = index;
        level = AchievementData.Instance.GetLevel(id);
        targetCount = AchievementData.Instance.GetTargetCount(id);
        currentCount = PlayerData.Instance.GetAchievementCurrentCount(index);
        isCumulative = AchievementData.Instance.GetIsCumulative(id);

        titleText.text = AchievementData.Instance.GetTitle(id);
        // Each capital N in the description text is replaced by the target count.
        descText.text = AchievementData.Instance.GetDesc(id).Replace("N",targetCount.ToString());
        progressText.text = currentCount + "/" + targetCount;
        // The bar is given the remaining fraction: 3 of 10 done passes 0.7.
        progressBar.SetProgress(1f - currentCount * 1f / targetCount);

        rewardIdArr = AchievementData.Instance.GetRewardIdArr(id);
        rewardCountArr = AchievementData.Instance.GetRewardCountArr(id);

        for (int i = 0; i < rewardIdArr.Length; i++)
        {
            rewardTranArr[i].gameObject.SetActive(true);
            iconSpriteArr[i].SetSprite(PropData.Instance.GetIconName(rewardIdArr[i]));
            // Reward ids below 4 use full-size icons; all other ids are drawn at half scale.
            if (rewardIdArr[i] < 4)
            {
                iconSpriteArr[i].scale = Vector3.one;
            }
            else
            {
                iconSpriteArr[i].scale = Vector3.one * 0.5f;
            }
            // Integer division truncates, so 2500 shows as 2 followed by the thousand character,
            // while 999 shows in full.
            int thousands = rewardCountArr[i] / 1000;
            if (thousands > 0)
            {
                countTextArr[i].text = thousands + "千";
            }
            else
            {
                countTextArr[i].text = rewardCountArr[i].ToString();
            }

            PropQualityType quality = PropData.Instance.GetPropQualityType(rewardIdArr[i]);
            bgSpriteArr[i].SetSprite("prop_" + quality.ToString().ToLower() + "_bg");
        }
        // Reward slots after the last reward, up to the third slot, are hidden.
        for (int i = rewardIdArr.Length; i < 3; i++)
        {
            rewardTranArr[i].gameObject.SetActive(false);
        }

        // A set finish flag takes priority over the counts; otherwise, reaching the target makes
        // the reward claimable.
        int finishState = PlayerData.Instance.GetAchievementFinishState(index);
        if (finishState == 1)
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

        SetGetState();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Exactly one of the three panels is shown for each state.
    /// </summary>
    private void SetGetState()
    {
        switch (getState)
        {
            case GetState.BeforeGet:
                BtnContent.SetActive(false);
                FinishContent.SetActive(false);
                ProgressContent.SetActive(true);
                break;
            case GetState.NowGet:
                BtnContent.SetActive(true);
                FinishContent.SetActive(false);
                ProgressContent.SetActive(false);
                break;
            case GetState.AfterGet:
                BtnContent.SetActive(false);
                FinishContent.SetActive(true);
                ProgressContent.SetActive(false);
                break;
        }
    }

    private void GetOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click, 1f);

        for (int i = 0; i < rewardIdArr.Length; i++)
        {
            // Reward ids map to prop types offset by one, so id 1 is the first PropType.
            PlayerData.Instance.AddPropCount((PropType)(rewardIdArr[i] - 1), rewardCountArr[i]);
        }
        // Below level 3 the slot moves to the next consecutive id. A cumulative count is kept, so
        // extra progress carries into the next level's target.
        if (level < 3)
        {
            if (!isCumulative)
            {
                PlayerData.Instance.SetAchievementCurrentCount(index, 0);
            }
            PlayerData.Instance.SetAchievementCurrentId(index, ++id);
        }
        else
        {
            // At the top level the slot keeps its id and is flagged finished, which both Init here
            // and the check manager read as completed.
            PlayerData.Instance.SetAchievementFinishState(index, 1);
        }

        if (GameData.Instance.AchievementChangeEvent != null)
        {
            GameData.Instance.AchievementChangeEvent(index);
        }
    }

    #endregion
}
