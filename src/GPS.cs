/*
 * Keeps the player's best score and best round time plus a table of achievement flags, and on each
 * player death pushes them to the Google Play Games social API. Awake activates the platform and
 * tries a sign-in. UpdateLeaderboards, subscribed to the PlayerDead event only while enabled,
 * first raises the stored bests from the finished round, then reports both leaderboards, the Egypt
 * planet achievement and the threshold achievements. Each report is skipped while the local user
 * is not authenticated. Static getters and setters let other code save and restore this state.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class GPS : MonoBehaviour
{
    static int BestScore = 0;
    /// <summary>
    /// Stored in thousandths of a second, as produced by BestTimeInt.
    /// </summary>
    static int BestTime = 0;
    static bool EgyptPlanet = false;
    /// <summary>
    /// A flag turns true only after the platform confirms the unlock, so an unlocked achievement is
    /// not reported again. Each key needs a matching case in GetProgress, and the trailing numbers
    /// are the thresholds used there.
    /// </summary>
    static Dictionary<string, bool> AchievementsAccomplished = new Dictionary<string, bool>()
    {
        //----Survive
        { "ACHIEVEMENT_SURVIVE_60_ID",false},//60
        { "ACHIEVEMENT_SURVIVE_180_ID",false},//180
        { "ACHIEVEMENT_SURVIVE_300_ID",false},//300
        { "ACHIEVEMENT_SURVIVE_600_ID",false},//600
        { "ACHIEVEMENT_SURVIVE_900_ID",false},//900
        //----MissionCounter
        { "ACHIEVEMENT_MISSIONS_5_ID",false},//5
        { "ACHIEVEMENT_MISSIONS_15_ID",false},//15
        { "ACHIEVEMENT_MISSIONS_25_ID",false},//25
        { "ACHIEVEMENT_MISSIONS_35_ID",false},//35
        { "ACHIEVEMENT_MISSIONS_50_ID",false},//50
        //----Crystals
        { "ACHIEVEMENT_CRYSTALS_10_ID",false},//10
        { "ACHIEVEMENT_CRYSTALS_30_ID",false},//30
        { "ACHIEVEMENT_CRYSTALS_50_ID",false},//50
        { "ACHIEVEMENT_CRYSTALS_70_ID",false},//70
        { "ACHIEVEMENT_CRYSTALS_100_ID",false},//100
    };
    static bool AuthenticatedToGPS = false;
    static GlobalVars.Action TheRquest;



    /// <summary>
    /// Overwrites unconditionally, unlike UpdateLeaderboards, which only raises the values.
    /// </summary>
    public static void SetScoreAndTime(int score, int time)
    {
        BestScore = score;
        BestTime = time;
    }

    public static int GetBestScore()
    {
        return BestScore;
    }

    public static int GetBestTime()
    {
        return BestTime;
    }

    public static void SetEgyptPlanetAch(bool x)
    {
        EgyptPlanet = x;
    }



    public static bool GetEgyptPlanetEPAch()
    {
        return EgyptPlanet;
    }

    /// <summary>
    /// Values come out in the dictionary's enumeration order, and SetAchAcc assigns a list back by
    /// that same order, so a saved list should come from this method.
    /// </summary>
    public static List<bool> GetAchAccList()
    {
        List<bool> AccList = new List<bool>();
        foreach (bool ach in AchievementsAccomplished.Values)
        {
            AccList.Add(ach);
        }
        return AccList;
    }

    public static void SetAchAcc(List<bool> list)
    {
        int index = 0;
        // Keys are copied first because assigning to the dictionary while enumerating its own Keys
        // would throw.
        var keys = new List<string>(AchievementsAccomplished.Keys);
        foreach(var key in keys)
        {
            // The list needs at least as many entries as the dictionary; extra entries are
            // ignored.
            AchievementsAccomplished[key] = list[index];
            index++;
        }
    }

    void Awake()
    {
        PlayGamesPlatform.DebugLogEnabled = false;
        PlayGamesPlatform.Activate();

        // Only the result is stored; if sign-in fails here, ShowLeader and ShowAchievements try
        // again through Connect.
        Social.localUser.Authenticate((bool suc) =>
        {
            AuthenticatedToGPS = suc;
        });
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled object is not called on death.
        GlobalVars.EventsClass.PlayerDead += UpdateLeaderboards;
    }

    void OnDisable()
    {
        GlobalVars.EventsClass.PlayerDead -= UpdateLeaderboards;
    }

    void UpdateLeaderboards()
    {
        int BestTimeFromRound = BestTimeInt();
        int CurrScore = ScorePanel.GetScore();

        // Only improvements overwrite the bests, so the reports send the best value across rounds,
        // not the last round's.
        if (BestTimeFromRound > BestTime)
        {
            BestTime = BestTimeFromRound;
        }
        if (CurrScore > BestScore)
        {
            BestScore = CurrScore;
        }

        // Runs after the bests are updated so the leaderboards receive the new values.
        LeaderboardsProgress();
        PlanetProgress();
        CheckAchievements();

    }

    int BestTimeInt()
    {
        float BestTimeFromRound = TimeManager.GetRoundTime();
        // Example: a round time of 61.5 seconds stays 61.5 after rounding to two decimals and
        // becomes 61500.
        float round =(float) System.Math.Round(BestTimeFromRound,2);
        float multiply = round * 1000;
        return (int)multiply;
    }

    public static void ShowLeader()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Connect(Social.ShowLeaderboardUI);
        }
    }

    public static void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            Connect(Social.ShowAchievementsUI);
        }
    }

    /// <summary>
    /// The request runs only inside the callback after a successful sign-in; on failure the player
    /// sees a message and no UI opens.
    /// </summary>
    static void Connect(GlobalVars.Action request)
    {
        Social.localUser.Authenticate((bool suc) =>
        {
            AuthenticatedToGPS = suc;
            if (suc)
            {
                request();
            }
            else
            {
                MessagePanel.ShowScreenMessage("Can't Connect to Google Services, Try Later",Color.yellow);
            }
        });
    }

    //--------------------//

    public static void PlanetProgress()
    {
        //Authenticate First
        if (!Social.localUser.authenticated)
        {
            return;
        }
        //Check if already accoumpleshed
        if (EgyptPlanet)
        {
            return;
        }
        // All-or-nothing: 100 when the planet status is true, otherwise 0.
        float progress;
        if (PlanetManager.GetEgyptStatus())
        {
            progress = 100f;
        }
        else
        {
            progress = 0;
        }
        Social.ReportProgress("ACHIEVEMENT_EGYPT_PLANET_ID", progress, (bool success) =>
        {
            // Marked done only on a confirmed full unlock, so a 0 report leaves the check to run
            // again at the next death.
            if (success && progress == 100f)
            {
                EgyptPlanet = true;
            }
        });
    }

    //--------------------//
    void LeaderboardsProgress()
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        // The result is ignored; a failed submission is not retried until the next death.
        Social.ReportScore(BestScore, "LEADERBOARD_SCORE_ID", (bool success) =>
        {
        });

        Social.ReportScore(BestTime, "LEADERBOARD_TIME_ID", (bool success) =>
        {
        });
    }

    //--------------------//

    void CheckAchievements()
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        foreach (string achName in AchievementsAccomplished.Keys)
        {
            if (!AchievementsAccomplished[achName])
            {
                float progress = GetProgress(achName);
                // Partial progress is never reported; only reaching the threshold sends a report.
                if(progress == 100f) //Accomplished
                {
                    Social.ReportProgress(achName, progress, (bool success) =>
                    {
                        if (success)
                        {
                            AchievementsAccomplished[achName] = true;
                        }
                    });
                }
            }
        }
    }

    /// <summary>
    /// Survive achievements use this round's time from TimeManager, not the stored best.
    /// </summary>
    float GetProgress(string AchName)
    {
        //----Achievements Values ----//
        float surviveTimeSec = TimeManager.GetRoundTime();
        float crystalsCollected = MissionManager.GetCrystalsCollected();
        int missions = MissionManager.GetMissionNum();
        //--------------//

        switch (AchName)
        {
            case "ACHIEVEMENT_SURVIVE_60_ID": return PercentageOf(60, surviveTimeSec);
            case "ACHIEVEMENT_SURVIVE_180_ID": return PercentageOf(180, surviveTimeSec);
            case "ACHIEVEMENT_SURVIVE_300_ID": return PercentageOf(300, surviveTimeSec);
            case "ACHIEVEMENT_SURVIVE_600_ID": return PercentageOf(600, surviveTimeSec);
            case "ACHIEVEMENT_SURVIVE_900_ID": return PercentageOf(900, surviveTimeSec);

            case "ACHIEVEMENT_CRYSTALS_10_ID": return PercentageOf(10, crystalsCollected);
            case "ACHIEVEMENT_CRYSTALS_30_ID": return PercentageOf(30, crystalsCollected);
            case "ACHIEVEMENT_CRYSTALS_50_ID": return PercentageOf(50, crystalsCollected);
            case "ACHIEVEMENT_CRYSTALS_70_ID": return PercentageOf(70, crystalsCollected);
            case "ACHIEVEMENT_CRYSTALS_100_ID": return PercentageOf(100, crystalsCollected);

            case "ACHIEVEMENT_MISSIONS_5_ID": return PercentageOf(5, missions);
            case "ACHIEVEMENT_MISSIONS_15_ID": return PercentageOf(15, missions);
            case "ACHIEVEMENT_MISSIONS_25_ID": return PercentageOf(25, missions);
            case "ACHIEVEMENT_MISSIONS_35_ID": return PercentageOf(35, missions);
            case "ACHIEVEMENT_MISSIONS_50_ID": return PercentageOf(50, missions);
        }

        // A key with no case above lands here and yields 0, so its achievement is never reported.
        Debug.LogError("The Achievement name: " + AchName +" is not defined");
        return 0f;
    }

    /// <summary>
    /// x is the threshold and y the current value. Reaching or passing x gives 100, otherwise the
    /// percentage reached, e.g. PercentageOf(60, 45) returns 75.
    /// </summary>
    float PercentageOf(float x, float y)
    {
        if (x <= y)
        {
            return 100f;
        }
        else
        {
            return (y/x)*100;
        }
    }


}
