/*
 * Drives whole matches through scripted clicks, frames and trigger events, and checks game state,
 * the on-screen text, saved preferences and the printed analytics and sound log. Match and Turn
 * begin a timed match, the turn starting after the skill window is closed. Goal triggers then feed
 * the score, experience, level and best counters, which are checked both in memory and in
 * PlayerPrefs. Running out of time leads to the ad break, whose end is a stored file-time stamp,
 * and the menu only accepts a new match once that stamp has passed.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using State = GlobalMgr.EnumGameState;
using Win = GUIMgr.showWinState;

public class MatchTests : Play
{
    [Fact]
    public void MatchStartsATimedTurnAndPutsEveryoneBackFacingTheBall()
    {
        Match();
        Assert.Equal(State.EnumGameState_Start_VS_AI, Global.m_GameState);
        // One frame has already run, so the end time is 180 s minus 1/30 s after now, and the
        // clock reads 180 - 0.0333 = 179.97.
        Assert.Equal(Time.time + 180 - 1f / 30, Global.thisGameEndTime, 3);
        Assert.True(Shown("Time:179.97"));
        Assert.True(Shown("0 : 0"));
        Assert.Equal(new Vector3(0, 10, 0), Pos("Ball"));
        // Ninety frames are three seconds at 30 per second, and the skill window is still open
        // then, so positions set by "put" are left alone.
        Do("put Player1 5 0 5", "put RobotB3 9 1 9", "frames 90");
        Assert.Equal(Win.EnumShowWinState_SkillSelect, Gui.m_showWinState);
        Assert.Equal(new Vector3(5, 0, 5), Pos("Player1"));
        Do("frames 95");
        Assert.Equal((-20f, 10f), (Pos("Player1").x, Pos("Player1").z));
        Assert.InRange(Vector3.Distance(new Vector3(0, 1, -40), Pos("RobotB3")), 0, 1.5f);
        Assert.Equal(Vector3.Normalize(new Vector3(20, 0, -10)).x, Find("Player1").transform.forward.x, 3);
        // The click at screen point (100, 200) picks a skill slot before Confirm, and Continue
        // Game closes every window.
        Do("click 100 200", "click Confirm", "click Menu", "click Continue Game");
        Assert.Equal(Win.EnumShowWinState_None, Gui.m_showWinState);
    }

    [Fact]
    public void GoalForSideACountsSavesAndStartsANewTurn()
    {
        // With a saved total of 9 and 2 experience, one goal must give total 10, a match best of 1
        // and experience 3.
        Turn("CntHitIn", "9", "PlayerExp", "2");
        Do("put Ball 3 2 -48", "trigger CubeGoalA Ball enter", "frames 1");
        Assert.True(Shown("1 : 0"));
        Assert.Equal((10, 1, 3), (Global.CntHitIn, Global.CntHitInMax, Global.PlayerExp));
        // The same three numbers must also be written to PlayerPrefs at once, not just held in
        // memory.
        Assert.Equal((10, 1, 3), (PlayerPrefs.GetInt("CntHitIn"), PlayerPrefs.GetInt("CntHitInMax"), PlayerPrefs.GetInt("PlayerExp")));
        Assert.Contains("[analytics] SetCntHitIn {\"CntHitIn\":\"10\"}", Printed);
        Assert.Contains("[sound] CubeGoalA: Goal at volume 0.8", Printed);
        Assert.False(Global.turnStart);
        Assert.Equal(new Vector3(0, 10, 0), Pos("Ball"));
        // After a goal the turn stops, the ball goes back to (0, 10, 0) and the waiting title
        // shows.
        Assert.True(Shown("Waiting Title:Main Force! "));
    }

    [Fact]
    public void GoalPastExpMaxRaisesTheLevelWithBothSounds()
    {
        // At level 23 an experience of 10 plus one goal goes past that level's maximum, so the
        // level rises to 24, experience drops to 0 and the new maximum is 15.
        Turn("PlayerLevel", "23", "PlayerExp", "10");
        Do("trigger CubeGoalA Ball enter");
        Assert.Equal((24, 0, 15), (Global.PlayerLevel, Global.PlayerExp, Global.ExpMax));
        Assert.Equal((24, 0), (PlayerPrefs.GetInt("PlayerLevel"), PlayerPrefs.GetInt("PlayerExp")));
        Assert.Contains("[sound] GameObjectSoundMgr: LevelUp at volume 0.8", Printed);
        Assert.Contains("[sound] Player1: PlayerLevelUp at volume 0.8", Printed);
        // Adding exactly the maximum (0 + 15 = 15) must leave the level unchanged, so only going
        // past it levels up.
        Global.AddPlayerExp(15);
        Assert.Equal(24, Global.PlayerLevel);
    }

    [Fact]
    public void SideBGoalsAndNonBallsGiveNoExperienceAndTheStoredBestNeverFalls()
    {
        Turn("CntHitInMax", "5");
        // Only the ball counts: a side B goal scores 0 : 1 with no experience, a player in goal A
        // scores nothing and a robot in a block is not recorded.
        Do("trigger CubeGoalB Ball enter", "trigger CubeGoalA Player1 enter", "trigger BlockMidLeft RobotA1 enter", "frames 1");
        Assert.True(Shown("0 : 1"));
        Assert.Equal((0, 0), (Global.CntHitIn, Global.PlayerExp));
        Assert.Empty(Global.aryBallInBlock);
        Do("trigger CubeGoalA Ball enter");
        // One goal gives a match best of 1, which is below the stored 5, so the stored best stays
        // 5.
        Assert.Equal((5, 5), (Global.CntHitInMax, PlayerPrefs.GetInt("CntHitInMax")));
    }

    [Fact]
    public void TimeUpStartsTheBreakWithTheResultAndTheMenuOpensAfterIt()
    {
        Returning();
        Global.timeOneGame = 1;
        // File time counts 100 ns ticks, so 10,000,000 is a break of one second, which "sleep 1"
        // later lets pass.
        Global.intervalOneGame = 10000000;
        // Forty frames go beyond the one-second match, so time runs out with the side A goal as
        // the result.
        Do("click Match", "trigger CubeGoalA Ball enter", "frames 40");
        Assert.Equal(State.EnumGameState_Stop_AD_TIME, Global.m_GameState);
        Assert.Contains("[ad] interstitial shown", Printed);
        Assert.True(long.Parse(PlayerPrefs.GetString("nextGameStartTime")) > DateTime.Now.ToFileTimeUtc());
        Assert.Matches(new Regex("^WIN Footballers Are Having a Rest \\^_\\^ 0$"), GUI.drawn.Last().text);
        Do("click Menu");
        Assert.StartsWith("Footballers Are Watching", GUI.drawn.FindLast(d => d.kind == "box").text);
        Do("click Match");
        // During the break the Match button is refused, so the click is not taken.
        Assert.False(GUI.clickTaken);
        Do("sleep 1", "frames 1");
        Assert.Equal(State.EnumGameState_Stop_CanStart, Global.m_GameState);
        Assert.Equal(Win.EnumShowWinState_Menu, Gui.m_showWinState);
        Do("click Match", "frames 40", "sleep 1", "frames 1");
        // Two loads in all: one at start and one more before the second break's ad.
        Assert.Equal(2, Regex.Matches(Printed, "interstitial loaded").Count);
    }

    [Fact]
    public void HudShowsExperienceBarTimeScoreAndTheRemoteTipWhileWaiting()
    {
        Remote("FirebaseRemote_Tips1=Shoot low!");
        Turn("PlayerExp", "5");
        Do("trigger CubeGoalB Ball enter", "frames 1");
        // With 5 of 10 experience the front of the bar is drawn at (0, 710) with width 640 and
        // height 10.
        Assert.Equal(new Rect(0, 710, 640, 10), GUI.drawn.Find(d => d.text == "ExpFrontground").rect);
        Assert.True(Shown(" Level:1　　　　Exp:5/10"));
        Assert.Contains(GUI.drawn, d => d.text.StartsWith("FPS: "));
        Assert.Contains(GUI.drawn, d => d.text.StartsWith("Time:17"));
        Assert.True(Shown("0 : 1"));
        Assert.True(Shown("Waiting Title:Young Fish~~~ Shoot low!"));
    }
}
