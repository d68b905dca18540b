/*
 * Casts each skill from the Q key in free practice and checks what it does to the ball, the player
 * and the objects it spawns, together with how long those objects last and how long the cooldown
 * holds. Cast sets the confirmed skill, places the ball and taps Q for one frame, and frame counts
 * at 30 per second measure every effect time and cooldown. A second class checks the skill window:
 * how many slots it shows, how Confirm sets the skill and the draw button's image, and how a
 * locked skill is refused.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Q skill in free practice for a new player, who has landed at (-20, 0, 10).</summary>
public class SkillTests : Play
{
    public SkillTests()
    {
        Start();
        Do("frames 20");
    }

    /// <summary>
    /// Checks for an object by name among the engine's objects, including spawned clones.
    /// </summary>
    static bool Exists(string name) => Engine.Objects.Any(o => o.name == name);

    /// <summary>
    /// Sets the skill directly, places the ball and then taps Q for one frame.
    /// </summary>
    void Cast(int skill, string ball)
    {
        Global.SkillIdConfirmed = skill;
        Do("put Ball " + ball, "key Q down", "frames 1", "key Q up");
    }

    [Fact]
    public void DrawButtonPullsTheBallWithinRangeAndShowsItsEffectForOneSecond()
    {
        Do("put Ball 0 2 0", "button ETBtnDraw down", "frames 1", "button ETBtnDraw up");
        // The ball at (0, 2, 0) is pulled toward the player at (-20, 0, 10), along (-20, -2, 10)
        // at speed 120.
        var pull = Vector3.Normalize(new Vector3(-20, -2, 10)) * 120;
        Near(pull.x, Velocity("Ball").x);
        Near(pull.z, Velocity("Ball").z);
        Assert.True(Exists("TailYellow(Clone)"));
        // The effect lasts one second, so it is gone after 31 frames.
        Do("frames 31");
        Assert.False(Exists("TailYellow(Clone)"));
    }

    [Fact]
    public void DrawAndTransportOutOfRangeDoNothingButStartTheCooldown()
    {
        // An out-of-range draw does nothing but still starts the cooldown, so the cast right after
        // it is refused.
        Cast(0, "0 2 -40");
        Cast(0, "0 2 0");
        Assert.Equal(Vector3.zero, Velocity("Ball"));
        Do("frames 160");
        Cast(1, "0 2 -40");
        Assert.Equal(new Vector3(-20, 0, 10), Pos("Player1"));
        Do("frames 140");
        // After 140 frames the transport cooldown still holds, and ten frames later it works, so
        // it ends between 140 and 150 frames.
        Cast(1, "-10 2 0");
        Assert.Equal(new Vector3(-20, 0, 10), Pos("Player1"));
        Do("frames 10");
        Cast(1, "-10 2 0");
        // Transport puts the player 1 above and 3 behind the ball (-10, 2, 0), facing +z.
        Close(new Vector3(-10, 3, -3), Pos("Player1"));
        Assert.Equal(new Vector3(0, 0, 1), Find("Player1").transform.forward);
    }

    [Fact]
    public void CooldownIsLongerFromTheSkillsLevelOn()
    {
        // At level 10 the same cooldown outlasts 200 frames but is over by 300.
        Global.PlayerLevel = 10;
        Cast(1, "0 2 -40");
        Do("frames 200");
        Cast(1, "-10 2 0");
        Assert.Equal(new Vector3(-20, 0, 10), Pos("Player1"));
        Do("frames 100");
        Cast(1, "-10 2 0");
        Close(new Vector3(-10, 3, -3), Pos("Player1"));
    }

    [Fact]
    public void FireBombFliesAlongTheCameraAndGoesAfterOneSecond()
    {
        Cast(2, "0 2 0");
        var bomb = GameObject.Find("FireBomb(Clone)");
        // The bomb starts at the player and flies along the camera's forward at speed 100.
        Assert.Equal(Pos("Player1"), bomb.transform.position);
        var camera = GameObject.FindGameObjectWithTag("MainCamera").transform.forward * 100;
        Near(camera.x, bomb.GetComponent<Rigidbody>().velocity.x);
        Near(camera.z, bomb.GetComponent<Rigidbody>().velocity.z);
        Do("frames 31");
        Assert.False(Exists("FireBomb(Clone)"));
    }

    [Fact]
    public void WallAndCageStandFifteenAheadAndGoAfterTheirShowTimes()
    {
        var ahead = Pos("Player1") + Find("Player1").transform.forward * 15;
        Cast(3, "0 2 0");
        // Both spawn 15 units ahead of the player.
        Assert.Equal(ahead, GameObject.Find("SmartWall(Clone)").transform.position);
        Do("frames 150");
        Cast(7, "0 2 0");
        Assert.Equal(ahead, GameObject.Find("Cage(Clone)").transform.position);
        // The cage is gone after 301 frames while the wall remains, and the wall goes after 3150
        // frames more.
        Do("frames 301");
        Assert.False(Exists("Cage(Clone)"));
        Assert.True(Exists("SmartWall(Clone)"));
        Do("frames 3150");
        Assert.False(Exists("SmartWall(Clone)"));
    }

    [Fact]
    public void SkyShotTransportsAboveTheBallAndStrikesItWithinItsRange()
    {
        Cast(4, "0 6 0");
        // Sky shot puts the player 2 above and 3 behind the ball and strikes it at z speed 100 and
        // y speed -100.
        Close(new Vector3(0, 8, -3), Pos("Player1"));
        Near(100, Velocity("Ball").z);
        Near(-100, Velocity("Ball").y);
        Do("frames 150", "put Player1 -20 0 10");
        // With the ball at z -90 skill 4 is out of range and the player stays put, while skill 5
        // reaches it.
        Cast(4, "0 6 -90");
        Assert.Equal(new Vector3(-20, 0, 10), Pos("Player1"));
        Do("frames 150");
        Cast(5, "0 6 -90");
        Close(new Vector3(0, 8, -93), Pos("Player1"));
    }

    [Fact]
    public void GatlingFiresABurstOfTwentyBullets()
    {
        Cast(6, "0 2 0");
        var bullets = new HashSet<GameObject>();
        // Collects every distinct bullet clone seen over 360 frames to count the burst.
        for (int i = 0; i < 360; i++)
        {
            if (GameObject.Find("Bullet(Clone)") is GameObject b) bullets.Add(b);
            Do("frames 1");
        }
        Assert.Equal(20, bullets.Count);
    }
}

public class SkillWindowTests : Play
{
    /// <summary>
    /// Counts the image-only buttons drawn with a rect, which are the skill slots.
    /// </summary>
    static int SkillButtons => GUI.drawn.Count(d => d.kind == "button" && d.rect != null && d.text == "");

    [Fact]
    public void PickShowsTheSkillAndConfirmSetsItAndTheDrawImage()
    {
        Match();
        Do("frames 100");
        // A match offers three skill slots, and the click at (300, 200) picks skill 1.
        Assert.Equal(3, SkillButtons);
        Do("click 300 200");
        Assert.True(Shown(Global.lanSkill1));
        Do("click Confirm");
        Assert.Equal(1, Global.SkillIdConfirmed);
        Assert.Equal("Skill1", Find("ETBtnDraw").GetComponent<EasyButton>().NormalTexture.name);
        Assert.Equal(GUIMgr.showWinState.EnumShowWinState_None, Gui.m_showWinState);
    }

    [Fact]
    public void LockedSkillAsksForALevelAndLeadsBack()
    {
        Match();
        Do("frames 100", "click 500 200", "click Confirm");
        // A locked skill's Confirm click is not taken, and clicking the level-up message returns
        // to the skill window.
        Assert.False(GUI.clickTaken);
        Do("click You Need to Level Up to Use This Skill.");
        Assert.Equal(GUIMgr.showWinState.EnumShowWinState_SkillSelect, Gui.m_showWinState);
        Do("click 500 200", "click Return");
        Assert.Equal(GUIMgr.showWinState.EnumShowWinState_SkillSelect, Gui.m_showWinState);
        // The confirmed skill is left at 0.
        Assert.Equal(0, Global.SkillIdConfirmed);
    }

    [Fact]
    public void LevelCheckLocksUnknownSkills()
    {
        Match("PlayerLevel", "89");
        // Skill 99 is unknown, so even level 89 fails the check.
        Global.SkillIdSelected = 99;
        Assert.False(Global.LevelCheck());
    }
}
