/*
 * Starts the game with chosen saved preferences and checks what the menu does with them: the start
 * state for new and returning players, the forced break after a session that did not quit
 * normally, and the windows each button opens. It also checks that a language change rewrites
 * every text field, that the setting sliders clamp their values and take effect in play, and that
 * the title follows the goal total. Each button click is also checked in the printed analytics
 * log.
 */
using System;
using UnityEngine;
using Xunit;
using State = GlobalMgr.EnumGameState;
using Win = GUIMgr.showWinState;

public class MenuTests : Play
{
    [Fact]
    public void NewPlayerStartsInFreePracticeWithAdsLoadingInTheSystemLanguage()
    {
        // The system language is read from LANG, so a Chinese locale must switch every text away
        // from English.
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        Start();
        Assert.Equal(State.EnumGameState_Start_PRACTICE_FREE, Global.m_GameState);
        Assert.Contains("[ad] banner defaultBanner", Printed);
        Assert.Contains("[ad] interstitial loaded", Printed);
        Assert.Contains("lanSetChinese", Printed);
        Assert.NotEqual("Menu", Global.lanUI_Menu);
    }

    [Fact]
    public void ReturningPlayerGetsSavedProgressAndTheMenuOnceTheBreakHasPassed()
    {
        // A saved level marks a returning player, who starts at the menu instead of free practice.
        Start("PlayerLevel", "2", "PlayerExp", "4", "CntHitIn", "12", "CntHitInMax", "3");
        Assert.Equal((2, 4, 12, 3), (Global.PlayerLevel, Global.PlayerExp, Global.CntHitIn, Global.CntHitInMax));
        // At level 2 the skill list holds skills 0 and 1.
        Assert.Equal(new[] { 0, 1 }, Global.listSkill);
        Assert.Equal(State.EnumGameState_Stop_CanStart, Global.m_GameState);
        Assert.Equal(Win.EnumShowWinState_Menu, Gui.m_showWinState);
        Assert.Equal("Menu", Global.lanUI_Menu);
    }

    [Fact]
    public void SessionThatDidNotQuitImposesABreakThatRefusesMatches()
    {
        // LastNormalQuit of 0 means the last session ended without Quit, so a break is imposed and
        // its end stamp lies in the future.
        Start("PlayerLevel", "1", "LastNormalQuit", "0");
        Assert.Equal(State.EnumGameState_Stop_AD_TIME, Global.m_GameState);
        // The flag stays 0 during the break and is only set by a normal quit.
        Assert.Equal(0, PlayerPrefs.GetInt("LastNormalQuit", 1));
        Assert.True(long.Parse(PlayerPrefs.GetString("nextGameStartTime")) > DateTime.Now.ToFileTimeUtc());
    }

    [Fact]
    public void MenuButtonsOpenTheirWindowsAndLogEachClick()
    {
        Returning();
        // Menu toggles: a second click while the menu is open closes it.
        Do("click Menu");
        Assert.Equal(Win.EnumShowWinState_None, Gui.m_showWinState);
        Do("click Menu", "click Local Area Network Battle (Now In Developing...)", "click Return");
        Assert.Equal(Win.EnumShowWinState_None, Gui.m_showWinState);
        Do("click Menu");
        // Each button must open its own window, Return must bring back the menu, and the click
        // must be logged under the lanUI_ name of the button.
        foreach (var (button, window) in new[] { ("Tutorial", Win.EnumShowWinState_Tutorial), ("Practice", Win.EnumShowWinState_Practice),
            ("Language", Win.EnumShowWinState_Language), ("Setting", Win.EnumShowWinState_Setting), ("Infomation", Win.EnumShowWinState_Info) })
        {
            Do("click " + button);
            Assert.Equal(window, Gui.m_showWinState);
            Do("click Return");
            Assert.Equal(Win.EnumShowWinState_Menu, Gui.m_showWinState);
            Assert.Contains("[analytics] lanUI_" + button, Printed);
        }
        // The LAN button, although still in development, is logged as well.
        Assert.Contains("[analytics] lanUI_LAN", Printed);
        long before = DateTime.Now.ToFileTimeUtc();
        // Quit ends the run, so Run returns false, saves the normal-quit flag and moves the next
        // start at least one interval after the click.
        Assert.False(Host.Run("click Quit"));
        Assert.Equal(1, PlayerPrefs.GetInt("LastNormalQuit", 0));
        Assert.True(long.Parse(PlayerPrefs.GetString("nextGameStartTime", "0")) >= before + Global.intervalOneGame);
    }

    [Fact]
    public void LanguageButtonsChangeEveryTextAtOnce()
    {
        Returning();
        Do("click Language", "click 中文(简体)");
        string chinese = Global.lanUI_Menu;
        Assert.NotEqual("Menu", chinese);
        // Skill and mission texts are tables read from the language fields, so they must change
        // with the language as well.
        Assert.Equal(Global.lanSkill3, Global.dicSkillID2Info[3]);
        Assert.Equal(Global.lanMission7, Global.GetMissionTips(7));
        Assert.True(Shown(Global.lanUI_Match));
        // The Language button now carries the Chinese text, so its plain label is used to click
        // it.
        Do("click " + GUI.Plain(Global.lanUI_Language), "click العربية");
        Assert.NotEqual(chinese, Global.lanUI_Menu);
        Assert.NotEqual("Menu", Global.lanUI_Menu);
        Do("click " + GUI.Plain(Global.lanUI_Language), "click English");
        Assert.Equal("Menu", Global.lanUI_Menu);
    }

    [Fact]
    public void SettingSlidersSetVolumesAndSteeringWithinTheirRanges()
    {
        Start();
        // Slider 1 sets other sounds to 0.5, while slider 2 set to 7 ends at 1 and slider 3 set to
        // 10 ends at a sensitivity of 50.
        Do("frames 20", "click Menu", "click Setting", "slide 1 0.5", "slide 2 7", "slide 3 10", "click Return", "click Menu");
        Assert.Equal((0.5f, 1f, 50f), (Global.audioOtherVolume, Global.audioBGMVolume, Global.SteeringSensitivity));
        Assert.Equal(1f, Find("GameObjectSoundMgr").GetComponent<SoundMgr>().m_AudioSourceBGM.volume);
        Do("key U down", "frames 1");
        // The hit sound plays at the other-sounds volume of 0.5, not at the music volume.
        Assert.Contains("[sound] Player1: HitLight at volume 0.5", Printed);
        float yaw = Find("Player1").transform.localEulerAngles.y;
        Do("stick JoystickRight 1 0", "frames 1");
        // A full right stick turns the player by the sensitivity per second: 50 / 30 degrees in
        // one frame.
        Near(yaw + 50f / 30, Find("Player1").transform.localEulerAngles.y);
    }

    [Fact]
    public void InfoWindowShowsBestTotalAndTitle()
    {
        Returning("CntHitIn", "25", "CntHitInMax", "4");
        Do("click Infomation");
        // With a total of 25 and a best of 4, the info window shows both counts and the title
        // Pele!, which is the third title.
        Assert.True(Shown("Achievement : Goal Max : 4"));
        Assert.True(Shown("Achievement : Goal ALL : 25"));
        Assert.True(Shown("Title : Pele!"));
        Do("click Return", "click Language", "click 中文(简体)", "click 信息");
        Assert.True(Shown(Global.lanUI_Title + Global.lanTitle_3));
    }

    [Fact]
    public void TitleFollowsTheHitTotalAtStrictThresholds()
    {
        // A total of 9 gives the first title and exactly 10 gives the second, so each threshold is
        // reached at its own value; 2500 gives the last title.
        Returning("CntHitIn", "9");
        Assert.Equal(Global.lanTitle_1, Gui.strTitle);
        Returning("CntHitIn", "10");
        Assert.Equal(Global.lanTitle_2, Gui.strTitle);
        Returning("CntHitIn", "2500");
        Assert.Equal(Global.lanTitle_9, Gui.strTitle);
    }

    [Fact]
    public void TutorialVideosOpenTheirAddressesAndSkillsVideoReturns()
    {
        Returning();
        // The two video buttons each open an address, and the skills video button only returns to
        // the menu.
        Do("click Tutorial", "click Goal Vedio", "click Tutorial Vedio");
        Assert.Contains("[open url] https://youtu.be/IwKz4zkc8Fs", Printed);
        Assert.Contains("[open url] https://youtu.be/nSQaNELou10", Printed);
        Do("click Skills Vedio Developing");
        Assert.Equal(Win.EnumShowWinState_Menu, Gui.m_showWinState);
    }
}
