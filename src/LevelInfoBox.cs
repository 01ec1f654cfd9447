/*
 * Fills the info panel for one chosen chapter, difficulty and level, and starts that level.
 * SetData stores the choice, SetLevelInfo reads rewards, recommended guns and the required level
 * from UILevelData, and SetEquipInfo compares each equipped gun's level with that requirement to
 * mark it red or green. PlayerData weapon and gun-part events rerun SetEquipInfo so the marks stay
 * current. StarGameOnClick writes the choice into PlayerData, resolves the scene name through
 * LevelData and loads the Loading scene.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelInfoBox : UIBoxBase
{
    public static LevelInfoBox Instance;

    public Transform btnStartTran;
    public Transform gunContentTran;
    public Transform fireContentTran;
    //设置标题
    public EasyFontTextMesh titleText;
    public EasyFontTextMesh levelText;
    public EasyFontTextMesh difficultText;
    public EasyFontTextMesh recommendLevelText;

    public tk2dSprite levelSprite;

    //奖励物品
    public tk2dSprite[] rewardSpriteArr;
    public tk2dSprite[] rewardBgSpriteArr;

    public tk2dSprite[] commendSpriteArr;
    public EasyFontTextMesh[] commendTextArr;

    public GameObject weaponItem2;
    public GameObject btnAdd;

    public GameObject[] btnGreenArr;
    public GameObject[] btnRedArr;

    public tk2dSprite[] gunSpriteArr;
    public EasyFontTextMesh[] levelTextArr;

    private int recommendLevelValue;
    private List<int> weaponEquipList=new List<int>();

    private int currentSelectDiffculty;
    private int currentSelectChapter;
    private int currentSelectLevel;

    /// <summary>
    /// One flag per equipped slot, true when that gun is below the required level; sized for two
    /// slots.
    /// </summary>
    private bool[] recommendGunState;
    public override void Init()
    {
        base.Init();
        Instance = this;

        PlayerData.Instance.WeaponStateChangeEvent += WeaponStateChange;
        PlayerData.Instance.GunPartsLevelChangeEvent += GunPartsLevelChange;

        recommendGunState = new bool[2];
    }

    public override void GuideFocus()
    {
        base.GuideFocus();
        if (PlayerData.Instance.GetGuideState())
        {
            GuideBox.Instance.Show(GuideType.LevelInfoBox_Gun);
            // During the guide the gun area is put on the Guide layer with sort order 100.
            Util.ChangeLayer(gunContentTran, LayerMask.NameToLayer("Guide"), true);
            Util.ChangeSortLayer(gunContentTran, 100);
        }
    }

    void WeaponStateChange(List<int> weaponEquiList)
    {
        // Both handlers ignore their arguments and redraw every equipped slot from PlayerData.
        SetEquipInfo();
    }

    void GunPartsLevelChange(int gunId,int index,int level)
    {
        SetEquipInfo();
    }

    public override void Show()
    {
        base.Show();
    }

    public void SetData(int chapter,int difficulty,int level)
    {
        // SetLevelInfo has to run before SetEquipInfo, because the latter compares gun levels with
        // the recommendLevelValue that SetLevelInfo sets.
        currentSelectChapter = chapter;
        currentSelectDiffculty = difficulty;
        currentSelectLevel = level;

        //设置当前关卡内容
        SetLevelInfo();
        //设置当前装备
        SetEquipInfo();

        // The preview sprite is named chapter-level, e.g. "2-5" for chapter 2 level 5, so
        // difficulty does not change it.
        levelSprite.SetSprite(chapter + "-" + level);
    }

    private void SetLevelInfo()
    {
        // Packs the choice into one key, difficulty*100 + chapter*10 + level: difficulty 2,
        // chapter 3, level 5 gives 235. Each part must stay below 10 for keys not to overlap.
        int levelKey = currentSelectDiffculty * 100 + currentSelectChapter * 10 + currentSelectLevel;

        //设置章节
        switch (currentSelectChapter)
        {
            // A chapter outside 1 to 3 leaves the title as it was; the difficulty switch below
            // behaves the same.
            case 1:
                titleText.text = "第一章";
                break;
            case 2:
                titleText.text = "第二章";
                break;
            case 3:
                titleText.text = "第三章";
                break;
        }

        levelText.text = "第" + currentSelectLevel + "关";

        switch (currentSelectDiffculty)
        {
            case 1:
                difficultText.text = "难度：普通";
                break;
            case 2:
                difficultText.text = "难度：困难";
                break;
            case 3:
                difficultText.text = "难度：噩梦";
                break;
        }

        // Reward ids pick the icon style: below 4 a full-size icon on the normal background, below
        // 100 a half-size icon on its quality background, and 100 or more the amulet icon with
        // quality taken from the tens digit.
        int[] idArr = UILevelData.Instance.GetRewardPropId(levelKey);
        for (int i = 0; i < idArr.Length; i++)
        {
            if (idArr[i] < 4) {
                rewardSpriteArr[i].scale = Vector3.one;
                rewardSpriteArr[i].SetSprite(PropData.Instance.GetIconName(idArr[i]));

                rewardBgSpriteArr[i].SetSprite("prop_normal_bg");
            }
            else if (idArr[i] < 100) { //显示宝箱或碎片
                rewardSpriteArr[i].scale = Vector3.one * 0.5f;
                rewardSpriteArr[i].SetSprite(PropData.Instance.GetIconName(idArr[i]));
                PropQualityType qualityType = PropData.Instance.GetPropQualityType(idArr[i]);

                rewardBgSpriteArr[i].SetSprite("prop_" + qualityType.ToString().ToLower() + "_bg");
            }
            else
            {
                rewardSpriteArr[i].scale = Vector3.one * 0.5f;
                rewardSpriteArr[i].SetSprite("amulet");

                // Tens digit of the last two digits: id 1234 gives 34, then 3, cast to
                // PropQualityType.
                int quality = idArr[i] % 100 / 10;
                PropQualityType qualityType =(PropQualityType)(quality);
                rewardBgSpriteArr[i].SetSprite("prop_" + qualityType.ToString().ToLower()+"_bg");
            }
        }

        //显示推荐枪械
        int[] gunIdArr = UILevelData.Instance.GetRecommendGunArr(levelKey);
        // The sprite and text arrays are indexed by the returned id count, so they must hold at
        // least as many entries as UILevelData returns.
        for (int i = 0; i < gunIdArr.Length; i++)
        {
            commendSpriteArr[i].SetSprite("gun_" + gunIdArr[i]);
            commendTextArr[i].text = GunData.Instance.GetGunTypeName(gunIdArr[i]);
        }

        //推荐等级
        recommendLevelValue = UILevelData.Instance.GetRecommendFire(levelKey);
        // Kept in a field because SetEquipInfo and its later event-driven reruns compare against
        // it.
        recommendLevelText.text = "关卡所需等级：" + recommendLevelValue;
    }

    public void SetEquipInfo()
    {
        weaponEquipList = PlayerData.Instance.GetWeaponEquip();

        // Slot i shows the i-th equipped gun; a level under the requirement, e.g. 4 against 5,
        // shows red and sets the flag, while an equal or higher level shows green.
        for (int i = 0; i < weaponEquipList.Count; i++)
        {
            int level = PlayerData.Instance.GetGunLevel(weaponEquipList[i]);
            gunSpriteArr[i].SetSprite(GunData.Instance.GetIconName(weaponEquipList[i]));
            levelTextArr[i].text = "目前等级：" + level;

            if (level < recommendLevelValue)
            {
                btnGreenArr[i].SetActive(false);
                btnRedArr[i].SetActive(true);

                levelTextArr[i].FontColorTop = Color.red;
                levelTextArr[i].FontColorBottom = Color.red;

                recommendGunState[i] = true;
            }
            else
            {
                btnGreenArr[i].SetActive(true);
                btnRedArr[i].SetActive(false);

                // Green given as 0 to 255 channel values scaled into Unity's 0 to 1 range.
                levelTextArr[i].FontColorTop = new Color(108 / 255f, 144 / 255f, 26 / 255f);
                levelTextArr[i].FontColorBottom = new Color(108 / 255f, 144 / 255f, 26 / 255f);

                recommendGunState[i] = false;
            }
        }

        // The second slot shows only with two or more guns equipped, and the add button only with
        // fewer than two.
        weaponItem2.SetActive(weaponEquipList.Count > 1);
        btnAdd.SetActive(weaponEquipList.Count < 2);
    }

    public void LeftUpgradeOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        
        // The left and right buttons open UpgradeBox on equipped gun 0 or 1, switching its tab
        // before the box is shown.
        UpgradeBox.Instance.ChangeTab(weaponEquipList[0]);
        UIManager.Instance.Show(UIBoxType.UpgradeBox);
    }

    public void RightUpgradeOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        UpgradeBox.Instance.ChangeTab(weaponEquipList[1]);
        UIManager.Instance.Show(UIBoxType.UpgradeBox);
    }

    public void AddWeaponOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.Show(UIBoxType.WeaponBox);
    }

    public void StarGameOnClick()
    {
        if (PlayerData.Instance.GetGuideState())
        {
            UIManager.Instance.Hide(UIBoxType.GuideBox);
        }

        AudioManager.Instance.PlaySound(SoundName.Click);

        PlayerData.Instance.Clear();

        PlayerData.Instance.SetCurrentSelectLevel(currentSelectLevel);
        PlayerData.Instance.SetCurrentSelectChapter(currentSelectChapter);
        PlayerData.Instance.SetCurrentSelectDifficulty(currentSelectDiffculty);

        StringBuilder levelIndexBuilder = new StringBuilder();
        levelIndexBuilder.Append(currentSelectDiffculty);
        levelIndexBuilder.Append(currentSelectChapter);
        levelIndexBuilder.Append(currentSelectLevel);

        // Builds the same number as levelKey by text: "2" + "3" + "5" parses to 235, which
        // LevelData maps to a level id and then to a scene name.
        int lvIndex = int.Parse(levelIndexBuilder.ToString());
        //获取当前进入关卡及场景ID
        int lvId = LevelData.Instance.GetId(lvIndex);
        Global.CurrentSceneName = LevelData.Instance.GetSceneName(lvId);

        AudioManager.Instance.StopMusic();

        // Unity completes LoadScene on a later frame, so the event calls below still run in this
        // one.
        SceneManager.LoadScene("Loading");

        CollectInfoEvent.SendEvent(CollectInfoEventType.Level_Start, "Level", PlayerData.Instance.GetCurrentSelectDifficulty()+"."+ PlayerData.Instance.GetCurrentSelectChapter() + "." + PlayerData.Instance.GetCurrentSelectLevel());
        // A second event is logged only when the first equipped gun was under the required level,
        // using the flag SetEquipInfo set.
        if (recommendGunState[0])
        {
            CollectInfoEvent.SendEvent(CollectInfoEventType.Level_Down, "Level", PlayerData.Instance.GetCurrentLevelId().ToString());
        }
    }
}
