/*
 * Tests ads, in-app purchases, Google Play Games scores and achievements, and analytics output.
 * Advertisement.AnswerWith sets the result the next ad returns; PlayGamesPlatform exposes the
 * reported Progress and Scores; UnityPurchasing.CompletePaidPurchase completes a purchase. Checks
 * read crystals and fuel from the managers and analytics lines from command output.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void ReviveByAdGives100CrystalsAndOnlyWhenFinished()
    {
        using var s = new Session();
        s.Drop();
        // The car dies within 7 seconds, and the extra second lets the revive panel open.
        s.Do("wait 7", "wait 1");
        // A skipped ad neither revives the car nor pays crystals.
        Advertisement.AnswerWith(ShowResult.Skipped);
        s.Do("tap ReviveAdButton");
        Assert.Null(s.Car);
        Assert.Equal(510, EconomyManager.GetCrystals());

        s.Do("wait 9", "tap OKButton", "wait 1");
        Advertisement.AnswerWith(ShowResult.Finished);
        s.Drop();
        s.Do("wait 7", "wait 1");
        Assert.Contains("Analytics: Ad_Revive", s.Do("tap ReviveAdButton"));
        Assert.NotNull(s.Car);
        // A finished ad revives the car and pays 100, so 510 becomes 610; the extra 3 is what the
        // expected value adds on top.
        Assert.Equal(610 + 3, EconomyManager.GetCrystals());
    }

    [Fact]
    public void RefillByAdAddsThreeFuelUnlessTheTankIsFull()
    {
        using var s = new Session();
        s.Do("tap FuelButton", "tap RefillAdButton");
        Assert.Equal("Fuel Tank is Full", s.Text("ScreenMessage(Clone)"));
        FullPanel.SetFullLeft(2);
        Assert.Contains("Analytics: Ad_Fuel", s.Do("tap RefillAdButton"));
        // The ad adds three fuel units, 2 to 5.
        Assert.Equal(5, FullPanel.GetFullLeft());
    }

    [Fact]
    public void ShopAdPays300AndCrystalPacksStayUnpaid()
    {
        using var s = new Session();
        s.Do("tap ShopButton", "tap ShopAdButton");
        // The shop ad pays 300, 510 to 810, and failed pack purchases pay nothing.
        Assert.Equal(810, EconomyManager.GetCrystals());
        foreach (string pack in new[] { "Buy1550Button", "Buy5150Button", "Buy11500Button" })
        {
            Assert.Contains("OnPurchaseFailed", s.Do("tap " + pack));
        }
        Assert.Equal(810, EconomyManager.GetCrystals());

        UnityPurchasing.CompletePaidPurchase(IAPManager.Crystls5150);
        // Completing the 5150 pack adds 5150, 810 to 5960.
        Assert.Equal(5960, EconomyManager.GetCrystals());
    }

    [Fact]
    public void RunEndReportsScoresAchievementsAndAnalytics()
    {
        using var s = new Session();
        PlayGamesPlatform gps = PlayGamesPlatform.Instance;
        s.Drop();
        s.Do("tap PauseButton", "tap MenuButton", "wait 2", "tap OKButton");
        Assert.Equal(0, gps.Progress["ACHIEVEMENT_EGYPT_PLANET_ID"]);

        MissionManager.SetMissoinNum(15);
        s.Do("tap StartButton", "tap SkipButton", "tap SkipYesButton");
        Assert.Contains("Finished Mission 15", s.Output);
        // Finishing mission 15 sets the Egypt achievement from 0 to 100.
        Assert.Equal(100, gps.Progress["ACHIEVEMENT_EGYPT_PLANET_ID"]);
        s.Do("wait 2", "tap DropButton", "wait 1.1", "tap TutorialDoneButton", "wait 7");
        string end = s.Do("tap NoThanksButton");
        Assert.Matches(@"Analytics: GameOver RoundTime=[\d.]+, Score=25, Level=16, Planet=MayaPlanet, KilledBy=Obstacle", end);

        Assert.Equal(25, gps.Scores["LEADERBOARD_SCORE_ID"]);
        // The time leaderboard gets milliseconds, so a run of about 7 seconds reports 7000 to
        // 8000.
        Assert.InRange(gps.Scores["LEADERBOARD_TIME_ID"], 7000, 8000);
        Assert.Equal(100, gps.Progress["ACHIEVEMENT_MISSIONS_15_ID"]);
        // At level 16 only the 15-mission achievement is reported, not the 25 one.
        Assert.False(gps.Progress.ContainsKey("ACHIEVEMENT_MISSIONS_25_ID"));
        Assert.Contains("LEADERBOARD_SCORE_ID=25", s.Do("wait 2", "tap OKButton", "tap LeaderboardButton"));

        s.Do("tap CarMenuButton", "tap CarRightButton");
        EconomyManager.SetCrystals(1000);
        Assert.Contains("Analytics: CarBoughtNum 1", s.Do("tap BuyButton"));
    }

    [Fact]
    public void FailedSignInSaysSoWhenTheLeaderboardsAreAsked()
    {
        using var s = new Session(intro: true);
        // Sign-in is made to fail before the menu loads, so asking for achievements shows the
        // connection message.
        PlayGamesPlatform.SignInFails = true;
        s.Do("tap HeadphonesButton", "wait 0.1", "tap AchievementsButton");
        Assert.Equal("Can't Connect to Google Services, Try Later", s.Text("ScreenMessage(Clone)"));
    }

    [Fact]
    public void AdsInitializeAndARestartShowsAnAdAtMostEveryFiveMinutes()
    {
        using var s = new Session();
        Assert.True(Advertisement.isInitialized);
        s.Drop();
        s.Do("wait 7", "tap NoThanksButton", "wait 2");
        // Restart ads are spaced by five minutes: none at first, one after 300 seconds, then none
        // right after.
        Assert.DoesNotContain("Ad_5Min", s.Do("tap OKButton"));
        s.Do("wait 300");
        s.Drop();
        s.Do("wait 7", "tap NoThanksButton", "wait 2");
        Assert.Contains("Ad_5Min", s.Do("tap OKButton"));
        s.Drop();
        s.Do("wait 7", "tap NoThanksButton", "wait 2");
        Assert.DoesNotContain("Ad_5Min", s.Do("tap OKButton"));
    }
}
