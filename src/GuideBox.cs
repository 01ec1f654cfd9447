/*
 * Runs the tutorial overlay in both the menu scene and the game scene. Show(GuideType) places the
 * hand, tip and arrow from GuideData, loops the hand animation, and enables only the click target
 * for that step. Each click handler calls Show with the next step and moves the highlighted widget
 * onto a raised layer and sort order. In the level info box the steps go gun, level, start. During
 * play they go blood, camera, fire, bullet. SimulateBulletOnClick ends the guide by unpausing,
 * hiding and clearing the guide flag in PlayerData.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class GuideBox : UIBoxBase
{
    public static GuideBox Instance;

    public GameObject btnGun;
    public GameObject btnFire;
    public GameObject btnBlood;
    public GameObject btnCamera;

    public GameObject handSprite;
    public GameObject tipSprite;
    public GameObject arrowSprite;

    public EasyFontTextMesh tipText;

    private Vector3 handStartPos;
    private Vector3 handEndPos;

    private bool isCameraMove = false;
    /// <summary>
    /// Sum of the scaled per-frame drag lengths since the last press; CameraOnUp compares it with
    /// 5.
    /// </summary>
    private float moveDistance;
    private Vector3 curMousePos;
    private Vector3 preMousePos;
    private Vector3 deltaValue;

    #region Init

    public override void Init()
    {
        base.Init();

        Instance = this;
    }

    public void Show(GuideType guideType)
    {
        CollectInfoEvent.SendEvent(CollectInfoEventType.Guide, "Step", ((int)guideType).ToString());
        // Stops the looping tween from the previous step, so a new tween does not fight an old one
        // on the same transform.
        handSprite.transform.DOKill();

        int type = (int)guideType;

        bool isHandActive = GuideData.Instance.GetHandState(type);
        bool isTipActive = GuideData.Instance.GetTipState(type);

        handSprite.SetActive(isHandActive);
        tipSprite.SetActive(isTipActive);
        arrowSprite.SetActive(isTipActive);

        tipText.text = GuideData.Instance.GetTipContent(type);

        handStartPos = GuideData.Instance.GetHandPos(type);

        // The camera step shows a swipe of 100 units to the right; every other step shows a short
        // tap motion, 50 right and 30 down.
        if (guideType == GuideType.Game_Camera)
        {
            handEndPos = handStartPos + new Vector3(100, 0, 0);
        }
        else
        {
            handEndPos = handStartPos + new Vector3(50, -30, 0);
        }

        handSprite.transform.localPosition = handStartPos;
        tipSprite.transform.localPosition = GuideData.Instance.GetTipPos(type);

        arrowSprite.transform.localPosition = GuideData.Instance.GetArrowPos(type);
        arrowSprite.transform.localEulerAngles = GuideData.Instance.GetArrowRot(type);

        if (isHandActive)
        {
            // Moves to the end point in one second and back, looping int.MaxValue times, so it
            // keeps running until the next DOKill.
            handSprite.transform.DOLocalMove(handEndPos, 1).SetEase(Ease.Linear).SetLoops(int.MaxValue, LoopType.Yoyo);
        }

        // At most one of these four buttons is enabled, the one that matches this step; other
        // steps enable none.
        btnGun.SetActive(guideType == GuideType.LevelInfoBox_Gun);
        btnFire.SetActive(guideType == GuideType.LevelInfoBox_Level);
        btnBlood.SetActive(guideType == GuideType.Game_Blood);
        btnCamera.SetActive(guideType == GuideType.Game_Camera);

        // The box is shown through the menu UIManager in UIScene and through GameUIManager in any
        // other scene.
        if (Global.CurrentSceneName == "UIScene")
        {
            UIManager.Instance.Show(UIBoxType.GuideBox);
        }
        else
        {
            GameUIManager.Instance.Show(UIBoxType.GuideBox);
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();

        gameObject.SetActive(false);
        EventLayerManager.Instance.SetEventLayer(UIBoxType.GamePlayerUI);
        TranslucentUIMaskManager.Instance.Show(UIBoxType.GamePlayerUI, 0.4f);
    }

    public override void GuideFocus()
    {
        base.GuideFocus();
    }
    #endregion

    #region 按钮点击事件
    private void GunOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        Show(GuideType.LevelInfoBox_Level);

        // Puts the gun panel at sort order 40 and the fire panel at 100, so the fire panel draws
        // in front for the level step.
        Util.ChangeLayer(LevelInfoBox.Instance.gunContentTran, LayerMask.NameToLayer("First"),true);

        Util.ChangeSortLayer(LevelInfoBox.Instance.gunContentTran, 40);
        Util.ChangeSortLayer(LevelInfoBox.Instance.fireContentTran, 100);
    }

    private void FireOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);

        Show(GuideType.LevelInfoBox_Start);

        // Drops the fire panel back to 40 and lifts the start button to the Guide layer at order
        // 100 for the start step.
        Util.ChangeSortLayer(LevelInfoBox.Instance.fireContentTran, 40);
        Util.ChangeLayer(LevelInfoBox.Instance.btnStartTran, LayerMask.NameToLayer("Guide"), true);
        Util.ChangeSortLayer(LevelInfoBox.Instance.btnStartTran, 100);
    }

    private void BloodOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        Show(GuideType.Game_Camera);

        Util.ChangeSortLayer(GamePlayerUI.Instance.playerHpTran, 0);
    }

    private void CameraOnDown()
    {
        // Starts a drag by zeroing the distance and taking the press position as Update's first
        // reference point.
        moveDistance = 0;
        isCameraMove = true;
        preMousePos = Input.mousePosition;
    }

    private void CameraOnUp()
    {
        isCameraMove = false;

        // A press that moved less than 5 in total counts as a tap and leaves the guide on the
        // camera step; the next press starts counting from zero again.
        if (moveDistance < 5)
        {
            return;
        }
        
        Show(GuideType.Game_Fire);
        Util.ChangeLayer(GamePlayerUI.Instance.btnFireTran, LayerMask.NameToLayer("Guide"), true);
        Util.ChangeSortLayer(GamePlayerUI.Instance.btnFireTran, 100);
    }
    #endregion

    void Update()
    {
        if (isCameraMove == false)
        {
            return;
        }

        curMousePos = Input.mousePosition;
        // Scales the pixel delta by frame time and 4. For example, a 100-pixel horizontal move in
        // a 0.02 s frame gives 8, which alone passes the threshold of 5 checked in CameraOnUp.
        deltaValue = (curMousePos - preMousePos) * Time.deltaTime * 4;
        moveDistance += Vector3.Distance(Vector3.zero, deltaValue);

        CameraManager.Instance.SetCameraEulerAngles(new Vector3(-deltaValue.y, deltaValue.x, 0));

        preMousePos = curMousePos;
    }

    #region 模拟开枪和子弹
    public void SimulateFireOnClick()
    {
        Show(GuideType.Game_Bullet);

        // Returns the fire button to the UI layer at order 0 before raising the bullet button in
        // the same way.
        Util.ChangeLayer(GamePlayerUI.Instance.btnFireTran, LayerMask.NameToLayer("UI"),true);
        Util.ChangeSortLayer(GamePlayerUI.Instance.btnFireTran, 0);

        Util.ChangeLayer(GamePlayerUI.Instance.btnBulletTran, LayerMask.NameToLayer("Guide"),true);
        Util.ChangeSortLayer(GamePlayerUI.Instance.btnBulletTran, 100);
    }

    public void SimulateBulletOnClick()
    {
        GameData.Instance.IsPause = false;
        Hide();
        // Clearing the guide state means HomeBox.GuideFocus will no longer start the guide.
        PlayerData.Instance.SetGuideState(false);

        Util.ChangeLayer(GamePlayerUI.Instance.btnBulletTran, LayerMask.NameToLayer("UI"),true);
        Util.ChangeSortLayer(GamePlayerUI.Instance.btnBulletTran, 0);

        bool isNeedShow = AutoGiftChecker.IsShowATypeBag(true);
    }
    #endregion
}
