/*
 * Covers the menu side of a run: the loading scene, the home menu's counts, the settings box,
 * bullet recovery and the first-run flow. Tests either start a fresh save directory by hand
 * through GameRunner or use TestGame helpers that skip the tutorial or take a prepared save.
 * TestGame.Restart starts again so that stored settings and counts can be checked. Screens are
 * compared through the text that runner.Show() returns, where each drawn box appears as "[Name]"
 * followed by its fields.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuStartTests
{
    [Fact]
    public void LoadingShowsATipAndCountsToFullThenTheHomeMenuShowsTheSave()
    {
        GameRunner runner = new GameRunner(TestGame.NewSaveDir());
        // After Boot the loading scene is active, so its tip and progress can be read before the
        // menu appears.
        runner.Boot();
        Assert.StartsWith("小提示：", TestGame.Box<LoadingManager>("LoadingManager").tipText.text);

        string progress = null;
        // The progress text is sampled each frame until the scene changes, and the last sample
        // taken while loading must read 100%.
        while (SceneManager.GetActiveScene().name == "Loading")
        {
            progress = TestGame.Box<LoadingManager>("LoadingManager").progressValueText.text;
            EngineLoop.Frame();
        }
        Assert.Equal("100%", progress);

        // This lets the menu scene finish loading before its screen is read.
        runner.RunWhileLoading();
        string screen = runner.Show();
        Assert.Contains("[HomeBox]", screen);
        Assert.Contains("coinCountText: " + PlayerData.Instance.GetPropCount(PropType.Coin), screen);
        Assert.Contains("jewelCountText: " + PlayerData.Instance.GetPropCount(PropType.Jewel), screen);
        Assert.Contains("bulletCountText: " + PlayerData.Instance.GetPropCount(PropType.Bullet), screen);
    }

    [Fact]
    public void SettingsOpensFromHomeAndGoesBackByButtonAndByEscape()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();

        runner.Click("HomeBox", "SettingOnClick");
        Assert.Equal(UIBoxType.SettingBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("[SettingBox]", runner.Show());
        // While settings is open, the home buttons cannot be clicked and the runner throws.
        Assert.Throws<ArgumentException>(() => runner.Click("HomeBox", "SettingOnClick"));

        runner.Click("SettingBox", "BackOnClick");
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.DoesNotContain("[SettingBox]", runner.Show());

        runner.Click("HomeBox", "SettingOnClick");
        // Escape closes settings, and a second Escape on the home menu keeps it there.
        runner.Key(KeyCode.Escape);
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        runner.Key(KeyCode.Escape);
        Assert.Equal(UIBoxType.HomeBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("[HomeBox]", runner.Show());
    }

    [Fact]
    public void SettingsChangeTheVolumesSensitivityAndModeAndKeepThemAtTheNextStart()
    {
        GameRunner runner = TestGame.StartWithoutTutorial();
        runner.Click("HomeBox", "SettingOnClick");

        runner.Click("SettingBox", "MusicOnDown");
        // The drag between the down and release handlers sets the value: 0.3 shows as 30% and sets
        // the music volume at once.
        runner.Drag("musicScrollbar", 0.3f);
        Assert.Equal("30%", TestGame.Box<SettingBox>("SettingBox").musicText.text);
        Assert.Equal(0.3f, AudioManager.Instance.MusicVolume);
        runner.Click("SettingBox", "MusicOnRelease");
        runner.Click("SettingBox", "SoundOnDown");
        runner.Drag("soundScrollbar", 0.75f);
        runner.Click("SettingBox", "SoundOnRelease");
        Assert.Equal("75%", TestGame.Box<SettingBox>("SettingBox").soundText.text);

        // One step up and two steps down leave 49, which is stored as 0.49.
        runner.Click("SettingBox", "AddSensitiveOnClick");
        runner.Click("SettingBox", "ReduceSensitiveOnClick");
        runner.Click("SettingBox", "ReduceSensitiveOnClick");
        Assert.Equal("49", TestGame.Box<SettingBox>("SettingBox").sensitiveText.text);
        runner.Click("SettingBox", "ModeOnClick");
        // The About and More buttons only print which page they would open, so the console is
        // captured to read that output and restored afterwards.
        TextWriter console = Console.Out;
        StringWriter pages = new StringWriter();
        Console.SetOut(pages);
        runner.Click("goAboutButton", "AboutOnClick");
        runner.Click("goMoreButton", "MoreGameOnClick");
        Console.SetOut(console);
        Assert.Contains("would open the About page of YiDong", pages.ToString());
        Assert.Contains("would open the More games page of YiDong", pages.ToString());

        // The restarted game keeps the save, so every value below must come back from storage.
        runner = TestGame.Restart(runner);
        Assert.Equal(0.3f, PlayerData.Instance.GetMusic());
        Assert.Equal(0.75f, AudioManager.Instance.SoundVolume);
        Assert.Equal(0.49f, PlayerData.Instance.GetSensitive());
        // ModeOnClick switched the screen mode, which now reads back as false.
        Assert.False(PlayerData.Instance.GetScreenMode());
        runner.Click("HomeBox", "SettingOnClick");
        Assert.Contains("musicText: 30%", runner.Show());
    }

    [Fact]
    public void BulletsComeBackOverTimeAndFromTheTimeAway()
    {
        long secondTicks = TimeSpan.TicksPerSecond;
        GameRunner runner = TestGame.Start(data =>
        {
            data.SetGuideState(false);
            data.SetPropCount(PropType.Bullet, 100);
            // The last recovery time is set 150 seconds back, so starting the game credits the
            // time away and 100 bullets become 120.
            data.SetBulletRecoverLT(DateTime.Now.Ticks - 150 * secondTicks);
        });
        Assert.Equal(120, PlayerData.Instance.GetPropCount(PropType.Bullet));
        Assert.Contains("bulletCountText: 120", runner.Show());

        // 31*30 frames of play add 10 more bullets.
        runner.Frames(31 * 30);
        Assert.Equal(130, PlayerData.Instance.GetPropCount(PropType.Bullet));
        Assert.Contains("bulletCountText: 130", runner.Show());

        // At 600 bullets, no further bullets come back over 61*30 frames.
        PlayerData.Instance.SetPropCount(PropType.Bullet, 600);
        runner.Frames(61 * 30);
        Assert.Equal(600, PlayerData.Instance.GetPropCount(PropType.Bullet));
    }

    [Fact]
    public void FirstRunOffersTheMonthCardThenShowsTheStartStepOfTheTutorialOverTheHomeMenu()
    {
        GameRunner runner = new GameRunner(TestGame.NewSaveDir());
        // Start on a fresh save shows the month card offer first, with no guide on screen yet.
        runner.Start();
        Assert.Equal(UIBoxType.MonthCardBox, UIManager.Instance.CurrentUIBoxType);
        Assert.DoesNotContain("[GuideBox]", runner.Show());
        runner.Click("btnClose", "CloseOnClick");
        // Closing the offer leaves the month card button on the home menu and hands over to the
        // guide.
        Assert.True(TestGame.Box<HomeBox>("HomeBox").btnBaoYue.activeSelf);

        Assert.Equal(UIBoxType.GuideBox, UIManager.Instance.CurrentUIBoxType);
        Assert.Contains("tipText: " + GuideData.Instance.GetTipContent((int)GuideType.HomeBox_Start), runner.Show());
        // The guide blocks the home buttons, and its start button is moved onto the Guide layer.
        Assert.Throws<ArgumentException>(() => runner.Click("HomeBox", "SettingOnClick"));
        Assert.Equal(LayerMask.NameToLayer("Guide"), GameRunner.Find("btnStartTran").layer);
    }
}
