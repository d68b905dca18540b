/*
 * Drives the game with the host's command lines and checks how the player, ball, walker, aim line
 * and speed-up button respond. xUnit builds a new instance for every test. Each test therefore
 * begins from its own Start, with 20 frames already run and the player standing at height 0.
 */
using UnityEngine;
using Xunit;

/// <summary>Free practice for a new player: a running turn with no robots; the player lands first.</summary>
public class ControlTests : Play
{
    /// <summary>
    /// Read afresh each time, so it follows any turn made since the last read.
    /// </summary>
    Vector3 forward => Find("Player1").transform.forward;
    Color Aim => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<DrawLine>().lineRenderer.startColor;

    public ControlTests()
    {
        Start();
        Do("frames 20");
        Assert.Equal(0, Pos("Player1").y);
    }

    [Fact]
    public void LeftStickMovesAlongTheFacingPastTheDeadZoneAndJumpLifts()
    {
        var start = Pos("Player1");
        // The 0.25 sideways push is expected to fall inside the dead zone, so the 30 frames should
        // move the player 5 units straight along its facing.
        Do("stick JoystickLeft 0.25 1", "frames 30", "stick JoystickLeft 0 0", "frames 1");
        var moved = Pos("Player1") - start;
        Near(5 * forward.x, moved.x);
        Near(5 * forward.z, moved.z);
        // The jump is held for two frames, and the player is expected above 0.3 with the Eye sound
        // printed.
        Do("button ETBtnJump down", "frames 2", "button ETBtnJump up");
        Assert.True(Pos("Player1").y > 0.3f);
        Assert.Contains("[sound] Player1: Eye", Printed);
    }

    [Fact]
    public void NothingMovesWhileTheTurnHasNotStarted()
    {
        // The goal trigger ends the turn, and the ball is put back at the centre. Ten frames of
        // stick and U key must then leave both the player and the ball still.
        Do("trigger CubeGoalB Ball enter", "put Ball 0 2 0");
        var start = Pos("Player1");
        Do("stick JoystickLeft 0 1", "key U down", "frames 10");
        Assert.Equal(start, Pos("Player1"));
        Assert.Equal(Vector3.zero, Velocity("Ball"));
    }

    [Fact]
    public void RightStickTurnsAndTiltsWithinOneToSixtyDegrees()
    {
        float yaw = Find("Player1").transform.localEulerAngles.y;
        Do("stick JoystickRight -1 1", "frames 60");
        // The test expects 100/30 degrees per frame at full stick: 60 frames give 200 degrees to
        // the left. The +360 is added because localEulerAngles lie in 0 to 360.
        Near(yaw - 60 * 100f / 30 + 360, Find("Player1").transform.localEulerAngles.y, 0.1f);
        // 300 is a tilt of -60, the upper limit. 359 below is -1, the other limit, reached with
        // the stick pulled the other way.
        Near(300, Find("Player1").transform.localEulerAngles.x, 0.1f);
        Do("stick JoystickRight 0 -1", "frames 60");
        Near(359, Find("Player1").transform.localEulerAngles.x, 0.1f);
    }

    [Fact]
    public void KeysTurnTheKeyLookObjectAndWalkTheWalker()
    {
        float yaw = Find("Player1").transform.localEulerAngles.y;
        Do("key L down", "key I down", "frames 10");
        Near(yaw + 50, Find("Player1").transform.localEulerAngles.y, 0.1f);
        Near(310, Find("Player1").transform.localEulerAngles.x, 0.1f);
        float z = Pos("Walker").z;
        Do("key W down", "frames 10");
        // W is expected to move the walker 0.02 per frame and set speed 2; S sets direction -2.
        Near(z + 0.2f, Pos("Walker").z, 0.001f);
        Assert.Equal(2, Find("Walker").GetComponent<Animator>().floats["speed"]);
        Do("key W up", "key S down", "frames 1");
        Assert.Equal(-2, Find("Walker").GetComponent<Animator>().floats["direction"]);
    }

    [Fact]
    public void AimLineIsGreenOnTheCameraRayAndRedOnTheNearBallRayAndHitsPushTheBall()
    {
        var p = Pos("Player1");
        // The ball is placed 3 units straight ahead at height 2; before any hit its speed after
        // one frame is about 0.02.
        Do($"put Ball {p.x + 3 * forward.x} 2 {p.z + 3 * forward.z}", "frames 1");
        Assert.Equal(Color.green, Aim);
        Near(0.02f, Velocity("Ball").magnitude);
        Do("key U down", "frames 1", "key U up");
        // A light hit should bring the ball to about 6.04, and the heavy button to about 30.06.
        Near(6.04f, Velocity("Ball").magnitude, 0.05f);
        Do("button ETBtnHitHeavy down", "frames 1", "button ETBtnHitHeavy up");
        Near(30.06f, Velocity("Ball").magnitude, 0.2f);
        // The forward vector turned 45 degrees about the vertical, 4 units out, should give the
        // red line.
        var side = Quaternion.Euler(0, 45, 0) * forward * 4;
        Do($"put Ball {p.x + side.x} 2 {p.z + side.z}", "frames 1");
        Assert.Equal(Color.red, Aim);
        Do("put Ball 0 2 0", "frames 1");
        Assert.Contains("aim line: none", Capture("screen"));
    }

    [Fact]
    public void SpeedUpLastsFiveSecondsAndItsButtonStaysOffForTheTenSecondCooldown()
    {
        var button = Find("ETBtnSpeedup").GetComponent<EasyButton>();
        var start = Pos("Player1");
        Do("button ETBtnSpeedup down", "frames 1", "button ETBtnSpeedup up", "stick JoystickLeft 0 1", "frames 3", "stick JoystickLeft 0 0");
        // Three boosted frames are expected to cover exactly 1 unit.
        Near(1, Vector3.Distance(start, Pos("Player1")));
        Assert.False(button.isActivated);
        Do("button ETBtnSpeedup down");
        Assert.Contains("ETBtnSpeedup takes no touch", Printed);
        // After 150 frames the speed reads 5 but the button is still off; after 300 frames it is
        // on again. These match the five- and ten-second spans in the test's name.
        Do("frames 150");
        Assert.Equal(5, Global.speedPlayer);
        Assert.False(button.isActivated);
        Do("frames 150");
        Assert.True(button.isActivated);
        // The E key is expected to raise speedPlayer to 10 within one frame.
        Do("key E down", "frames 1");
        Assert.Equal(10, Global.speedPlayer);
    }
}
