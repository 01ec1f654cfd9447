/*
 * Spawns eight UI boxes from the "GameBoxPool" spawn pool, one per frame, and shows or hides them
 * by UIBoxType. curBoxType holds the box shown last: Show stores the old value in the target box's
 * preBoxType before replacing it, and Hide copies that preBoxType back, so hiding returns to
 * whatever was current when the box opened. Init must run first, and Show or Hide on a box expects
 * the loading coroutine to have spawned that box already. On quit, player data is cleared and then
 * saved.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GameUIManager : MonoSingletonBase<GameUIManager> 
{
    /// <summary>
    /// Set once in Init; every box below is spawned from it.
    /// </summary>
    private SpawnPool gameBoxPool;

    private Transform gamePlayerUITran;
    private Transform pauseBoxTran;
    private Transform scoreBoxTran;
    private Transform rebornBoxTran;
    private Transform rewardBoxTran;
    private Transform giftBoxTran;
    private Transform guideBoxTran;
    private Transform waitForPanelTran;

    private UIBoxBase gamePlayerUI;
    private UIBoxBase pauseBox;
    private UIBoxBase scoreBox;
    private UIBoxBase rebornBox;
    private UIBoxBase rewardBox;
    private UIBoxBase giftBox;
    private UIBoxBase guideBox;
    private UIBoxBase waitForPanel;

    public UIBoxType curBoxType;

    public override void Init()
    {
        // Throws if no pool named "GameBoxPool" has been registered with PoolManager.
        gameBoxPool = PoolManager.Pools["GameBoxPool"];

        // Boxes spawn over several frames, so their fields are still null when Init returns.
        StartCoroutine("IELoadBox");

        // Runs immediately, before any box has been spawned by the coroutine.
        EventLayerManager.Instance.Init();
    }

    private IEnumerator IELoadBox()
    {
        gamePlayerUITran = gameBoxPool.Spawn("GamePlayerUI");
        gamePlayerUI = gamePlayerUITran.GetComponent<UIBoxBase>();
        // Each box is deactivated before its own Init runs, so it stays hidden until Show is
        // called.
        gamePlayerUITran.gameObject.SetActive(false);
        gamePlayerUI.Init();

        // Waiting a frame between boxes spreads the spawn and Init cost over eight frames instead
        // of one.
        yield return new WaitForEndOfFrame();

        pauseBoxTran = gameBoxPool.Spawn("PauseBox");
        pauseBox = pauseBoxTran.GetComponent<UIBoxBase>();
        pauseBoxTran.gameObject.SetActive(false);
        pauseBox.Init();

        yield return new WaitForEndOfFrame();

        scoreBoxTran = gameBoxPool.Spawn("ScoreBox");
        scoreBox = scoreBoxTran.GetComponent<UIBoxBase>();
        scoreBoxTran.gameObject.SetActive(false);
        scoreBox.Init();

        yield return new WaitForEndOfFrame();

        rebornBoxTran = gameBoxPool.Spawn("RebornBox");
        rebornBox = rebornBoxTran.GetComponent<UIBoxBase>();
        rebornBoxTran.gameObject.SetActive(false);
        rebornBox.Init();

        yield return new WaitForEndOfFrame();

        rewardBoxTran = gameBoxPool.Spawn("RewardBox");
        rewardBox = rewardBoxTran.GetComponent<UIBoxBase>();
        rewardBoxTran.gameObject.SetActive(false);
        rewardBox.Init();

        yield return new WaitForEndOfFrame();

        // This box is spawned from the "PropNotEnoughBox" prefab and answers to
        // UIBoxType.PropNotEnoughBox.
        giftBoxTran = gameBoxPool.Spawn("PropNotEnoughBox");
        giftBox = giftBoxTran.GetComponent<UIBoxBase>();
        giftBoxTran.gameObject.SetActive(false);
        giftBox.Init();

        yield return new WaitForEndOfFrame();

        guideBoxTran = gameBoxPool.Spawn("GuideBox");
        guideBox = guideBoxTran.GetComponent<UIBoxBase>();
        guideBoxTran.gameObject.SetActive(false);
        guideBox.Init();

        yield return new WaitForEndOfFrame();

        waitForPanelTran = gameBoxPool.Spawn("WaitForPanel");
        waitForPanel = waitForPanelTran.GetComponent<UIBoxBase>();
        waitForPanelTran.gameObject.SetActive(false);
        waitForPanel.Init();
    }

    public void Show(UIBoxType boxType)
    {
        // Event layer and mask change for any boxType, including one with no case in the switch
        // below.
        EventLayerManager.Instance.SetEventLayer(boxType);
        TranslucentUIMaskManager.Instance.Show(boxType, 0.4f);

        // Example: with curBoxType GamePlayerUI, Show(PauseBox) sets pauseBox.preBoxType to
        // GamePlayerUI and curBoxType becomes PauseBox.
        switch (boxType)
        {
            case UIBoxType.GamePlayerUI:
                gamePlayerUI.preBoxType = curBoxType;
                gamePlayerUI.Show();
                break;
            case UIBoxType.PauseBox:
                pauseBox.preBoxType = curBoxType;
                pauseBox.Show();
                break;
            case UIBoxType.ScoreBox:
                scoreBox.preBoxType = curBoxType;
                scoreBox.Show();
                break;
            case UIBoxType.RebornBox:
                rebornBox.preBoxType = curBoxType;
                rebornBox.Show();
                break;
            case UIBoxType.RewardBox:
                rewardBox.preBoxType = curBoxType;
                rewardBox.Show();
                break;
            case UIBoxType.PropNotEnoughBox:
                giftBox.preBoxType = curBoxType;
                giftBox.Show();
                break;
            case UIBoxType.GuideBox:
                guideBox.preBoxType = curBoxType;
                guideBox.Show();
                break;
            case UIBoxType.WaitForPanel:
                waitForPanel.preBoxType = curBoxType;
                waitForPanel.Show();
                break;
        }

        // Assigned after the switch so the box above captured the previous value first; this also
        // runs when no case matched.
        curBoxType = boxType;
    }

    /// <summary>
    /// Only restores curBoxType and hides the box; event layer and mask are left as they are.
    /// </summary>
    public void Hide(UIBoxType boxType)
    {
        // Restores from the hidden box's own preBoxType whether or not that box is current; an
        // unmatched boxType changes nothing.
        switch (boxType)
        {
            case UIBoxType.GamePlayerUI:
                curBoxType = gamePlayerUI.preBoxType;
                gamePlayerUI.Hide();
                break;
            case UIBoxType.PauseBox:
                curBoxType = pauseBox.preBoxType;
                pauseBox.Hide();
                break;
            case UIBoxType.ScoreBox:
                curBoxType = scoreBox.preBoxType;
                scoreBox.Hide();
                break;
            case UIBoxType.RebornBox:
                curBoxType = rebornBox.preBoxType;
                rebornBox.Hide();
                break;
            case UIBoxType.RewardBox:
                curBoxType = rewardBox.preBoxType;
                rewardBox.Hide();
                break;
            case UIBoxType.PropNotEnoughBox:
                curBoxType = giftBox.preBoxType;
                giftBox.Hide();
                break;
            case UIBoxType.GuideBox:
                curBoxType = guideBox.preBoxType;
                guideBox.Hide();
                break;
            case UIBoxType.WaitForPanel:
                curBoxType = waitForPanel.preBoxType;
                waitForPanel.Hide();
                break;
        }
    }

    private void OnApplicationQuit()
    {
        // Clear runs before SaveData, so what gets saved is the state left after Clear.
        PlayerData.Instance.Clear();
        PlayerData.Instance.SaveData();
    }
}
