/*
 * Tracks mission progress for each round and moves the player through a numbered sequence of
 * mission sets. Event handlers add crystals, close calls and cycles to static tallies. When a
 * spaceship is set, the current set is chosen, shown on the panel, and the tallies are reset.
 * FixedUpdate polls CompleatedMission to pay a one-time fuel reward during the round. The
 * PlayerDead handler checks again and, on success, calls MissionDone to advance MissionNum. Sets 1
 * to 15 come from a fixed table; later sets are generated at random and kept until they are
 * finished or skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using GlobalVars;

public class MissionManager : MonoBehaviour
{
    private MissionsPanel missionPanel;
    /// <summary>
    /// Counts cycles per obstacle type in the current round. Every increment also raises the Any
    /// entry, so an Any mission counts cycles around all types together. The keys must cover every
    /// obstacleType a mission can name, because CompleatedMission indexes this dictionary directly.
    /// </summary>
    private static Dictionary<ObstacleType, int> CycleDic = new Dictionary<ObstacleType, int>()
    {
        {ObstacleType.Column, 0 },
        {ObstacleType.DartLauncher, 0 },
        {ObstacleType.Rocket, 0 },
        {ObstacleType.SpikyBall, 0 },
        {ObstacleType.Any, 0 }
    };
    /// <summary>
    /// Same layout and rules as CycleDic, but for close calls. SetMissions resets it by iterating
    /// CycleDic's keys, so the two dictionaries must keep identical key sets.
    /// </summary>
    private static Dictionary<ObstacleType, int> CloseCallDic = new Dictionary<ObstacleType, int>()
    {
        {ObstacleType.Column, 0 },
        {ObstacleType.DartLauncher, 0 },
        {ObstacleType.Rocket, 0 },
        {ObstacleType.SpikyBall, 0 },
        {ObstacleType.Any, 0 }
    };
    /// <summary>
    /// Crystals picked up since the last SetMissions call; the count is not split by type.
    /// </summary>
    private static int RoundCrystalsNum = 0;

    /// <summary>
    /// One-based number of the mission set the player is on. Values 1 to 15 select from
    /// MissionsList; larger values switch to generated sets. It is static, so it outlives any one
    /// instance, and SaveLoadManager saves and restores it.
    /// </summary>
    private static int MissionNum = 1;
    /// <summary>
    /// The active set. For numbers up to 15 this is the table's own list object, not a copy.
    /// </summary>
    private static List<Mission> CurrentMission = new List<Mission>();
    /// <summary>
    /// Fixed sets read at index MissionNum - 1. Every mission in a set must be met for the set to
    /// count as complete.
    /// </summary>
    private static List<List<Mission>> MissionsList = new List<List<Mission>>()
    {
        new List<Mission>()//1
        {
            new Mission(MissionType.CollectCrystals, 3, ObstacleType.None)
        },
        new List<Mission>()//2

        {
            new Mission(MissionType.SurviveFor, 7, ObstacleType.None)
        },
        new List<Mission>()//3

        {
            new Mission(MissionType.CollectCrystals, 2, ObstacleType.None)
        },
        new List<Mission>()//4

        {
            new Mission(MissionType.CloseCall, 1, ObstacleType.Any)
        },
        new List<Mission>()//5

        {
            new Mission(MissionType.SurviveFor, 30, ObstacleType.Column),
            new Mission(MissionType.CollectCrystals, 5, ObstacleType.Column)
        },
        new List<Mission>()//6

        {
            new Mission(MissionType.SurviveFor, 35, ObstacleType.None),
            new Mission(MissionType.CloseCall, 3, ObstacleType.Any)
        },
        new List<Mission>()//7

        {
            new Mission(MissionType.CycleAround, 3, ObstacleType.Any)
        },
        new List<Mission>()//8

        {
            new Mission(MissionType.CollectCrystals, 5, ObstacleType.Column),
            new Mission(MissionType.CloseCall, 2, ObstacleType.Any),
            new Mission(MissionType.CycleAround, 2, ObstacleType.Any)
        },
        new List<Mission>()//9
        {
            new Mission(MissionType.TimeLeft, 20, ObstacleType.None)
        },
        new List<Mission>()//10
        {
            new Mission(MissionType.CollectCrystals, 8, ObstacleType.None),
            new Mission(MissionType.TimeLeft, 25, ObstacleType.DartLauncher)
        },
        new List<Mission>()//11
        {
            new Mission(MissionType.SurviveFor, 40, ObstacleType.None),
            new Mission(MissionType.CloseCall, 3, ObstacleType.Column),
            new Mission(MissionType.CycleAround, 3, ObstacleType.Any)
        },
        new List<Mission>()//12
        {
            new Mission(MissionType.CollectCrystals, 10, ObstacleType.None),
            new Mission(MissionType.TimeLeft, 21, ObstacleType.None)
        },
        new List<Mission>()//13
        {
            new Mission(MissionType.SurviveFor, 45, ObstacleType.None),
            new Mission(MissionType.TimeLeft, 23, ObstacleType.None)
        },
        new List<Mission>()//14
        {
            new Mission(MissionType.CollectCrystals, 13, ObstacleType.None),
            new Mission(MissionType.CloseCall, 5, ObstacleType.DartLauncher)
        },
        new List<Mission>()//15
        {
            new Mission(MissionType.CycleAround, 5, ObstacleType.Column),
            new Mission(MissionType.TimeLeft, 25, ObstacleType.None)
        },
        new List<Mission>()//16
        {
            new Mission(MissionType.CloseCall, 5, ObstacleType.DartLauncher),
            new Mission(MissionType.CycleAround, 5, ObstacleType.DartLauncher),
            new Mission(MissionType.TimeLeft, 30, ObstacleType.DartLauncher)
        }
    };


    /// <summary>
    /// Gates the FixedUpdate poll. It is on from SetMissions until the fuel reward is paid or the
    /// player dies, so the reward is paid at most once per SetMissions call.
    /// </summary>
    private bool CheckForMission = false;

    private void Awake()
    {
        missionPanel = FindObjectOfType<MissionsPanel>();
    }

    private void OnEnable()
    {
        // Each subscription is removed again in OnDisable, so a disabled manager stops counting.
        EventsClass.SetSpaceship += SetMissions;
        EventsClass.PlayerDead += CheckMissionCompletion;
        EventsClass.CycleAround += AddCycle;
        EventsClass.CloseCallTo += AddCloseCall;
        EventsClass.CrystalCollected += AddCrystal;
    }
    private void OnDisable()
    {
        EventsClass.SetSpaceship -= SetMissions;
        EventsClass.PlayerDead -= CheckMissionCompletion;
        EventsClass.CycleAround -= AddCycle;
        EventsClass.CloseCallTo -= AddCloseCall;
        EventsClass.CrystalCollected -= AddCrystal;
    }

    private void FixedUpdate()
    {
        if(CheckForMission == false)
        {
            return;
        }

        // Polling each physics step pays the +3 fuel as soon as every mission is met, without
        // waiting for death. The mission number itself only advances in CheckMissionCompletion.
        if(CompleatedMission())
        {
            MessagePanel.ShowScreenMessage("Mission Compleated +3 Fuel", Color.green);
            FullPanel.AddToFuel(3, false);
            CheckForMission = false;
        }
    }

    /// <summary>
    /// Runs when a spaceship is set. It picks the current set, shows it, and zeros every tally, so
    /// progress counts from this point only.
    /// </summary>
    private void SetMissions(GameObject ship)
    {

        CheckForMission = true;

        UpdateCurrentMission();

        missionPanel.SetMission(CurrentMission);

        // The keys are copied first because assigning through the indexer while enumerating Keys
        // would modify the dictionary during enumeration and throw.
        List<ObstacleType> Keys = new List<ObstacleType>(CycleDic.Keys);
        foreach(ObstacleType key in Keys)
        {
            CycleDic[key] = 0;
        }
        // Reuses CycleDic's keys for CloseCallDic, which only works while both have the same keys.
        foreach (ObstacleType key in Keys)
        {
            CloseCallDic[key] = 0;
        }
        RoundCrystalsNum = 0;
    }
    /// <summary>
    /// On death the set is checked once more against this round's totals. Success advances
    /// MissionNum and clears the set; failure keeps the set for the next round.
    /// </summary>
    private void CheckMissionCompletion()
    {
        if(CompleatedMission())
        {
            MissionDone();
        }

        CheckForMission = false;
    }

    /// <summary>
    /// Each cycle around an obstacle raises both its own count and the Any count. For example, one
    /// cycle around a Column makes Column 1 and Any 1.
    /// </summary>
    private void AddCycle(ObstacleType type)
    {
        if (CycleDic.ContainsKey(type) == false)
        {
            Debug.LogError("The Type: " + type.ToString() + " is not found in the Cycle Dic");
        }

        CycleDic[type]++;
        CycleDic[ObstacleType.Any]++;
    }
    private void AddCloseCall(ObstacleType type)
    {
        if (CloseCallDic.ContainsKey(type) == false)
        {
            Debug.LogError("The Type: " + type.ToString() + " is not found in the CloseCall Dic");
        }

        CloseCallDic[type]++;
        CloseCallDic[ObstacleType.Any]++;
    }
    private void AddCrystal()
    {
        RoundCrystalsNum ++;
    }

    /// <summary>
    /// For example, MissionNum 5 selects index 4, the Column survive-30 and collect-5 pair. Above
    /// 15, a non-empty CurrentMission is kept, so a generated set persists across rounds.
    /// MissionDone clears it, and only then is a fresh set generated.
    /// </summary>
    private static void UpdateCurrentMission()
    {
        if (MissionNum <= 15)
        {
            CurrentMission = MissionsList[MissionNum - 1];
            return;
        }

        if (CurrentMission.Count != 0)
        {
            return;//do nothing
        }

        CurrentMission = new List<Mission>(NewMission());
    }
    /// <summary>
    /// Builds three missions of distinct types by drawing without replacement from the five types,
    /// so two types are always left out.
    /// </summary>
    private static List<Mission> NewMission()
    {
        List<Mission> MyMissions = new List<Mission>();

        List<MissionType> MissionTypes = new List<MissionType>()
        {
            MissionType.CloseCall,
            MissionType.CollectCrystals,
            MissionType.CycleAround,
            MissionType.SurviveFor,
            MissionType.TimeLeft
        };
        for (int i = 0; i < 3; i ++)
        {
            // Random.Range with int arguments excludes the maximum, so the draw lands on one of
            // the remaining indices.
            MissionType T = MissionTypes[Random.Range(0, MissionTypes.Count)];
            MissionTypes.Remove(T);
            MyMissions.Add(new Mission(T, GetAmount(T), GetObstacle(T)));
        }

        return MyMissions;
    }
    /// <summary>
    /// Targets grow with MissionNum and use integer division. At MissionNum 16: crystals 21,
    /// survive 64, cycles 16/3 = 5, close calls 16/2 = 8, time left 15 + 16 + 1 = 32.
    /// </summary>
    private static int GetAmount(MissionType type)
    {
        if (type == MissionType.CollectCrystals)
        {
            return MissionNum + 5;
        }
        if (type == MissionType.SurviveFor)
        {
            return MissionNum * 4;
        }
        if (type == MissionType.CycleAround)
        {
            return MissionNum / 3;
        }
        if(type == MissionType.CloseCall)
        {
            return MissionNum / 2;
        }
        if(type == MissionType.TimeLeft)
        {
            return 15 + MissionNum + (MissionNum / 10);
        }

        Debug.LogError("Can't get Amount for: " + type.ToString());
        return 0;
    }
    /// <summary>
    /// Crystal, survive and time-left missions carry no obstacle type. Cycles pick DartLauncher or
    /// Column evenly. Close calls pick one of four types by which quarter Random.value falls in, so
    /// generated missions never use Any.
    /// </summary>
    private static ObstacleType GetObstacle(MissionType type)
    {
        if (type == MissionType.CollectCrystals || type == MissionType.SurviveFor || type == MissionType.TimeLeft)
        {
            return ObstacleType.None;
        }

        float chance = Random.value;

        if (type == MissionType.CycleAround)
        {
            if (chance > 0.5f)
            {
                return ObstacleType.DartLauncher;
            }
            else
            {
                return ObstacleType.Column;
            }
        }
        if(type == MissionType.CloseCall)
        {
            // For example, a Random.value of 0.6 is not above 0.75 but is above 0.5, so it gives
            // Column.
            if(chance > .75f)
            {
                return ObstacleType.DartLauncher;
            }else if (chance > .5f)
            {
                return ObstacleType.Column;
            }else if (chance > .25f)
            {
                return ObstacleType.SpikyBall;
            }
            else
            {
                return ObstacleType.Rocket;
            }
        }

        Debug.LogError("Mission Didn't get ObstacleType, Type: " + type.ToString());
        return ObstacleType.None;
    }



    #region Public Methods
    /// <summary>
    /// Called by SaveLoadManager after loading. It leaves CurrentMission untouched;
    /// GetCurrentMissions or SetMissions refresh that on their next call.
    /// </summary>
    public static void SetMissoinNum(int x)
    {
        MissionNum = x;
    }
    public static int GetMissionNum()
    {
        return MissionNum;
    }
    /// <summary>
    /// Refreshes the set before returning it, so callers see the set for the current MissionNum
    /// even before a round starts.
    /// </summary>
    public static List<Mission> GetCurrentMissions()
    {
        UpdateCurrentMission();

        return CurrentMission;
    }
    #region check for mission completnce
    /// <summary>
    /// Returns false at the first unmet mission and true only when each mission reaches its Amount,
    /// so an empty set counts as complete. Each test is "target greater than current", so reaching
    /// exactly the target satisfies it.
    /// </summary>
    public static bool CompleatedMission()
    {

        foreach(Mission mis in CurrentMission)
        {
            switch(mis.missionType)
            {
                case MissionType.SurviveFor:
                    if(mis.Amount > TimeManager.GetRoundTime())
                    {
                        return false;
                    }
                    break;
                case MissionType.CollectCrystals:
                    if (mis.Amount > RoundCrystalsNum)
                    {
                        return false;
                    }
                    break;
                case MissionType.CloseCall:
                    if (mis.Amount > CloseCallDic[mis.obstacleType])
                    {
                        return false;
                    }
                    break;
                case MissionType.CycleAround:
                    if (mis.Amount > CycleDic[mis.obstacleType])
                    {
                        return false;
                    }
                    break;
                case MissionType.TimeLeft:
                    if (mis.Amount > TimerPanel.GetHightsTime())
                    {
                        return false;
                    }
                    break;
            }
        }

        return true;
    }
    /// <summary>
    /// Advances as if the set were completed, without checking progress. It then reruns
    /// SetMissions, which shows the next set and resets the tallies.
    /// </summary>
    public void SkipMission()
    {
        MissionDone();
        SetMissions(this.gameObject);
    }
    /// <summary>
    /// Reports the finished number before incrementing it; finishing set 15 unlocks the Egypt
    /// planet. Clearing CurrentMission empties the list it refers to. Past set 15, that empty list
    /// is what lets UpdateCurrentMission generate a new set.
    /// </summary>
    private static void MissionDone()
    {
        AnalysisManager.FinishedMissionNum(MissionNum);
        if(MissionNum == 15)
        {
            PlanetManager.SetEgyptStatus(true);
        }
        MissionNum++;
        CurrentMission.Clear();
    }
    #endregion
    #region Variables set from other Scripts
    public static int GetCrystalsCollected()
    {
        return RoundCrystalsNum;
    }
    /// <summary>
    /// Indexes directly, so the type must be a key in the dictionary.
    /// </summary>
    public static int GetCycleAround(ObstacleType type)
    {
        return CycleDic[type];
    }
    public static int GetCloseCallTo(ObstacleType type)
    {
        return CloseCallDic[type];
    }
    #endregion
    #endregion
}
