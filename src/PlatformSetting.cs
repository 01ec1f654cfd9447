using System;
using UnityEngine;

/// <summary>
/// The platform's settings: the pay version of the save, whether the finger guide plays, and which
/// setting buttons show. About and More games open pages outside the game; here they log what they
/// would open.
/// </summary>
public class PlatformSetting : MonoSingletonBase<PlatformSetting>
{
    public PayVersionItemType PayVersionType;

    public bool PlayFingerGuide;

    public bool ShowAboutInfo;

    public bool ShowMoreGame;

    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
        PayVersionType = (PayVersionItemType)Enum.Parse(typeof(PayVersionItemType), SingletonBase<PlayerData>.Instance.GetPayVersionType());
        PlayFingerGuide = PlayerData.Instance.GetPlayFingerGuideState();
        ShowAboutInfo = true;
        ShowMoreGame = PayVersionType != PayVersionItemType.ShenHe;
    }

    public void AboutInfo()
    {
        Debug.Log("PlatformSetting: would open the About page of " + PlayerData.Instance.GetPlatformType());
    }

    public void MoreGame()
    {
        Debug.Log("PlatformSetting: would open the More games page of " + PlayerData.Instance.GetPlatformType());
    }
}
