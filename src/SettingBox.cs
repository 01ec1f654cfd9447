/*
 * Settings screen for music and sound volume, sensitivity, screen mode and platform links. Init
 * applies the saved volumes to AudioManager and fills the controls. While a volume bar is held,
 * Update applies its value live, and releasing the bar saves it to PlayerData. Sensitivity is kept
 * as an integer in hundredths and saved at each step.
 */
using UnityEngine;
using DG.Tweening;

public class SettingBox : UIBoxBase
{
    public tk2dUIScrollbar musicScrollbar;
    public tk2dUIScrollbar soundScrollbar;
    public EasyFontTextMesh musicText;
    public EasyFontTextMesh soundText;
    public EasyFontTextMesh sensitiveText;
    public Transform btnMode;

    public GameObject goAboutButton;
    public GameObject goMoreButton;

    private int sensitiveValue;
    private bool isScreenMode;

    private bool isMusicDown;
    private bool isSoundDown;
    private bool isSensitiveDown;

    /// <summary>
    /// Knob positions for the mode toggle: left for screen mode, right otherwise.
    /// </summary>
    private Vector3 screenModePos = new Vector3(-18, 0, 0);
    private Vector3 arModePos = new Vector3(18, 0, 0);

    public override void Init()
    {
        base.Init();
        AudioManager.Instance.MusicVolume = PlayerData.Instance.GetMusic();
        AudioManager.Instance.SoundVolume = PlayerData.Instance.GetSound();

        musicScrollbar.Value = PlayerData.Instance.GetMusic();
        soundScrollbar.Value = PlayerData.Instance.GetSound();

        // Saved sensitivity is a fraction shown in hundredths, so 1.25 shows as 125.
        sensitiveValue = Mathf.RoundToInt(PlayerData.Instance.GetSensitive() * 100);
        musicText.text = Mathf.RoundToInt(musicScrollbar.Value * 100) + "%";
        soundText.text = Mathf.RoundToInt(soundScrollbar.Value * 100) + "%";
        sensitiveText.text = sensitiveValue.ToString();

        isScreenMode = PlayerData.Instance.GetScreenMode();
        btnMode.localPosition = isScreenMode ? screenModePos : arModePos;

        goMoreButton.SetActive(PlatformSetting.Instance.ShowMoreGame);
        goAboutButton.SetActive(PlatformSetting.Instance.ShowAboutInfo);

        // With both buttons shown they sit at x = 90 and -90; with only one, it is centred at 0.
        if (PlatformSetting.Instance.ShowMoreGame)
        {
            if (PlatformSetting.Instance.ShowAboutInfo)
            {
                goMoreButton.transform.localPosition = new Vector3(90f, 0f, 0f);
                goAboutButton.transform.localPosition = new Vector3(-90f, 0f, 0f);
            }
            else
            {
                goMoreButton.transform.localPosition = Vector3.zero;
            }
        }

        if(PlatformSetting.Instance.ShowAboutInfo)
        {
            if(PlatformSetting.Instance.ShowMoreGame)
            {
                goMoreButton.transform.localPosition = new Vector3(90f, 0f, 0f);
                goAboutButton.transform.localPosition = new Vector3(-90f, 0f, 0f);
            }
            else
            {
                goAboutButton.transform.localPosition = Vector3.zero;
            }
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Back()
    {
        base.Back();
    }

    public void BackOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        UIManager.Instance.Back();
    }


    private void Update()
    {
        // Live preview only; nothing is saved until the matching release handler runs.
        if (isMusicDown)
        {
            musicText.text = Mathf.RoundToInt(musicScrollbar.Value * 100) + "%";
            AudioManager.Instance.MusicVolume = musicScrollbar.Value;
        }
        if (isSoundDown)
        {
            soundText.text = Mathf.RoundToInt(soundScrollbar.Value * 100) + "%";
            AudioManager.Instance.SoundVolume = soundScrollbar.Value;
        }
    }

    private void MusicOnDown()
    {
        isMusicDown = true;
    }

    private void MusicOnRelease()
    {
        isMusicDown = false;
        musicText.text = Mathf.RoundToInt(musicScrollbar.Value * 100) + "%";
        // On release the value is stored and saved, and the volume is applied again from
        // PlayerData.
        PlayerData.Instance.SetMusic(musicScrollbar.Value);
        PlayerData.Instance.SaveData();
        AudioManager.Instance.MusicVolume = PlayerData.Instance.GetMusic();
    }

    private void SoundOnDown()
    {
        isSoundDown = true;
    }

    private void SoundOnRelease()
    {
        isSoundDown = false;
        soundText.text = Mathf.RoundToInt(soundScrollbar.Value * 100) + "%";
        PlayerData.Instance.SetSound(soundScrollbar.Value);
        PlayerData.Instance.SaveData();
        AudioManager.Instance.SoundVolume = PlayerData.Instance.GetSound();
    }

    /// <summary>
    /// Each step is one hundredth: 125 + 1 = 126 is saved as 1.26. No bounds are applied here.
    /// </summary>
    private void SetSensitive(int deltaCount)
    {
        sensitiveValue += deltaCount;
        sensitiveText.text = sensitiveValue.ToString();
        PlayerData.Instance.SetSensitive(sensitiveValue / 100.0f);
        PlayerData.Instance.SaveData();
    }

    private void AddSensitiveOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        SetSensitive(1);
    }

    private void ReduceSensitiveOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        SetSensitive(-1);
    }

    private void ModeOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.Click);
        // Killing the running tween first makes quick repeated taps start from the knob's current
        // position instead of stacking tweens.
        btnMode.DOKill();
        isScreenMode = !isScreenMode;
        PlayerData.Instance.SetScreenMode(isScreenMode);
        Vector3 endPos = isScreenMode ? screenModePos : arModePos;
        btnMode.DOLocalMove(endPos, 0.15f).SetEase(Ease.OutElastic);
    }

    private void AboutOnClick()
    {
        PlatformSetting.Instance.AboutInfo();
    }

    private void MoreGameOnClick()
    {
        PlatformSetting.Instance.MoreGame();
    }
}
