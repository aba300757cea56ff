/*
 * Tests the intro and main menu: scene loading, planet selection and its locks, social links, and
 * starting a run with or without fuel. Each test drives a Session by tapping named buttons and
 * checks the active scene, UI texts, animator triggers and manager state.
 */
using GlobalVars;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void IntroButtonLoadsTheGameMenu()
    {
        using var s = new Session(intro: true);
        Assert.Equal("Intro", Engine.ActiveScene);
        s.Do("tap HeadphonesButton", "wait 0.1");
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.Equal("Play", s.Text("StartButtonText"));
        // A new game starts with 510 crystals.
        Assert.Equal("510", s.Text("CrystalsText"));
    }

    [Fact]
    public void PlanetArrowsLockEgyptUntilMission15AndEndAtComingSoon()
    {
        using var s = new Session();
        s.Do("tap RightArrowButton");
        // Egypt stays locked until mission 15, and the planet after it shows Coming Soon with the
        // right arrow disabled.
        Assert.Equal("Finish Mission 15 to unlock", s.Text("StartButtonText"));
        Assert.False(s.CanTap("StartButton"));
        Assert.Equal(PrefabTypes.EgyptianiPlanet, PlanetManager.CurrentPlanetType());
        s.Do("tap RightArrowButton");
        Assert.Equal("Coming Soon", s.Text("StartButtonText"));
        Assert.False(s.CanTap("RightArrowButton"));

        PlanetManager.SetEgyptStatus(true);
        s.Do("tap LeftArrowButton");
        Assert.Equal("Play", s.Text("StartButtonText"));
        s.Drop();
        Pyramid pyramid = Session.Find<Pyramid>();
        // Puts the car 5 units from the pyramid, turned 180 degrees from it, so that within 0.6 s
        // the pyramid plays its Down trigger and its particles once.
        s.Car.transform.rotation = pyramid.transform.rotation * Quaternion.Euler(0, 180, 0);
        s.Car.transform.position = pyramid.transform.position - pyramid.transform.forward * 5;
        s.Do("wait 0.6");
        Assert.Equal("Down", pyramid.GetComponent<Animator>().lastTrigger);
        Assert.Equal(1, pyramid.GetComponentInChildren<ParticleSystem>().playCount);
    }

    [Fact]
    public void SocialLinksOpenTheirPages()
    {
        using var s = new Session();
        Assert.Contains("OpenURL: https://www.facebook.com/", s.Do("tap FacebookButton"));
        Assert.Contains("OpenURL: https://twitter.com/", s.Do("tap TwitterButton"));
    }

    [Fact]
    public void StartingARunSpendsFuelShowsMissionsAndSpawnsTheShip()
    {
        using var s = new Session();
        s.Do("tap StartButton");
        // Starting spends one of the eight fuel units.
        Assert.Equal(7, FullPanel.GetFullLeft());
        Assert.Equal("Collect 3 Crystals", s.Text("MissionText1"));
        Assert.Equal("Mission: 1", s.Text("TimerText"));
        Assert.True(s.CanTap("DropButton"));
        Assert.NotNull(Session.Find<Spaceship>());
        Assert.Equal("Hide", s.Trigger("MenuPanel"));
    }

    [Fact]
    public void AnEmptyTankOpensTheRefillPanelInstead()
    {
        using var s = new Session();
        FullPanel.SetFullLeft(0);
        s.Do("tap StartButton");
        Assert.Null(Session.Find<Spaceship>());
        Assert.Equal("Show", s.Trigger("RefillPanel"));
        // The empty-tank message may appear as either of the two message prefabs.
        Assert.Equal("Out Of Fuel", s.Text("UIMessage(Clone)") ?? s.Text("ScreenMessage(Clone)"));
    }
}
