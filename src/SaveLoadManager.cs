/*
 * Saves game progress to a single binary file and restores it at startup. SaveData gathers values
 * from the other managers into a GameData object. LoadData reads it back in Start and pushes each
 * value to its owner, starting with the reward date so RewardManager can check for a due reward.
 * Saving happens on game restart and whenever UpdateLastRewardData is called.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using GlobalVars;

public class SaveLoadManager : MonoBehaviour
{
    private static string SaveFileName = "SSFF";

    private static DateTime LastRewardTime;
    private static int RewardNum;
    private static bool UpdateRewardTime = false;
    #region Saving And Loading
    /// <summary>
    /// Records the current time and index as the last reward, then saves at once.
    /// </summary>
    public static void UpdateLastRewardData(int num)
    {
        LastRewardTime = DateTime.Now;
        RewardNum = num;
        UpdateRewardTime = true;
        SaveData();
    }

    private void Start()
    {
        LoadData();
    }
    private void OnEnable()
    {
        EventsClass.RestartGame += SaveData;
    }
    private void OnDisable()
    {
        EventsClass.RestartGame -= SaveData;
    }

    public static void SaveData()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file;
        // An existing file is opened for writing; otherwise a new one is created. Both paths join
        // persistentDataPath and SaveFileName directly.
        if(File.Exists(Application.persistentDataPath + SaveFileName))
        {
            file = File.OpenWrite(Application.persistentDataPath + SaveFileName);
        }else
        {
            file = File.Create(Application.persistentDataPath + SaveFileName);
        }

        GameData data = new GameData();

        // The reward time is split into six ints. If no reward was ever recorded, LastRewardTime
        // is DateTime's default, stored as year 1, month 1, day 1, 00:00:00, which LoadData can
        // rebuild.
        data.Year = LastRewardTime.Year;
        data.Monty = LastRewardTime.Month;
        data.Day = LastRewardTime.Day;
        data.Houre = LastRewardTime.Hour;
        data.Min = LastRewardTime.Minute;
        data.Sec = LastRewardTime.Second;

        data.rewardNum = RewardNum;

        data.Crystals = EconomyManager.GetCrystals();
        data.EgyptUnlocked = PlanetManager.GetEgyptStatus();
        data.MissionNum = MissionManager.GetMissionNum();
        data.CarType = PlayerManager.GetCarType();
        data.CarsUnlocked = CarMenuPanel.GetCarsUnlocked();
        data.FullLeft = FullPanel.GetFullLeft();

        data.BestScore = GPS.GetBestScore();
        data.BestTime = GPS.GetBestTime();
        data.EgyptPlanetAch = GPS.GetEgyptPlanetEPAch();
        data.AchievementsAccomplished = GPS.GetAchAccList();

        bf.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Runs from Start, so the other managers' Awake methods have already found their panels.
    /// </summary>
    private void LoadData()
    {
        if (File.Exists(Application.persistentDataPath + SaveFileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + SaveFileName, FileMode.Open, FileAccess.ReadWrite);

            GameData data = bf.Deserialize(file) as GameData;

            LastRewardTime = new DateTime(data.Year, data.Monty, data.Day, data.Houre, data.Min, data.Sec);

            RewardNum = data.rewardNum;

            RewardManager.SetLastRewardDate(LastRewardTime, RewardNum);

            EconomyManager.SetCrystals(data.Crystals);
            PlanetManager.SetEgyptStatus(data.EgyptUnlocked);
            MissionManager.SetMissoinNum(data.MissionNum);
            PlayerManager.SetCarType(data.CarType);
            CarMenuPanel.SetCarsUnlocked(data.CarsUnlocked);
            // A stored fuel value of 0 is skipped, leaving FullPanel's own value in place.
            if(data.FullLeft != 0)
            {
                FullPanel.SetFullLeft(data.FullLeft);
            }

            GPS.SetScoreAndTime(data.BestScore, data.BestTime);
            GPS.SetEgyptPlanetAch(data.EgyptPlanetAch);
            GPS.SetAchAcc(data.AchievementsAccomplished);

            file.Close();
        }
        else
        {
            Debug.Log("no saving file");
            // With no save file, a reward is offered right away.
            RewardManager.RewardAvalable();
        }
    }

    #endregion

}
