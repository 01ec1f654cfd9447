/*
 * Drives the level-select panel: three chapter pages of seven level items each, moved sideways by
 * swipe or arrow buttons, with a difficulty drop-down that decides which levels show as unlocked.
 * Init collects the items into levelDict and then sets CurrentSelectChapter, whose setter reads
 * that chapter's unlocked difficulty from PlayerData and redraws the drop-down, the level items
 * and the arrows. Page moves and difficulty picks both end in SetChapterData, which gives each
 * item its chapter, level, difficulty and unlock flag. Gift buttons open a purchase box and log an
 * event, and hide when PlayerData raises the matching change event.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class LevelBox : UIBoxBase
{
    /// <summary>
    /// Static handle to this panel, assigned in Init.
    /// </summary>
    public static LevelBox Instance;

    public tk2dUIDropDownMenu dropDownMenu;
    public DropDownItem dropDownTop;
    public Transform itemContainer;
    public Transform chapterContainer;
    public GameObject dropDownBg;

    public GameObject btnLeft;
    public GameObject btnRight;

    public Transform[] pointArr;
    public Transform curPoint;

    public Transform btnLevelTran;

    public GameObject btnDoubleCoin;
    public GameObject btnNewPlayer;

    private bool isExpanded;
    private Vector3 startPos;
    /// <summary>
    /// Page width in local units: chapter n sits at x = sliceDistance * (1 - n), so chapter 3 is at
    /// -1600.
    /// </summary>
    private float sliceDistance = 800;

    private LevelItem curLevelItem;
    public LevelItem CurLevelItem { get => curLevelItem; set => curLevelItem = value; }

    //持有难度遍历容器
    private Dictionary<int, List<LevelItem>> levelDict = new Dictionary<int, List<LevelItem>>();
    private int currentSelectLevel = 1;
    private int currentSelectDiffculty = 1;

    private int currentSelectChapter = 1;
    /// <summary>
    /// Assigning the chapter is not a plain store, because the setter at once re-reads difficulty
    /// and redraws the page; MoveLeft and MoveRight rely on it for their refresh.
    /// </summary>
    public int CurrentSelectChapter {
        get => currentSelectChapter;
        set {
            currentSelectChapter = value;
            SetChapterDifficultyState();
        }
    }

    public override void Init()
    {
        base.Init();
        Instance = this;

        isExpanded = false;
        dropDownBg.SetActive(isExpanded);

        //初始化章节容器列表
        for (int i = 1; i <= 3; i++)
        {
            // Children are found by name, Chapter1 to Chapter3 each holding LevelItem1 to
            // LevelItem7, so list index j - 1 is level j; a missing child makes Find return null
            // and the next call throw.
            Transform transItem = chapterContainer.Find("Chapter" + i);
            levelDict.Add(i, new List<LevelItem>());

            for (int j=1;j<=7;j++){
                Transform transLevel = transItem.Find("LevelItem" + j);
                LevelItem levelItem = transLevel.GetComponent<LevelItem>();
                levelItem.Init();

                levelDict[i].Add(levelItem);
            }
        }

        // Must come after levelDict is filled, since the setter's SetChapterData indexes levelDict
        // by chapter and would throw KeyNotFoundException on an empty dictionary.
        CurrentSelectChapter = PlayerData.Instance.GetCurrentUnLockChapter();
        currentSelectLevel = PlayerData.Instance.GetCurrentUnLockLevel();

        // Snaps without tweening to the unlocked chapter: the indicator to its point and the
        // container to x = 800 * (1 - chapter), e.g. -800 for chapter 2.
        curPoint.localPosition = pointArr[CurrentSelectChapter - 1].localPosition;
        chapterContainer.localPosition = Vector3.right * sliceDistance * (1 - CurrentSelectChapter);

        PlayerData.Instance.DoubleCoinChangeEvent += DoubleCoinStateChange;
        PlayerData.Instance.NewPlayerChangeEvent += NewPlayerStateChange;

        // Each button starts visible only while its PlayerData flag is false; the change handlers
        // below hide it later.
        btnNewPlayer.SetActive(!PlayerData.Instance.GetNewPlayer());
        btnDoubleCoin.SetActive(!PlayerData.Instance.GetDoubleCoin());
    }

    void SetChapterDifficultyState()
    {
        //打开当前难度进度
        currentSelectDiffculty = PlayerData.Instance.GetChapterUnLockDifficulty(CurrentSelectChapter);

        // Drop-down indices start at 0 while difficulties start at 1, so difficulty 2 selects
        // index 1.
        dropDownMenu.Index = currentSelectDiffculty - 1;
        dropDownTop.SetState(currentSelectDiffculty > 0);

        for (int i = 0; i < itemContainer.childCount; i++)
        {
            Transform itemTran = itemContainer.GetChild(i);
            DropDownItem dropDownItem = itemTran.GetComponent<DropDownItem>();
            // Entries whose Index is below the unlocked difficulty are enabled: with difficulty 2,
            // indices 0 and 1 are on and index 2 is off.
            dropDownItem.SetState(dropDownItem.Index < currentSelectDiffculty);
        }

        //设置章节数据
        SetChapterData();

        // Arrows hide at the ends of the three-chapter range, matching the bounds checked in
        // MoveLeft and MoveRight.
        btnLeft.SetActive(CurrentSelectChapter != 1);
        btnRight.SetActive(CurrentSelectChapter != 3);
    }

    //显示当前章节
    void SetChapterData()
    {
        for (int i = 0; i < levelDict[CurrentSelectChapter].Count; i++)
        {
            LevelItem levelItem = levelDict[CurrentSelectChapter][i];

            // The unlock state is a count of open levels for this chapter and difficulty; with 3,
            // items 0 to 2 (levels 1 to 3) get true and the rest false.
            if (i < PlayerData.Instance.GetUnlockLevelState(CurrentSelectChapter, currentSelectDiffculty))
            {
                levelItem.SetData(CurrentSelectChapter, i + 1, currentSelectDiffculty, true);
            }
            else
            {
                levelItem.SetData(CurrentSelectChapter, i + 1, currentSelectDiffculty, false);
            }
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void CurrentFocusPanel()
    {
        base.CurrentFocusPanel();

        PropertyBox.Instance.Show();
    }

    public override void LossFocus()
    {
        base.LossFocus();
    }

    public override void GuideFocus()
    {
        base.GuideFocus();

        // While the guide runs, the level button is put on the Guide layer with sort order 100;
        // outside the guide each focus adds one to the gift checker's visit count.
        if (PlayerData.Instance.GetGuideState())
        {
            GuideBox.Instance.Show(GuideType.LevelBox_Level);
            Util.ChangeLayer(btnLevelTran, LayerMask.NameToLayer("Guide"), true);
            Util.ChangeSortLayer(btnLevelTran, 100);
        }
        else
        {
            AutoGiftChecker.iEnterLevelBoxTimes++;
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
    public override void Back()
    {
        base.Back();
    }

    /// <summary>
    /// 章节切页
    /// </summary>
    void SliceOnDown()
    {
        startPos = Input.mousePosition;
    }

    void SliceOnUp()
    {
        float offset = Input.mousePosition.x - startPos.x;
        // Drags under 10 pixels count as taps; a rightward drag goes to the previous chapter and a
        // leftward one to the next, e.g. offset 50 calls MoveLeft and -50 calls MoveRight.
        if (Mathf.Abs(offset) >= 10)
        {
            if (offset > 0)
            {
                MoveLeft();
            }
            else
            {
                MoveRight();
            }
        }
    }

    void MoveRight()
    {
        if (CurrentSelectChapter < 3)
        {
            AudioManager.Instance.PlaySound(SoundName.Click);

            // The setter redraws difficulty and level items before the tween starts, so the new
            // page slides in already filled.
            CurrentSelectChapter++;
            //两个page切换距离，第1章为0距离位置，第2章为-sliceDistance
            float value = sliceDistance * (1 - CurrentSelectChapter);
            // Both tweens last 0.4 s; the indicator's OutBack ease overshoots slightly before
            // settling.
            chapterContainer.DOLocalMoveX(value, 0.4f).SetEase(Ease.OutCubic);

            //移动Point
            curPoint.DOLocalMoveX(pointArr[CurrentSelectChapter - 1].localPosition.x, 0.4f).SetEase(Ease.OutBack);
        }
    }

    void MoveLeft()
    {
        // Mirror of MoveRight with the lower bound at chapter 1, so nothing plays on the first
        // page.
        if (CurrentSelectChapter > 1)
        {
            AudioManager.Instance.PlaySound(SoundName.Click);

            CurrentSelectChapter--;
            //两个page切换距离，第1章为0距离位置，第2章为-sliceDistance
            float value = sliceDistance * (1 - CurrentSelectChapter);
            chapterContainer.DOLocalMoveX(value, 0.4f).SetEase(Ease.OutCubic);
            //移动Point
            curPoint.DOLocalMoveX(pointArr[CurrentSelectChapter - 1].localPosition.x, 0.4f).SetEase(Ease.OutBack);
        }
    }

    void LeftOnClick()
    {
        MoveLeft();

        // An open drop-down is closed on a page change: flag and background are reset and the
        // menu's expand handler is called so its list follows.
        if (isExpanded){
            isExpanded = false;
            dropDownBg.SetActive(isExpanded);

            dropDownMenu.ExpandButtonPressed();
        }
    }

    void RightOnClick()
    {
        MoveRight();

        if (isExpanded)
        {
            isExpanded = false;
            dropDownBg.SetActive(isExpanded);

            dropDownMenu.ExpandButtonPressed();
        }
    }
    /// <summary>
    /// 显示当前难度
    /// </summary>
    void DropDownOnDown()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        // Toggles, so a second press closes it; the background follows the flag.
        isExpanded = !isExpanded;
        dropDownBg.SetActive(isExpanded);
    }

    /// <summary>
    /// Drop item点击
    /// </summary>
    public void DropItemOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        isExpanded = !isExpanded;
        dropDownBg.SetActive(isExpanded);

        // Re-picking the current difficulty stops here; otherwise index 2 becomes difficulty 3 and
        // only the level items are redrawn, not the drop-down entries or arrows.
        if (currentSelectDiffculty == dropDownMenu.Index + 1)
        {
            return;
        }
        currentSelectDiffculty = dropDownMenu.Index + 1;


        //设置章节数据
        SetChapterData();
    }

    void DoubleCoinStateChange(bool state)
    {
        // The state argument is ignored: any change event hides the button.
        btnDoubleCoin.SetActive(false);
    }

    void NewPlayerStateChange(bool state)
    {
        btnNewPlayer.SetActive(false);
    }

    void NewPlayerOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        // Each gift handler follows one pattern: click sound, PropNotEnoughBox opened with its
        // PayType, and an Activate gift event tagged "Level" with the current level id.
        PropNotEnoughBox.Instance.Show(PayType.NewPlayer);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_NewPlayer, GiftEventType.Activate, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    void DoubleCoinOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        PropNotEnoughBox.Instance.Show(PayType.DoubleCoin);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_DoubleCoin, GiftEventType.Activate, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    void ThreeStarOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        PropNotEnoughBox.Instance.Show(PayType.ThreeStar);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_ThreeStar, GiftEventType.Activate, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    void FourStarOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        PropNotEnoughBox.Instance.Show(PayType.FourStar);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_FourStar, GiftEventType.Activate, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }

    void FiveStarOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        PropNotEnoughBox.Instance.Show(PayType.FiveStar);

        CollectInfoEvent.SendGiftEvent(CollectInfoEventType.Gift_FiveStar, GiftEventType.Activate, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
    }
}
