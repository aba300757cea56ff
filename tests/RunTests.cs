/*
 * Tests a run in progress: steering and the tutorial, crystal pickup, circling obstacles and close
 * calls. The tests step the Session and read the car's transform, UI texts, timeScale and
 * MissionManager counters. Timer checks compare against the round time with one second of slack
 * for rounding.
 */
using GlobalVars;
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void DroppedCarSteersWithTheTutorialHintAndTheCameraFollows()
    {
        using var s = new Session();
        s.Do("tap StartButton", "wait 2", "tap DropButton", "wait 1.1");
        Assert.False(Session.Find<Spaceship>() != null);
        Assert.Equal("Hold left or right to steer", s.Text("TutorialText"));
        // The tutorial slows time without stopping it until it is dismissed.
        Assert.InRange(Time.timeScale, 0.01f, 0.99f);
        s.Do("tap TutorialDoneButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(s.Text("TutorialText"));

        Vector3 before = s.Car.transform.forward;
        s.Do("hold RightButton", "wait 0.5", "release RightButton");
        // Holding right for half a second must turn the car by 45 to 75 degrees.
        Assert.InRange(Vector3.Angle(before, s.Car.transform.forward), 45, 75);
        Assert.Equal("LRHide", s.Trigger("ControlButtonsPanel"));
        s.Do("wait 1");
        Assert.True(Vector3.Distance(Session.Find<CamMovement>().transform.position, s.Car.transform.position) < 3);
    }

    [Fact]
    public void CrystalAddsScoreTimeAndCountThenRegrows()
    {
        using var s = new Session();
        s.Drop();
        s.Do("wait 3.5");
        // One crystal gives 25 points and 2 seconds of extra timer.
        Assert.Equal("Score: 25", s.Text("ScoreText"));
        Assert.Equal(1, MissionManager.GetCrystalsCollected());
        Assert.Equal("Crystal +2 Sec", s.Text("UIMessage(Clone)"));
        Assert.InRange(int.Parse(s.Text("TimerText")) - (17 + 3 + 2 - TimeManager.GetRoundTime()), -1, 1);
        // The taken crystal is the one whose collider is disabled; it must come back within 6
        // seconds.
        Crystal taken = System.Array.Find(Object.FindObjectsOfType<Crystal>(), c => !c.GetComponent<Collider>().enabled);
        s.Do("wait 6");
        Assert.True(taken.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void CirclingAnObstacleThenLeavingItGivesCycleAndCloseCall()
    {
        using var s = new Session();
        s.Drop("hold RightButton");
        Assert.Null(s.Text("TutorialText"));
        Assert.Equal(1, Time.timeScale);
        s.Do("wait 2.5");
        // One circle around a column counts for both Column and Any, and it narrows the camera's
        // field of view below 60.
        Assert.Equal(1, MissionManager.GetCycleAround(ObstacleType.Column));
        Assert.Equal(1, MissionManager.GetCycleAround(ObstacleType.Any));
        Assert.Equal("Score: 25", s.Text("ScoreText"));
        Assert.True(Session.Find<Camera>().fieldOfView < 60);

        s.Do("release RightButton", "wait 1.5");
        Assert.Equal(1, MissionManager.GetCloseCallTo(ObstacleType.Column));
        // Leaving the obstacle counts a close call, adds 15 points (25 to 40) and makes the danger
        // panel visible.
        Assert.Equal("Score: 40", s.Text("ScoreText"));
        Assert.True(Session.Find<DangerPanel>().GetComponent<UnityEngine.UI.Image>().color.a > 0);
        Assert.InRange(int.Parse(s.Text("TimerText")) - (17 + 4 + 3 - TimeManager.GetRoundTime()), -1, 1);
    }
}
