/*
 * Starts a match turn, lets three seconds pass so each robot reaches its place, and then moves the
 * ball, fires block and goal triggers and forces collisions. The robots are judged from outside:
 * by position, facing, animator speed, the keeper's target and the velocity they give the ball.
 * Keepers take save positions from the block the ball enters, forwards chase only balls in their
 * own zone, and a robot touching a wall pushes a nearby ball away.
 */
using UnityEngine;
using Xunit;

/// <summary>A match whose turn has started; the robots have had three seconds to reach their places.</summary>
public class RobotTests : Play
{
    public RobotTests()
    {
        Turn();
        Do("frames 90");
    }

    /// <summary>
    /// Drops the height so distances compare only ground positions.
    /// </summary>
    static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

    [Fact]
    public void RobotsWaitAtTheirZonesBestPositionFacingTheBall()
    {
        Assert.InRange(Vector3.Distance(new Vector3(0, 1, 45), Pos("RobotA3")), 0, 1);
        // The keeper of side A faces the centre, so its forward z is near -1.
        Near(-1, Find("RobotA3").transform.forward.z, 0.05f);
        Assert.Equal(0, Find("RobotA3").GetComponentInChildren<Animator>().floats["speed"]);
        Assert.InRange(Vector3.Distance(new Vector3(-10, 1, -10), Pos("RobotB2")), 0, 1);
    }

    [Fact]
    public void ForwardChasesTheBallOnlyInItsZoneAndShootsTowardTheEnemyGoal()
    {
        // A ball at x -15 lies outside the forward's zone, so it must stay at least 7 away.
        Do("put Ball -15 2 0", "frames 30");
        float far = Vector3.Distance(Pos("RobotA1"), Pos("Ball"));
        Assert.InRange(far, 7, 100);
        // RobotB2 is moved away, and once the ball enters the forward's block it runs to the ball
        // at speed 2 and shoots it toward negative z.
        Do("put RobotB2 20 1 -45", "trigger BlockMidLeft Ball enter", "frames 200");
        Assert.InRange(Vector3.Distance(Flat(Pos("RobotA1")), Flat(Pos("Ball"))), 0, 5);
        Assert.Equal(2, Find("RobotA1").GetComponentInChildren<Animator>().floats["speed"]);
        Assert.True(Velocity("Ball").z < -10);
        Assert.InRange(Vector3.Distance(new Vector3(0, 1, 45), Pos("RobotA3")), 0, 1);
    }

    [Fact]
    public void KeeperGoesToItsSavePositionJumpsForAHighBallAndClearsALowOne()
    {
        Do("put Ball 5 6 40", "trigger BlockBRight Ball enter", "frames 2");
        // The keeper's target takes the ball's x and lies 2 beyond the ball's z toward its goal:
        // ball z 40 gives 42, and for side B -40 gives -42.
        Assert.Equal(new Vector3(5, 0, 42), Find("RobotA3").GetComponent<Interaction_Foo>().destPos);
        Do("frames 60");
        // A ball at height 6 makes the keeper jump with an upward velocity of 10.
        Assert.Equal(new Vector3(0, 10, 0), Velocity("RobotA3"));
        Do("put Ball 5 2 40", "frames 3");
        // A low ball is cleared at speed 39 to 80 toward negative z.
        Assert.InRange(Velocity("Ball").magnitude, 39, 80);
        Assert.True(Velocity("Ball").z < 0);
        Do("put Ball -5 2 -40", "trigger BlockALeft Ball enter", "frames 2");
        Assert.Equal(new Vector3(-5, 0, -42), Find("RobotB3").GetComponent<Interaction_Foo>().destPos);
    }

    [Fact]
    public void RobotAtAWallNearTheBallPushesItAway()
    {
        var robot = Pos("RobotA1");
        Do($"put Ball {robot.x + 3} {robot.y} {robot.z}");
        var before = Velocity("Ball");
        Do("collide RobotA1 WallLeft");
        // A ball 3 units away from the robot gets a push of 20 along x when the robot touches the
        // wall.
        Assert.Equal(new Vector3(20, 0, 0), Velocity("Ball") - before);
        Do($"put Ball {robot.x + 6} {robot.y} {robot.z}", "collide RobotA1 WallLeft", "collide RobotA1 Ball");
        // The change stays at that first push, so neither a ball 6 units away nor a direct
        // robot-ball collision adds another.
        Assert.Equal(new Vector3(20, 0, 0), Velocity("Ball") - before);
    }
}
