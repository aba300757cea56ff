using System.Collections.Generic;
using System.Linq;
using GlobalVars;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The two scenes of the game as Unity's editor would hold them: the intro and "Game" with every
/// manager, panel, the camera rig and the prefabs MasterPool hands out. The planet has radius 50
/// around (0,-50,0); a car dropped at once meets a crystal and a spiky ball within seconds.
/// </summary>
public static class Scenes
{
    /// <summary>The steering buttons, pressed and let go rather than tapped.</summary>
    public static readonly Dictionary<string, System.Action<bool>> Holds = new Dictionary<string, System.Action<bool>>();

    public static void Register()
    {
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("Game", Game);
    }

    static void Intro()
    {
        GameObject canvas = Ui("Canvas", null);
        HeadphonesPanel panel = Ui("HeadphonesPanel", canvas.transform, typeof(HeadphonesPanel)).GetComponent<HeadphonesPanel>();
        Txt("HeadphonesText", panel.transform, "Use headphones for the best experience");
        Btn("HeadphonesButton", panel.transform, panel.GameScene, "OK");
    }

    static void Game()
    {
        Holds.Clear();
        GameObject managers = Obj("Managers", null);
        MasterPool pool = Comp<MasterPool>(Obj("MasterPool", managers.transform));
        GameObject mhPrefab = Prefab("MeshsHandler", typeof(MeshesHandeler), typeof(MeshFilter));
        Comp<MeshesHandlerManager>(Obj("MeshesHandlerManager", managers.transform), "MeshsHandlerPrefab", mhPrefab);

        // The ship comes in beside the column on the planet's top and drops the car heading along +z: a
        // crystal, a column, then a helicopter coming the other way lie on that great circle.
        GameObject planets = Obj("PlanetManager", managers.transform);
        Place(Obj("HelicopterSpawn1", planets.transform), OnPath(200), 1, -Heading(200));
        Place(Obj("HelicopterSpawn2", planets.transform), new Vector3(0.55f, 0.85f, 0), 1, Vector3.forward);
        Place(Obj("SpikySpawn1", planets.transform), OnPath(80), 0, Heading(80));
        Place(Obj("SpikySpawn2", planets.transform), new Vector3(-1, -1, 0), 0, Vector3.forward);
        Place(Obj("SpikySpawn3", planets.transform), new Vector3(1, 0, -1), 0, new Vector3(1, 0, 1));
        Place(Obj("SpikySpawn4", planets.transform), new Vector3(-1, 0.3f, -1), 0, new Vector3(1, 0, -1));
        Comp<PlanetManager>(planets, "BlueSky", new Material { name = "BlueSky" }, "PurpleSky", new Material { name = "PurpleSky" });

        GameObject players = Obj("PlayerManager", managers.transform, typeof(PlayerManager));
        Obj("ShipSpawn", players.transform).transform.position = new Vector3(-4.8f, 4, -8);

        foreach (System.Type t in new[] { typeof(EventsClass), typeof(MissionManager), typeof(TimeManager), typeof(AdsManager), typeof(IAPManager),
            typeof(AnalysisManager), typeof(GPS), typeof(SaveLoadManager), typeof(RewardManager), typeof(EconomyManager), typeof(NotificationManager) })
        {
            Obj(t.Name, managers.transform, t);
        }
        Comp<SFXManager>(Obj("SFXManager", managers.transform, typeof(AudioSource)), "Clips", Enumerable.Range(0, 4).Select(i => new AudioClip { name = ((SFXtype)i).ToString() }).ToArray());
        Obj("AsteroidsManager", managers.transform, typeof(AsteroidsManager)).transform.position = new Vector3(0, 20, 0);
        Obj("GifManager", managers.transform, typeof(Moments.Recorder), typeof(GifManager));
        Obj("Music", managers.transform, typeof(AudioSource), typeof(BackgoundMusic));
        Obj("FireSFX", managers.transform, typeof(AudioSource), typeof(FireSFXController));

        GameObject rig = Obj("CameraRig", null);
        rig.transform.position = new Vector3(0, 12, -12);
        GameObject shake = Obj("CamShake", rig.transform, typeof(CamShake));
        Camera gameCam = Obj("Main Camera", shake.transform, typeof(Camera)).GetComponent<Camera>();
        Comp<CamMovement>(rig, "FVLerpSpeed", 3f);
        GameObject carMenuCam = Inactive(Obj("CarMenuCam", null, typeof(Camera)));

        Canvas(gameCam, carMenuCam);

        Set(pool, "Prefabs", Prefabs());
    }

    static readonly Vector3 PlanetCenter = new Vector3(0, -50, 0);
    static readonly Vector3 DropUp = new Vector3(-4.8f, 50, 0).normalized;
    static readonly Vector3 DropHeading = Vector3.ProjectOnPlane(Vector3.forward, DropUp).normalized;

    /// <summary>The planet's up at alpha degrees along the great circle the dropped car drives.</summary>
    static Vector3 OnPath(float alpha) => Quaternion.AngleAxis(alpha, Vector3.Cross(DropUp, DropHeading)) * DropUp;

    static Vector3 Heading(float alpha) => Quaternion.AngleAxis(alpha, Vector3.Cross(DropUp, DropHeading)) * DropHeading;

    /// <summary>Puts an object at height above the planet where its up points, facing along the surface.</summary>
    static void Place(GameObject go, Vector3 up, float height, Vector3 heading)
    {
        up = up.normalized;
        go.transform.position = PlanetCenter + up * (50 + height);
        go.transform.rotation = Quaternion.LookRotation(Vector3.ProjectOnPlane(heading, up), up);
    }

    static GameObject Prefab(string name, params System.Type[] types) => Engine.MakePrefab(Obj(name, null, types));

    static List<MasterPool.PoolPrefab> Prefabs()
    {
        var list = new List<MasterPool.PoolPrefab>();
        void Add(PrefabTypes type, GameObject prefab) => list.Add(new MasterPool.PoolPrefab { Type = type, Prefab = prefab });

        foreach (PrefabTypes planet in new[] { PrefabTypes.MayaPlanet, PrefabTypes.EgyptianiPlanet, PrefabTypes.ComingSoonPlanet })
        {
            GameObject p = Prefab(planet.ToString(), typeof(PlanetGravity));
            Mesh(p);
            Add(planet, p);
        }

        GameObject spiky = Obstacle("SpikyBall", ObstacleType.SpikyBall, 1.5f);
        spiky.AddComponent<Rigidbody>();
        Comp<Move>(spiky, "speed", 2f);
        Add(PrefabTypes.SpikyBall, spiky);

        GameObject pyramid = Obstacle("Pyramid", ObstacleType.SpikyBall, 0);
        Zone(pyramid, 12);
        Zone(Obj("PyramidBody", pyramid.transform), 3).gameObject.tag = "Obstacle";
        ParticleSystem dust = Obj("Dust", pyramid.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        pyramid.AddComponent<Animator>().AddEvent("Down", "HitGround", 0.5f);
        Comp<Pyramid>(pyramid, "dust", dust);
        Add(PrefabTypes.Pyramid, pyramid);

        Add(PrefabTypes.DartTurretMaya, Obstacle("DartTurretMaya", ObstacleType.DartLauncher, 1.5f));
        Add(PrefabTypes.DartTurretEgypt, Obstacle("DartTurretEgypt", ObstacleType.DartLauncher, 1.5f));
        Add(PrefabTypes.ColumeHolderMaya, Obstacle("ColumeHolderMaya", ObstacleType.Column, 2));
        Add(PrefabTypes.ColumeHolderEygpt, Obstacle("ColumeHolderEygpt", ObstacleType.Column, 2));

        foreach (PrefabTypes type in new[] { PrefabTypes.MayaCrystal, PrefabTypes.EgyptCrystal })
        {
            GameObject crystal = Prefab(type.ToString());
            Zone(crystal, 3);
            Obj("CrystalBody", crystal.transform);
            Comp<Crystal>(crystal, "Cooldown", 5f, "GrowningSpeedd", 2f);
            Add(type, crystal);
        }
        GameObject explosion = Prefab("CrystaleExplosion", typeof(ParticleSystem));
        Comp<DeactivateAfter>(explosion, "LifeTime", 1f);
        Add(PrefabTypes.CrystaleExplosion, explosion);

        GameObject ship = Prefab("PlayerSpaceship", typeof(Rigidbody), typeof(Spaceship));
        ship.GetComponent<Rigidbody>().isKinematic = true;
        Comp<Move>(ship, "speed", 4f);
        Add(PrefabTypes.PlayerSpaceship, ship);

        foreach (PrefabTypes type in new[] { PrefabTypes.CarOne, PrefabTypes.CarTwo, PrefabTypes.CarThree, PrefabTypes.CarFour })
        {
            GameObject car = Prefab(type.ToString(), typeof(Rigidbody), typeof(CarBrain));
            car.layer = 8;
            Zone(car, 1, false);
            Mesh(car);
            Comp<CarMovement>(car, "Speed", 10f, "TurnSpeed", 120f);
            Add(type, car);
        }

        Add(PrefabTypes.Asteroid, Prefab("Asteroid", typeof(Rigidbody), typeof(Asteroid)));

        GameObject heli = Prefab("Helicopter", typeof(Rigidbody), typeof(Light));
        heli.GetComponent<Rigidbody>().isKinematic = true;
        GameObject radar = Obj("Radar", heli.transform);
        radar.tag = "Radar";
        Zone(radar, 20);
        Comp<Helicopter>(heli, "PointLight", heli.GetComponent<Light>(), "radar", radar, "HelicopterSpeed", 4f, "RotAmount", 6f);
        Add(PrefabTypes.Helicopter, heli);

        foreach (PrefabTypes type in new[] { PrefabTypes.UIMessage, PrefabTypes.ScreenMessage })
        {
            GameObject message = Engine.MakePrefab(Ui(type.ToString(), null, typeof(Text)));
            Comp<UIMessage>(message, "UpSpeed", 50f, "lifeTime", 1.5f, "fadeSpeed", 0.01f);
            Add(type, message);
        }
        GameObject cash = Engine.MakePrefab(Ui("CashMessage", null));
        Txt("CashText", cash.transform);
        Ui("CrystalIcon", cash.transform, typeof(Image));
        Comp<CashMessage>(cash, "UpSpeed", 50f, "lifeTime", 1.5f, "fadeSpeed", 0.01f);
        Add(PrefabTypes.CashMessage, cash);
        return list;
    }

    /// <summary>An obstacle: its CycleFlag's first child is the zone around it; its own body kills the car.</summary>
    static GameObject Obstacle(string name, ObstacleType type, float body)
    {
        GameObject go = Prefab(name);
        Zone(Obj(name + "Zone", go.transform), 8);
        if (body > 0)
        {
            Zone(go, body);
            go.tag = "Obstacle";
        }
        Mesh(go);
        Comp<CycleFlag>(go, "type", type);
        return go;
    }

    static void Canvas(Camera gameCam, GameObject carMenuCam)
    {
        Transform canvas = Ui("Canvas", null).transform;

        GameObject menu = Ui("MenuPanel", canvas, typeof(Animator));
        MenuPanel menuPanel = menu.AddComponent<MenuPanel>();
        GameObject full = Ui("FullPanel", canvas);
        FullPanel fullPanel = full.AddComponent<FullPanel>();
        GameObject control = Ui("ControlButtonsPanel", canvas, typeof(Animator));
        ControlButtonsPanel controlPanel = control.AddComponent<ControlButtonsPanel>();
        GameObject missions = Ui("MissionsPanel", canvas);
        MissionsPanel missionsPanel = missions.AddComponent<MissionsPanel>();
        Inactive(Txt("TimerText", Ui("TimerPanel", canvas, typeof(TimerPanel)).transform).gameObject);
        Inactive(Txt("ScoreText", Ui("ScorePanel", canvas, typeof(ScorePanel)).transform).gameObject);
        GameObject crystals = Ui("CrystalsPanel", canvas, typeof(Animator));
        Txt("CrystalsText", Ui("CrystalsBox", crystals.transform).transform);
        crystals.AddComponent<CrystalsPanel>();
        Comp<DangerPanel>(Ui("DangerPanel", canvas, typeof(Image)), "FadeSpeed", 2f);
        Ui("MessagePanel", canvas, typeof(MessagePanel));

        GameObject pauseButtons = Ui("PauseButtonPanel", canvas, typeof(Animator));
        PauseButtonPanel pauseButtonPanel = pauseButtons.AddComponent<PauseButtonPanel>();
        Inactive(Btn("PauseButton", pauseButtons.transform, pauseButtonPanel.PauseGame).gameObject);

        GameObject pause = Ui("PausePanel", canvas, typeof(Animator));
        PausePanel pausePanel = pause.AddComponent<PausePanel>();
        GameObject sittings = Ui("SittingsPanel", canvas, typeof(Animator));
        SittingsPanel sittingsPanel = sittings.AddComponent<SittingsPanel>();
        GameObject refill = Ui("RefillPanel", canvas, typeof(Animator));
        RefillPanel refillPanel = refill.AddComponent<RefillPanel>();
        GameObject shop = Ui("ShopPanel", canvas, typeof(Animator));
        ShopPanel shopPanel = shop.AddComponent<ShopPanel>();
        GameObject reward = Ui("RewardPanel", canvas, typeof(Animator));
        RewardPanel rewardPanel = reward.AddComponent<RewardPanel>();
        GameObject carMenu = Ui("CarMenuPanel", canvas, typeof(Animator));
        CarMenuPanel carMenuPanel = carMenu.AddComponent<CarMenuPanel>();
        GameObject revive = Ui("RevivePanel", canvas, typeof(Animator));
        RevivePanel revivePanel = revive.AddComponent<RevivePanel>();
        GameObject death = Ui("DeathPanel", canvas, typeof(Animator));
        DeathPanel deathPanel = death.AddComponent<DeathPanel>();

        // Menu: the first button is the start button.
        Button start = Btn("StartButton", menu.transform, menuPanel.StartGame);
        Text startText = Txt("StartButtonText", start.transform, "Play");
        GameObject daily = Btn("DailyButton", menu.transform, menuPanel.OpenRewardPanel, "Daily").gameObject;
        Set(menuPanel, "GameCam", gameCam, "CarMenuCam", carMenuCam, "StartButtonText", startText,
            "PlayText", Ui("PlayIcon", start.transform, typeof(Image)), "PayText", Inactive(Ui("PayIcon", start.transform, typeof(Image))),
            "ShopButton", Btn("ShopButton", menu.transform, menuPanel.OpenShop, "Shop"),
            "SettingsButton", Btn("SettingsButton", menu.transform, menuPanel.OpenSittings, "Settings"),
            "DailyButton", daily.GetComponent<Button>(), "RewardRedCyrcle", Inactive(Ui("RewardDot", daily.transform, typeof(Image))),
            "CarMeun", Btn("CarMenuButton", menu.transform, menuPanel.CarMenu, "Cars"),
            "LeftArrowButton", Set(Btn("LeftArrowButton", menu.transform, menuPanel.LeftArrow), "interactable", false),
            "RightArrowButton", Btn("RightArrowButton", menu.transform, menuPanel.RightArrow));
        Btn("FacebookButton", menu.transform, menuPanel.OpenFacebook);
        Btn("TwitterButton", menu.transform, menuPanel.OpenTwitter);
        Btn("LeaderboardButton", menu.transform, menuPanel.Leader);
        Btn("AchievementsButton", menu.transform, menuPanel.Achievements);

        // Fuel
        Set(fullPanel, "BarImage", Ui("FuelBar", full.transform, typeof(Image)).GetComponent<Image>(),
            "BarSprites", Enumerable.Range(0, 9).Select(i => new Sprite { name = "Fuel" + i }).ToArray(),
            "TimerText", Txt("FuelTimerText", full.transform, "Full"));
        Btn("FuelButton", full.transform, fullPanel.OpenRefillPanel, "+");
        Btn("RefillAdButton", refill.transform, refillPanel.Video, "Watch an ad");
        Btn("RefillPayButton", refill.transform, refillPanel.Pay, "500");
        Btn("RefillCloseButton", refill.transform, refillPanel.Hide, "X");

        // Controls
        Button right = Btn("RightButton", control.transform, null);
        Button left = Btn("LeftButton", control.transform, null);
        Holds["RightButton"] = controlPanel.RightButtonIs;
        Holds["LeftButton"] = controlPanel.LeftButtonIs;
        GameObject tutorial = Ui("TutorialPanel", control.transform);
        Txt("TutorialText", tutorial.transform, "Hold left or right to steer");
        Btn("TutorialDoneButton", tutorial.transform, controlPanel.TutorialPanelDone, "Done");
        Set(controlPanel, "DropButton", Inactive(Btn("DropButton", control.transform, controlPanel.DropCarButton, "Drop").gameObject),
            "controllButtons", new List<GameObject> { Inactive(right.gameObject), Inactive(left.gameObject) }, "tutorialPanel", Inactive(tutorial));

        // Missions
        GameObject misPanel = Inactive(Ui("MisPanel", missions.transform));
        GameObject skipPanel = Inactive(Ui("SkipPanel", missions.transform));
        Set(missionsPanel, "MissionsText", Enumerable.Range(0, 5).Select(i => Txt("MissionText" + i, misPanel.transform)).ToArray());
        Btn("SkipButton", misPanel.transform, missionsPanel.ShowSkipPanel, "Skip");
        Txt("SkipText", skipPanel.transform, "Skip this mission for 250 crystals?");
        Btn("SkipYesButton", skipPanel.transform, missionsPanel.SkipMission, "Yes");
        Btn("SkipNoButton", skipPanel.transform, missionsPanel.HideSkipPanel, "No");

        // Pause
        PausePanelMission Slot(int n, int i)
        {
            GameObject slot = Inactive(Ui("PauseMission" + n + "_" + i, pause.transform));
            Txt("PauseMissionText" + n + "_" + i, slot.transform);
            GameObject slider = Ui("Progress", slot.transform, typeof(Slider));
            Ui("Background", slider.transform);
            Ui("Fill", slider.transform);
            Txt("PauseMissionPercent" + n + "_" + i, slider.transform);
            return slot.AddComponent<PausePanelMission>();
        }
        Set(pausePanel, "MisisonOne", new List<PausePanelMission> { Slot(1, 0) },
            "TwoMissions", new List<PausePanelMission> { Slot(2, 0), Slot(2, 1) },
            "ThreeMissions", new List<PausePanelMission> { Slot(3, 0), Slot(3, 1), Slot(3, 2) },
            "AllButtons", new[] { Btn("ContinueButton", pause.transform, pausePanel.Continue, "Continue"),
                Btn("PauseSettingsButton", pause.transform, pausePanel.Sittings, "Settings"),
                Btn("MenuButton", pause.transform, pausePanel.Menu, "Menu") }.Select(b => Inactive(b.gameObject)).ToArray());

        // Settings
        GameObject window = Inactive(Ui("SettingsWindow", sittings.transform));
        GameObject credits = Inactive(Ui("CreditsWindow", sittings.transform));
        Slider Volume(string name)
        {
            Slider s = Ui(name, window.transform, typeof(Slider)).GetComponent<Slider>();
            s.value = 1;
            s.onValueChanged.AddListener(v => sittingsPanel.UpdateVolumes());
            return s;
        }
        Set(sittingsPanel, "Background", new[] { Inactive(Ui("SettingsBackground", sittings.transform, typeof(Image))) },
            "sittingsPanel", window, "credigPanel", credits, "MusicSldier", Volume("MusicSlider"), "SFXSldier", Volume("SFXSlider"));
        Btn("CreditsButton", window.transform, sittingsPanel.ShowCredit, "Credits");
        Btn("SettingsCloseButton", window.transform, sittingsPanel.HideSittings, "X");
        Txt("CreditsText", credits.transform, "Made by the game's team");
        Btn("CreditsCloseButton", credits.transform, sittingsPanel.HideCredit, "X");

        // Shop
        IAPManager iap = Object.FindObjectOfType<IAPManager>();
        Set(shopPanel, "XButton", Btn("ShopCloseButton", shop.transform, shopPanel.Hide, "X"));
        Btn("ShopAdButton", shop.transform, shopPanel.ShowAd, "Watch an ad: +300");
        Btn("Buy1550Button", shop.transform, iap.Buy1550, "1550");
        Btn("Buy5150Button", shop.transform, iap.Buy5150, "5150");
        Btn("Buy11500Button", shop.transform, iap.Buy11500, "11500");

        // Daily reward
        Set(rewardPanel, "XButton", Btn("RewardCloseButton", reward.transform, rewardPanel.HidePanel, "X"),
            "RewardValues", new[] { 50, 100, 150, 250, 500 },
            "rewaredsButtons", Enumerable.Range(0, 5).Select(i => Set(Btn("Day" + (i + 1) + "Button", reward.transform, () => rewardPanel.GetRewardValue(i), "Day " + (i + 1)), "interactable", false)).ToArray());

        // Car menu
        Texture[] carOne = Enumerable.Range(0, 3).Select(i => new Texture { name = "CarOnePaint" + i }).ToArray();
        Texture[] others = Enumerable.Range(0, 3).Select(i => new Texture { name = "CarPaint" + i }).ToArray();
        Color[] colors = { Color.red, Color.green, Color.yellow };
        Button[] swatches = Enumerable.Range(0, 3).Select(i => Btn("Color" + (i + 1) + "Button", carMenu.transform, () => carMenuPanel.ColorNum(i))).ToArray();
        GameObject select = Inactive(Btn("SelectButton", carMenu.transform, carMenuPanel.Select).gameObject);
        GameObject buy = Inactive(Btn("BuyButton", carMenu.transform, carMenuPanel.Buy).gameObject);
        Set(carMenuPanel, "CarsObj", Enumerable.Range(1, 4).Select(i => Obj("CarMenuCar" + i, carMenuCam.transform)).ToArray(),
            "CarsMats", Enumerable.Range(0, 4).Select(i => new Material { mainTexture = i == 0 ? carOne[0] : others[0] }).ToArray(),
            "CarOneTextures", carOne, "OtherCarsTextures", others,
            "CheckSigns", swatches.Select(s => Ui("Check", s.transform, typeof(Image))).ToArray(),
            "Left", Btn("CarLeftButton", carMenu.transform, carMenuPanel.LeftClick), "Right", Btn("CarRightButton", carMenu.transform, carMenuPanel.RightClick),
            "CarOneColors", colors, "CarTwoColors", colors, "CarThreeColors", colors, "CarFourColors", colors,
            "ColorsImages", swatches.Select(s => s.GetComponent<Image>()).ToArray(),
            "SelectButton", select, "BuyButton", buy,
            "BuyButtonText", Txt("BuyButtonText", buy.transform), "SelectButtontText", Txt("SelectButtonText", select.transform),
            "CarsCost", new List<int> { 0, 1000, 2500, 5000 });
        Btn("CarMenuBackButton", carMenu.transform, carMenuPanel.Hide, "Back");

        // Revive: child 2 is the revive button, its children the cost image and text.
        Button reviveAd = Btn("ReviveAdButton", revive.transform, revivePanel.ShowReviveAd, "Watch an ad");
        Button noThanks = Btn("NoThanksButton", revive.transform, revivePanel.EndCountDown, "No thanks");
        Button reviveButton = Btn("ReviveButton", revive.transform, revivePanel.Revive);
        Ui("ReviveCostImage", reviveButton.transform, typeof(Image));
        Txt("ReviveCostText", reviveButton.transform);
        Set(revivePanel, "PanelButtons", new[] { reviveAd, noThanks, reviveButton }.Select(b => Set(b, "interactable", false)).ToArray(),
            "ClockImage", Ui("ReviveClock", revive.transform, typeof(Image)).GetComponent<Image>(), "FullClockTime", 5f,
            "ShowColor", Color.white, "TransparentColor", new Color(1, 1, 1, 0.2f));
        revive.GetComponent<Animator>().AddEvent("Show", "StartClockDown", 0.5f);

        // Death summary
        Set(deathPanel, "OKButton", Set(Btn("OKButton", death.transform, deathPanel.RestartGame, "OK"), "interactable", false),
            "AgainButton", Set(Btn("AgainButton", death.transform, deathPanel.Again, "Again"), "interactable", false),
            "ScoreText", Txt("DeathScoreText", death.transform), "TimeMinText", Txt("DeathTimeMinText", death.transform),
            "TimeSecText", Txt("DeathTimeSecText", death.transform), "MissionCompleatedText", Txt("DeathMissionText", death.transform),
            "TotalText", Txt("DeathTotalText", death.transform), "CrystalsNumText", Txt("DeathCrystalsText", death.transform));
        GifManager gif = Object.FindObjectOfType<GifManager>();
        Btn("SaveGifButton", death.transform, gif.SaveGif, "Save GIF");
        Btn("ShowGifButton", death.transform, gif.ShowGif, "Show GIF");
        Ui("GifImage", death.transform, typeof(UniGifImage));
    }
}
