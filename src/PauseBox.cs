/*
 * Pause menu box. Resume clears the pause flag and brings back the HUD. Home resets the game data
 * and returns to the UI scene through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseBox : UIBoxBase
{
    public override void Init()
    {
        base.Init();
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
        this.gameObject.SetActive(false);
    }

    private void HomeOnClick()
    {
        GameData.Instance.Clear();
        Global.CurrentSceneName = "UIScene";
        SceneManager.LoadScene("Loading");
        // Set after LoadScene, which loads on a later frame, so the value is in place before the
        // new scene starts.
        Global.FirstShowBox = UIBoxType.HomeBox;
        //end level
        CollectInfoEvent.SendEvent(CollectInfoEventType.Level_End, new string[] { "Level", PlayerData.Instance.GetCurrentLevelId().ToString() });
    }

    private void ResumeOnClick()
    {
        GameData.Instance.IsPause = false;
        GameUIManager.Instance.Hide(UIBoxType.PauseBox);
        GameUIManager.Instance.Show(UIBoxType.GamePlayerUI);
    }
}
