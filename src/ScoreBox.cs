/*
 * Result screen at the end of a level. On a win, Show computes and grants the coin reward and
 * opens the reward card box after a short delay. It also fills the score labels and grade sprite
 * and sets the win or lose styling. The buttons leave through the loading scene to the level list,
 * the home box or a replay of the current level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ScoreBox : UIBoxBase
{
    public tk2dSprite titleSprite;

    public tk2dSprite scoreSprite;

    public tk2dSprite totalGiftSprite;

    public EasyFontTextMesh levelText;

    public EasyFontTextMesh scoreText;

    public EasyFontTextMesh baseGiftText;

    public EasyFontTextMesh attackGiftText;

    public EasyFontTextMesh perfectGiftText;

    public EasyFontTextMesh totalGiftText;

    public EasyFontTextMesh baseGiftDescText;

    public EasyFontTextMesh attackGiftDescText;

    public EasyFontTextMesh perfectGiftDescText;

    public EasyFontTextMesh totalGiftDescText;

    public GameObject BtnRestart;

    private int curLevel;

    private int curChapter;

    private int curDifficulty;

    private int[] coinRange;

    private int baseCoinCount;

    private int attackCoinCount;

    private int perfectCoinCount;

    private int totalCoinCount;

    public override void Init()
    {
        base.Init();
        curLevel = PlayerData.Instance.GetCurrentSelectLevel();
        curChapter = PlayerData.Instance.GetCurrentSelectChapter();
        curDifficulty = PlayerData.Instance.GetCurrentSelectDifficulty();
        // Packs the selection into one id, e.g. difficulty 1, chapter 2 and level 3 give 123. This
        // holds only while chapter and level stay below 10.
        int tempId = curDifficulty * 100 + curChapter * 10 + curLevel;
        coinRange = UILevelData.Instance.GetCoinRange(tempId);
    }

    public override void Show()
    {
        base.Show();
        // GameData is cleared before IsWin, scoreType, AttackCount and PerfectCount are read
        // below.
        GameData.Instance.Clear();
        SetGameState(GameData.Instance.IsWin);
        if (GameData.Instance.IsWin)
        {
            // Random.Range with ints excludes the upper bound, so base coins fall in
            // [coinRange[0], coinRange[1]).
            baseCoinCount = Random.Range(coinRange[0], coinRange[1]);
            // Gives one coin per ten attacks, rounded: 47 gives 5. Mathf.RoundToInt rounds halves
            // to even, so 25 gives 2.
            attackCoinCount = Mathf.RoundToInt(GameData.Instance.AttackCount * 0.1f);
            perfectCoinCount = GameData.Instance.PerfectCount;
            totalCoinCount = baseCoinCount + attackCoinCount + perfectCoinCount;
            // With double coins the grant is twice the total, while the labels below still show
            // the undoubled amounts.
            PlayerData.Instance.AddPropCount(PropType.Coin, PlayerData.Instance.GetDoubleCoin() ? totalCoinCount * 2 : totalCoinCount);
            StartCoroutine("IEShowRewardBox");
        }
        else
        {
            baseCoinCount = 0;
            attackCoinCount = 0;
            perfectCoinCount = 0;
            totalCoinCount = 0;
        }
        scoreSprite.SetSprite("score_" + GameData.Instance.scoreType.ToString());
        levelText.text = "第" + curLevel + "关";
        baseGiftText.text = baseCoinCount.ToString();
        attackGiftText.text = attackCoinCount.ToString();
        perfectGiftText.text = perfectCoinCount.ToString();
        totalGiftText.text = totalCoinCount.ToString();

        //end level
        CollectInfoEvent.SendEvent(CollectInfoEventType.Level_End, new string[] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() });
    }

    IEnumerator IEShowRewardBox()
    {
        // Input is blocked for the delay. RewardManager is initialised before RewardBox.Show,
        // whose cards draw from it.
        EventLayerManager.Instance.SetEventLayer(EventLayer.Nothing);
        yield return new WaitForSeconds(0.2f);
        RewardManager.Instance.Init();
        GameUIManager.Instance.Show(UIBoxType.RewardBox);
    }

    void SetGameState(bool isWin)
    {
        Color outlineColor;
        if (isWin)
        {
            outlineColor = new Color(236f / 255f, 121f / 255f, 90f / 255f, 1f);
        }
        else
        {
            outlineColor = new Color(190f / 255f, 123f / 255f, 255f / 255f);
        }
        titleSprite.SetSprite(isWin ? "text_success" : "text_fail");
        scoreText.OutlineColor = outlineColor;
        levelText.OutlineColor = outlineColor;
        baseGiftDescText.OutlineColor = outlineColor;
        attackGiftDescText.OutlineColor = outlineColor;
        perfectGiftDescText.OutlineColor = outlineColor;
        // The total row appears only on a win, and the restart button only on a loss.
        totalGiftDescText.gameObject.SetActive(isWin);
        totalGiftText.gameObject.SetActive(isWin);
        totalGiftSprite.gameObject.SetActive(isWin);
        BtnRestart.SetActive(!isWin);
    }

    public override void Hide()
    {
        base.Hide();
        this.gameObject.SetActive(false);
    }

    private void ContinueOnClick()
    {
        Global.CurrentSceneName = "UIScene";
        SceneManager.LoadScene("Loading");
        // Set after LoadScene, as in PauseBox, so the UI scene opens on the level box.
        Global.FirstShowBox = UIBoxType.LevelBox;
    }

    private void RestartOnClick()
    {
        int curLevelId = PlayerData.Instance.GetCurrentLevelId();
        // Replay maps the current level id through LevelData to the scene name, which is then
        // loaded via the loading scene.
        int levelId = LevelData.Instance.GetId(curLevelId);
        Global.CurrentSceneName = LevelData.Instance.GetSceneName(levelId);
        SceneManager.LoadScene("Loading");
    }

    private void HomeOnClick()
    {
        Global.CurrentSceneName = "UIScene";
        SceneManager.LoadScene("Loading");
    }
}
