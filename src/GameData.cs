/*
 * Only public fields and no logic, marked [Serializable] so the whole object can be serialized at
 * once; the two List<bool> fields start out null until some caller assigns them.
 */
using System;
using System.Collections.Generic;
using GlobalVars;

/// <summary>
/// Everything SaveLoadManager writes to the save file.
/// </summary>
[Serializable]
public class GameData
{
    public int Year;
    public int Monty;
    public int Day;
    public int Houre;
    public int Min;
    public int Sec;

    public int rewardNum;

    public int Crystals;
    public bool EgyptUnlocked;
    public int MissionNum;
    public PrefabTypes CarType;
    public List<bool> CarsUnlocked;
    public int FullLeft;

    public int BestScore;
    public int BestTime;
    public bool EgyptPlanetAch;
    public List<bool> AchievementsAccomplished;
}
