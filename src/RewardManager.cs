/*
 * Decides from the last reward time whether a reward is due. If so, it passes the reward index to
 * the reward panel and shows the menu's reward prompt. The panels are found in Awake, which Unity
 * runs on scene objects before SaveLoadManager.Start triggers SetLastRewardDate.
 */
using System;
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    private static MenuPanel menuPanel;

    #region Time to get reward

    private static DateTime LastRewardDate;
    private static DateTime CurrentDate;

    private static int RewardNumber;

    #endregion

    private void Awake()
    {
        menuPanel = FindObjectOfType<MenuPanel>();
        rewardPanel = FindObjectOfType<RewardPanel>();
    }

    #region Reward
    private static void CheckForReward()
    {
        CurrentDate = DateTime.Now;

        int DeltaDay = GetDeltaDays();
        // For example, a last reward at 20:00 and a current time of 15:00 the next day give 15 -
        // 20 + 24 = 19 hours, enough for a reward. Minutes are ignored.
        int DeltaHour = CurrentDate.Hour - LastRewardDate.Hour;
        if(DeltaDay != 0)
        {
            DeltaHour = DeltaHour + (DeltaDay * 24);
        }
        if(DeltaHour >= 18)
        {
            RewardAvalable();
        }
    }
    private static RewardPanel rewardPanel = null;
    public static void RewardAvalable()
    {
        // The panel receives the index before it is incremented for the next reward.
        rewardPanel.RewardNumIs(RewardNumber);
        RewardNumber++;

        menuPanel.ActivateShowRewared();
    }

    private static int GetDeltaDays()
    {
        if(CurrentDate.Year == LastRewardDate.Year && CurrentDate.Month == LastRewardDate.Month)
        {
            return CurrentDate.Day - LastRewardDate.Day;
        }
        else
        {
            return (CurrentDate.Date - LastRewardDate.Date).Days;
        }
    }

    #region set last time player got a reward
    public static void SetLastRewardDate(DateTime date, int num)
    {
        LastRewardDate = date;
        // A stored index of 5 wraps to 0.
        if(num == 5)
        {
            RewardNumber = 0;
        }else
        {
            RewardNumber = num;
        }

        CheckForReward();
    }
    #endregion
    #endregion
}
