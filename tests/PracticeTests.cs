/*
 * Covers free practice and the mission sequence, using the set of on-screen controls to show which
 * inputs each mission offers. Free practice plays without robots or experience, and its second
 * goal closes it into the menu. The missions run in a fixed order, each finished by one action and
 * followed by a three-second pause, and the last one leads into a match and saves that the
 * missions are done. A scene class checks where the camera boards sit and that JsGetCsVar can run
 * without a motor.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GlobalMgr.EnumGameState;

public class PracticeTests : Play
{
    /// <summary>
    /// Lists the names of every object whose EasyButton or EasyJoystick is on screen, in engine
    /// order, joined by spaces.
    /// </summary>
    static string Controls => string.Join(" ", Engine.Objects.Where(o =>
        o.GetComponent<EasyButton>() is EasyButton b && b.onScreen || o.GetComponent<EasyJoystick>() is EasyJoystick j && j.onScreen).Select(o => o.name));

    void Missions()
    {
        Returning();
        Do("click Practice", "click Mission");
        Assert.Equal(State.EnumGameState_Start_PRACTICE_MISSION, Global.m_GameState);
    }

    [Fact]
    public void FreePracticeHasNoRobotsGivesNoExperienceAndItsSecondBallOpensTheMenu()
    {
        Start();
        Do("frames 1", "trigger CubeGoalA Ball enter");
        // Free practice runs without robots, and the goal counts only in the goal script, not in
        // the total or the experience.
        Assert.False(Find("RobotA1").activeSelf || Find("RobotB3").activeSelf);
        Assert.Equal((1, 0, 0), (Global.m_GoalScriptA.CntBeHitIn, Global.CntHitIn, Global.PlayerExp));
        Assert.False(Global.turnStart);
        // The second ball into goal A ends free practice and opens the menu.
        Do("trigger CubeGoalA Ball enter");
        Assert.Equal(State.EnumGameState_Stop_CanStart, Global.m_GameState);
        Assert.Equal(GUIMgr.showWinState.EnumShowWinState_Menu, Gui.m_showWinState);
        Do("click Practice", "click Free", "trigger CubeGoalA Ball enter");
        Assert.Equal((State.EnumGameState_Start_PRACTICE_FREE, 1), (Global.m_GameState, Global.m_GoalScriptA.CntBeHitIn));
        Do("click Menu", "click Practice", "click Mission");
        // Starting the missions clears the count that free practice left in goal A.
        Assert.Equal(0, Global.m_GoalScriptA.CntBeHitIn);
    }

    [Fact]
    public void MissionsRunInOrderShowingOnlyTheirControlThenAMatchStarts()
    {
        Missions();
        // Missions 1 to 4 each show only their button, one press finishes them, and 90 frames
        // (three seconds) pass before the next one.
        foreach (var (mission, button) in new[] { (1, "ETBtnHitLight"), (2, "ETBtnHitHeavy"), (3, "ETBtnDraw"), (4, "ETBtnJump") })
        {
            Do("frames 2");
            Assert.Equal(mission, (int)Global.m_EnumMissionState);
            Assert.True(Shown(Global.GetMissionTips(mission)));
            Assert.Equal(button, Controls);
            Do($"button {button} down", "frames 1", $"button {button} up", "frames 1");
            Assert.True(Shown("Finished"));
            Do("frames 90");
        }
        Do("frames 2");
        // After the fourth mission the state goes on to 6, which offers speed-up and both
        // joysticks.
        Assert.Equal(GlobalMgr.EnumMissionState.EnumMissionState_6, Global.m_EnumMissionState);
        Assert.Equal("ETBtnSpeedup JoystickLeft JoystickRight", Controls);
        // The move mission finishes when the player is close enough to the ball: at z 3.4 it does
        // not, at 3.2 it does.
        Do("put Player1 0 0 3.4", "frames 1");
        Assert.False(Shown("Finished"));
        Do("put Player1 0 0 3.2", "frames 1");
        Assert.True(Shown("Finished"));
        Do("frames 92");
        Assert.Equal(GlobalMgr.EnumMissionState.EnumMissionState_7, Global.m_EnumMissionState);
        Assert.Equal(7, Controls.Split(' ').Length);
        // A goal in the last mission starts a match against the robots and saves that the missions
        // are finished.
        Do("trigger CubeGoalA Ball enter", "frames 92");
        Assert.Equal(State.EnumGameState_Start_VS_AI, Global.m_GameState);
        Assert.True(Shown(Global.lanUI_Mission_Complete));
        Assert.Equal(1, PlayerPrefs.GetInt("MissionFinished"));
    }

    [Fact]
    public void OpeningTheMenuStopsTheMissions()
    {
        Missions();
        Do("frames 2", "click Menu");
        Assert.Equal(GlobalMgr.EnumMissionState.EnumMissionState_None, Global.m_EnumMissionState);
        // Opening the menu clears the mission state and hides every control, with the game state
        // left at a match against the robots.
        Assert.Equal(State.EnumGameState_Start_VS_AI, Global.m_GameState);
        Assert.Equal("", Controls);
    }
}

public class SceneTests : Play
{
    [Fact]
    public void BoardsSitAtTheMainCamerasBottomCornersEightUnitsAway()
    {
        Start();
        var camera = GameObject.FindGameObjectWithTag("MainCamera").transform;
        // Both boards are turned into camera space, where z is depth along the view and negative x
        // and y mean left and down.
        var left = Quaternion.Inverse(camera.rotation) * (Pos("BordLeft") - camera.position);
        var right = Quaternion.Inverse(camera.rotation) * (Pos("BordRight") - camera.position);
        Near(8, left.z);
        Near(8, right.z);
        Assert.True(left.x < 0 && left.y < 0 && right.y < 0);
        Near(-left.x, right.x);
    }

    [Fact]
    public void JsGetCsVarFindsTheManagerAndIdlesWithoutAMotor()
    {
        Start();
        var script = Find("Player1").GetComponent<JsGetCsVar>();
        Assert.Same(Global, script.globalMgrScript);
        // Without a motor the script must still get through two frames.
        Assert.Null(script.ScriptCharacterMotor);
        Do("frames 2");
    }
}
