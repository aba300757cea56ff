/*
 * Tests each way a dropped car can die: timer, obstacle, helicopter and asteroid. Each test
 * scripts a Session with commands and checks the revive panel and the death summary through UI
 * texts, animator triggers and the output text that Do returns. A death leaves s.Car null. Tapping
 * NoThanksButton ends the run, and its output names the killer. Crystal, fuel and mission values
 * are read from the static managers after each step.
 */
using System.IO;
using GlobalVars;
using UnityEngine;
using Xunit;

public class DeathTests
{
    [Fact]
    public void TimerRunningOutKills()
    {
        using var s = new Session();
        s.Drop();
        // Circles on an empty part of the planet.
        s.Car.transform.position = new Vector3(0, -50, 0) + new Vector3(-0.3f, 0.906f, -0.3f).normalized * 50;
        // Holding left keeps the car circling for 21 seconds, longer than the 17-second round
        // timer, so the timer ends the run.
        s.Do("hold LeftButton", "wait 21");
        Assert.Null(s.Car);
        Assert.Equal("Show", s.Trigger("RevivePanel"));
        Assert.Contains("KilledBy=Timer", s.Do("tap NoThanksButton"));
    }

    [Fact]
    public void ObstacleKillsAndAFreshlyRevivedCarIsSpared()
    {
        using var s = new Session();
        s.Drop();
        // On the default drop path the car meets an obstacle within 7 seconds.
        s.Do("wait 7");
        Assert.Null(s.Car);
        Assert.Equal("50", s.Text("ReviveCostText"));

        // Revive costs 50 of the 510 starting crystals, so 460 remain once the car is back after
        // 2.5 seconds.
        s.Do("wait 1", "tap ReviveButton", "wait 2.5");
        Assert.NotNull(s.Car);
        Assert.Equal(460, EconomyManager.GetCrystals());
        Assert.Equal("Hide", s.Trigger("RevivePanel"));

        s.Do("wait 1");
        // Vector3.zero is the top of the planet of radius 50 centred at (0,-50,0), where this test
        // expects an obstacle kill once the revived car is no longer spared; the second revive is
        // then priced at 100.
        s.Car.transform.position = Vector3.zero;
        s.Do("wait 0.1");
        Assert.Null(s.Car);
        Assert.Equal("100", s.Text("ReviveCostText"));
        Assert.Contains("KilledBy=Obstacle", s.Do("tap NoThanksButton"));
    }

    [Fact]
    public void HelicopterHuntsTheCarThatEntersItsRadar()
    {
        using var s = new Session();
        s.Drop();
        Transform heli = Session.Find<Helicopter>().transform;
        // Places the helicopter 18 units ahead of the car and 4 above it, inside the radar range
        // this test relies on.
        heli.position = s.Car.transform.position + s.Car.transform.forward * 18 + s.Car.transform.up * 4;
        s.Do("wait 2");
        Assert.Null(s.Car);
        Assert.Contains("KilledBy=Helicopter", s.Do("tap NoThanksButton"));
    }

    [Fact]
    public void AsteroidsFallFromFiftySecondsAndKillNearby()
    {
        using var s = new Session();
        s.Drop("hold RightButton");
        s.Do("wait 45");
        Assert.Null(Session.Find<Asteroid>());
        // Polls for up to 100 steps of 0.1 s (10 more seconds) until an asteroid exists or the car
        // has died.
        for (int i = 0; i < 100 && Session.Find<Asteroid>() == null && s.Car != null; i++) s.Do("wait 0.1");
        Assert.True(TimeManager.GetRoundTime() > 50);
        if (s.Car != null)
        {
            GameObject rock = MasterPool.Get(PrefabTypes.Asteroid);
            rock.transform.position = s.Car.transform.position + s.Car.transform.up * 8;
            rock.GetComponent<Asteroid>().SpawnAsteroidLandPos();
            s.Do("wait 1");
        }
        Assert.Null(s.Car);
        Assert.Contains("KilledBy=Asteroid", s.Do("tap NoThanksButton"));
    }

    [Fact]
    public void DeathSummaryPaysATenthAndADoneMissionMovesTheLevelOn()
    {
        using var s = new Session();
        MissionManager.SetMissoinNum(2);
        s.Drop();
        s.Do("wait 7");
        // Starting spends one of the eight fuel units and finishing mission 2 adds three, yet the
        // expected value is 8, the full tank.
        Assert.Equal(8, FullPanel.GetFullLeft());
        int score = ScorePanel.GetScore();
        int time = (int)TimeManager.GetRoundTime();
        s.Do("tap NoThanksButton", "wait 2");
        Assert.Equal(score.ToString(), s.Text("DeathScoreText"));
        Assert.Equal("+500", s.Text("DeathMissionText"));
        Assert.Equal((score + time + 500).ToString(), s.Text("DeathTotalText"));
        // Pays a tenth of the total with integer division: with score 25, 7 seconds and 500
        // mission points the total is 532, which adds 53 to make 563.
        Assert.Equal(510 + (score + time + 500) / 10, EconomyManager.GetCrystals());
        Assert.Equal(3, MissionManager.GetMissionNum());
    }

    [Fact]
    public void AgainNeedsFuelAndOkSavesAndGoesBackToTheMenu()
    {
        using var s = new Session();
        s.Drop();
        s.Do("wait 7", "tap NoThanksButton", "wait 1");
        // With no fuel, Again shows a message and spawns no spaceship; with 3, it spawns one and
        // leaves 2.
        FullPanel.SetFullLeft(0);
        s.Do("tap AgainButton");
        Assert.Equal("Out of Fuel", s.Text("ScreenMessage(Clone)"));
        Assert.Null(Session.Find<Spaceship>());

        s.Do("tap OKButton");
        Assert.Equal("Show", s.Trigger("MenuPanel"));
        // The save file name is appended straight to persistentDataPath, with no separator.
        Assert.True(File.Exists(Application.persistentDataPath + "SSFF"));

        FullPanel.SetFullLeft(3);
        s.Do("tap AgainButton");
        Assert.NotNull(Session.Find<Spaceship>());
        Assert.Equal(2, FullPanel.GetFullLeft());
    }
}
