/*
 * Tests menu features: pause, the mission list, skipping missions, fuel regeneration and refill,
 * the car menu, daily rewards, settings and persistence. Tests that need a second launch give two
 * Sessions the same data folder, so the second Session loads what the first one saved. Values are
 * set through the static managers, driven by tapping buttons, and checked through UI texts,
 * triggers and the managers' getters.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GlobalVars;
using UnityEngine;
using Xunit;

public class MenuJobsTests
{
    [Fact]
    public void PauseStopsTheCarShowsProgressAndLeadsToSettingsAndMenu()
    {
        using var s = new Session();
        s.Drop();
        s.Do("wait 1", "tap PauseButton");
        Vector3 at = s.Car.transform.position;
        s.Do("wait 1");
        // The car must not move while paused.
        Assert.Equal(at, s.Car.transform.position);
        Assert.Equal("Collect 3 Crystals", s.Text("PauseMissionText1_0"));
        Assert.Equal("%0", s.Text("PauseMissionPercent1_0"));

        s.Do("tap ContinueButton", "wait 1");
        Assert.NotEqual(at, s.Car.transform.position);

        s.Do("tap PauseButton", "tap PauseSettingsButton");
        Assert.True(s.CanTap("SettingsCloseButton"));
        Assert.False(s.CanTap("ContinueButton"));
        s.Do("tap SettingsCloseButton");
        Assert.True(s.CanTap("ContinueButton"));

        s.Do("tap MenuButton", "wait 1");
        Assert.Null(s.Car);
        // Leaving for the menu from pause must restore timeScale to 1 and end the run through the
        // death panel.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Show", s.Trigger("DeathPanel"));
    }

    [Fact]
    public void MissionsAreListedPerLevelGeneratedAfter15AndRewardFuel()
    {
        using var s = new Session();
        // At mission 2 with fuel 3, starting leaves 2, and completing the mission after 6.3 s adds
        // 3 to make 5.
        MissionManager.SetMissoinNum(2);
        FullPanel.SetFullLeft(3);
        s.Drop();
        s.Do("wait 6.3");
        Assert.Equal(5, FullPanel.GetFullLeft());
        Assert.Equal("Mission Compleated +3 Fuel", s.Text("ScreenMessage(Clone)"));

        s.Do("wait 2", "tap NoThanksButton", "wait 2", "tap OKButton");
        // Mission 8's three texts are fixed per level; past mission 15 the missions are generated,
        // and the test only checks that three exist.
        MissionManager.SetMissoinNum(8);
        s.Do("tap StartButton");
        Assert.Equal("Collect 5 Crystals", s.Text("MissionText0"));
        Assert.Equal("Survive 2 Close Calls", s.Text("MissionText1"));
        Assert.Equal("Circle around anything 2 times", s.Text("MissionText2"));

        MissionManager.SetMissoinNum(16);
        Assert.Equal(3, MissionManager.GetCurrentMissions().Count);
    }

    [Fact]
    public void SkippingAMissionCosts250Crystals()
    {
        using var s = new Session();
        // Skipping costs 250 of the 510 starting crystals, leaving 260, and moves the level from 1
        // to 2.
        s.Do("tap StartButton", "tap SkipButton", "tap SkipYesButton");
        Assert.Equal(260, EconomyManager.GetCrystals());
        Assert.Equal(2, MissionManager.GetMissionNum());
        Assert.Equal("Mission: 2", s.Text("TimerText"));
        Assert.Equal("Survive For 7 Sec", s.Text("MissionText1"));

        // 249 crystals is one short of the price, so the skip is refused and the level stays at 2.
        EconomyManager.SetCrystals(249);
        s.Do("tap SkipButton", "tap SkipYesButton");
        Assert.Equal("Sorry, Not Enough Crystals!", s.Text("ScreenMessage(Clone)"));
        Assert.Equal(2, MissionManager.GetMissionNum());
        Assert.True(s.CanTap("DropButton"));
    }

    [Fact]
    public void FuelComesBackWhileAwayAndRefillsFor500Crystals()
    {
        // A unique temporary folder keeps this test's saves apart and is shared by both Sessions.
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        using (var first = new Session(data))
        {
            FullPanel.SetFullLeft(2);
            SaveLoadManager.SaveData();
            first.Do("leave");
            // Backdating lastOpened by 13 minutes, written as a DateTime.ToBinary string, adds two
            // units (2 to 4) at the next launch, with one minute into the next cycle, so the timer
            // reads 4:xx.
            PlayerPrefs.SetString("lastOpened", DateTime.Now.AddMinutes(-13).ToBinary().ToString());
        }
        using var s = new Session(data);
        Assert.Equal(4, FullPanel.GetFullLeft());
        s.Do("wait 0.1");
        Assert.StartsWith("4:", s.Text("FuelTimerText"));
        // Regaining focus must not add the time away a second time.
        Engine.SendToAll("OnApplicationFocus", true);
        Assert.Equal(4, FullPanel.GetFullLeft());

        // Refilling to 8 costs 500, so 510 becomes 10; a second tap finds the tank full.
        s.Do("tap FuelButton", "tap RefillPayButton");
        Assert.Equal(8, FullPanel.GetFullLeft());
        Assert.Equal(10, EconomyManager.GetCrystals());
        s.Do("tap RefillPayButton");
        Assert.Equal("Fuel Tank is Full", s.Text("ScreenMessage(Clone)"));

        // With 1 fuel and only 10 crystals the refill cannot be paid, so the shop opens and fuel
        // stays at 1.
        FullPanel.SetFullLeft(1);
        s.Do("tap RefillPayButton");
        Assert.Equal("Show", s.Trigger("ShopPanel"));
        Assert.Equal(1, FullPanel.GetFullLeft());
    }

    [Fact]
    public void CarMenuBuysWithCrystalsElseOpensTheShopThenSelectsAndPaints()
    {
        using var s = new Session();
        s.Do("tap CarMenuButton", "tap CarRightButton");
        // The second car costs 1000, more than the 510 starting crystals, so buying opens the
        // shop.
        Assert.Equal("1000", s.Text("BuyButtonText"));
        s.Do("tap BuyButton");
        Assert.Equal("Show", s.Trigger("ShopPanel"));

        EconomyManager.SetCrystals(1200);
        s.Do("tap ShopCloseButton", "tap BuyButton");
        // 1200 minus 1000 leaves 200, and the bought car becomes the selected one.
        Assert.Equal(200, EconomyManager.GetCrystals());
        Assert.Equal(PrefabTypes.CarTwo, PlayerManager.GetCarType());
        Assert.Equal("Selected", s.Text("SelectButtonText"));

        s.Do("tap Color3Button");
        // Reads the private CarsMats field by reflection; after Color3Button the second material
        // is expected to use the CarPaint2 texture.
        Assert.Equal("CarPaint2", Session.Find<CarMenuPanel>().GetType().GetField("CarsMats", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(Session.Find<CarMenuPanel>()) is Material[] mats ? mats[1].mainTexture.name : null);
        s.Do("tap CarLeftButton");
        // Moving back to the first car shows Select, but the choice stays CarTwo, which is the car
        // dropped later.
        Assert.Equal("Select", s.Text("SelectButtonText"));
        s.Do("tap CarMenuBackButton", "tap StartButton", "wait 2", "tap DropButton");
        Assert.StartsWith("CarTwo", s.Car.name);
    }

    [Fact]
    public void DailyRewardAtFirstStartThenAfter18HoursForFiveDays()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        using (var first = new Session(data))
        {
            first.Do("tap DailyButton");
            Assert.True(first.CanTap("Day1Button"));
            Assert.Contains("CollectedRewardDay_1", first.Do("tap Day1Button"));
            // The first day's reward adds 50 to the 510 starting crystals.
            Assert.Equal(560, EconomyManager.GetCrystals());
        }
        using (var soon = new Session(data))
        {
            soon.Do("tap DailyButton");
            // A relaunch right after collecting must not offer day 2 yet.
            Assert.False(soon.CanTap("Day2Button"));
        }

        // Each case rewrites the saved reward day and time, then expects the following day to be
        // offered: day 1 after 19 hours gives day 2; day 5 wraps to day 1; a leap-day date and a
        // date a year back give days 3 and 4.
        foreach ((int day, DateTime before) in new[] { (1, DateTime.Now.AddHours(-19)), (5, DateTime.Now.AddHours(-19)),
            (2, new DateTime(2024, 2, 29, 12, 0, 0)), (3, DateTime.Now.AddYears(-1)) })
        {
            var bf = new BinaryFormatter();
            GameData saved;
            using (FileStream file = File.OpenRead(data + "SSFF")) saved = (GameData)bf.Deserialize(file);
            saved.Year = before.Year; saved.Monty = before.Month; saved.Day = before.Day; saved.Houre = before.Hour; saved.rewardNum = day;
            using (FileStream file = File.Create(data + "SSFF")) bf.Serialize(file, saved);

            using var later = new Session(data);
            later.Do("tap DailyButton");
            // day % 5 + 1 maps 1 to 2 and 5 to 1.
            string next = "Day" + (day % 5 + 1) + "Button";
            Assert.True(later.CanTap(next));
            later.Do("tap " + next);
        }
    }

    [Fact]
    public void SettingsVolumesReachMusicEffectsAndSounds()
    {
        using var s = new Session();
        // Volumes set from the slider values must reach the music, fire and effects AudioSources
        // of the run.
        s.Do("tap SettingsButton", "slide MusicSlider 0.5", "slide SFXSlider 0.2", "tap CreditsButton");
        Assert.Equal("Made by the game's team", s.Text("CreditsText"));
        s.Do("tap CreditsCloseButton", "tap SettingsCloseButton", "tap StartButton", "wait 0.1");
        Assert.Equal(0.5f, Session.Find<BackgoundMusic>().GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0.2f, Session.Find<FireSFXController>().GetComponent<AudioSource>().volume, 3);
        EconomyManager.Pay(1);
        Assert.Equal(0.2f, Session.Find<SFXManager>().GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void ProgressIsSavedAndLoadedAtTheNextStart()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        using (var first = new Session(data))
        {
            EconomyManager.SetCrystals(3000);
            // Two right taps reach the third car, which 3000 crystals buy; skipping mission 15
            // unlocks Egypt and moves the level to 16.
            first.Do("tap CarMenuButton", "tap CarRightButton", "tap CarRightButton", "tap BuyButton", "tap CarMenuBackButton");
            MissionManager.SetMissoinNum(15);
            first.Do("tap StartButton", "tap SkipButton", "tap SkipYesButton", "wait 2", "tap DropButton", "wait 1.1", "tap TutorialDoneButton", "wait 7", "tap NoThanksButton", "wait 2", "tap OKButton");
        }
        int crystals = EconomyManager.GetCrystals();
        int best = GPS.GetBestScore();
        using var s = new Session(data);
        Assert.Equal(crystals, EconomyManager.GetCrystals());
        Assert.Equal(16, MissionManager.GetMissionNum());
        Assert.True(PlanetManager.GetEgyptStatus());
        Assert.Equal(PrefabTypes.CarThree, PlayerManager.GetCarType());
        // The first and the bought third car are unlocked, and one fuel unit was spent from 8.
        Assert.Equal(new[] { true, false, true, false }, CarMenuPanel.GetCarsUnlocked());
        Assert.Equal(7, FullPanel.GetFullLeft());
        Assert.Equal(best, GPS.GetBestScore());
        Assert.True(best > 0);
    }
}
