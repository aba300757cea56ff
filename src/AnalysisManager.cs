/*
 * Sends Unity Analytics custom events. On PlayerDead it fills one reused dictionary with round
 * time, score, mission number, planet and the killer last given to SetKiller, sends it as
 * "GameOver", then resets the entries. The static helpers send single events with no parameters,
 * naming each one from a prefix plus a number or a given string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using GlobalVars;

public class AnalysisManager : MonoBehaviour
{
    #region variables
    /// <summary>
    /// Static so any object can set it through SetKiller. ResetStatistics clears only the
    /// dictionary entry, so this value carries into the next round until SetKiller is called again.
    /// </summary>
    static KilledBy killedBy;
    /// <summary>
    /// The keys must match the ones written in GameOverEvent and ResetStatistics, which only
    /// overwrite values.
    /// </summary>
    Dictionary<string, object> GameOverDict = new Dictionary<string, object>() { { "RoundTime", 0 },{ "Score", 0}, {"Level",0},{"Planet","None" },{ "KilledBy", "None" } };
    #endregion
    #region OnEnable,OnDisable,GameOver...
    void OnEnable()
    {
        EventsClass.PlayerDead += GameOverEvent;
    }
    void OnDisable()
    {
        EventsClass.PlayerDead-= GameOverEvent;
    }
    void GameOverEvent()
    {
        GameOverDict["RoundTime"] = TimeManager.GetRoundTime();
        GameOverDict["Score"] = ScorePanel.GetScore();
        GameOverDict["Level"] = MissionManager.GetMissionNum();
        GameOverDict["Planet"] = PlanetManager.CurrentPlanetType().ToString();
        GameOverDict["KilledBy"] = killedBy.ToString();
        Analytics.CustomEvent("GameOver", GameOverDict); 
        ResetStatistics();
    }
    void ResetStatistics()
    {
        GameOverDict["RoundTime"] = 0;
        GameOverDict["Score"] = 0;
        GameOverDict["Level"] = 0;
        GameOverDict["Planet"] = "None";
        GameOverDict["KilledBy"] = "None";
    }
    #endregion
    #region Get&Set...
    public static void SetKiller(KilledBy killer)
    {
        killedBy = killer;
    }
    public static void BoughtCarNum(int x)
    {
        // Example: x = 3 sends an event named "CarBoughtNum 3".
        Analytics.CustomEvent("CarBoughtNum " + x.ToString());
    }
    public static void FinishedMissionNum(int x)
    {
        Analytics.CustomEvent("Finished Mission " + x.ToString());
    }
    public static void AdType(string adType)
    {
        Analytics.CustomEvent(adType);
    }
    public static void CollectedRewaredDay(int x)
    {
        Analytics.CustomEvent("CollectedRewardDay_" + x.ToString());
    }
    #endregion
}
