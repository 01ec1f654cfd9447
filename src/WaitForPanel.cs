/*
 * Shows a modal waiting spinner over the current UI box, then restores that box's input layer and
 * mask when hidden. ShowPanel must run before HidePanel because it records the box to return to.
 */
using UnityEngine;
using DG.Tweening;

public class WaitForPanel : UIBoxBase {

    public static WaitForPanel Instance;

    public Transform arrowTran;

    private UIBoxType preUIBoxType;

    public override void Init()
    {
        base.Init();
        Instance = this;
    }

    public void ShowPanel()
    {
        gameObject.SetActive(true);
        // The menu scene and the game scene use different UI managers, so the current box is read
        // from whichever one applies.
        if (Global.CurrentSceneName.CompareTo("UIScene") == 0)
        {
            preUIBoxType = UIManager.Instance.CurrentUIBoxType;
        }
        else
        {
            preUIBoxType = GameUIManager.Instance.curBoxType;
        }
        EventLayerManager.Instance.SetEventLayer(UIBoxType.WaitForPanel);
        TranslucentUIMaskManager.Instance.Show(UIBoxType.WaitForPanel, 0.4f);

        arrowTran.localEulerAngles = Vector3.zero;
        // One full turn per second, repeating until HidePanel kills the tween.
        arrowTran.DOLocalRotate(new Vector3(0, 0, 360), 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(int.MaxValue,LoopType.Restart);
    }

    public void HidePanel()
    {
        EventLayerManager.Instance.SetEventLayer(preUIBoxType);
        TranslucentUIMaskManager.Instance.Show(preUIBoxType, 0.4f);
        DOTween.Kill(arrowTran);
        gameObject.SetActive(false);
    }
}
