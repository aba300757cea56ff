using System.Collections.Generic;
using UnityEngine;
using GlobalVars;

/// <summary>
/// What happens to the car: killed by an obstacle's body, close calls and circles around obstacles
/// (the first child of their CycleFlag is the zone), and the helicopters whose radar it enters.
/// </summary>
public class CarBrain : MonoBehaviour, ICamTarget
{
    Rigidbody rb;

    CycleFlag CurrentFlag;
    Vector3 LastDirection;
    float CycledAngle;

    List<Helicopter> Trackers = new List<Helicopter>();

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    void OnEnable()
    {
        EventsClass.PlayerKilled += PutAway;
        EventsClass.PlayerDead += PutAway;
    }
    void OnDisable()
    {
        EventsClass.PlayerKilled -= PutAway;
        EventsClass.PlayerDead -= PutAway;
    }

    public GameObject CamTarget()
    {
        return gameObject;
    }

    /// <summary>
    /// The car taken from the pool at the death spot drives on from rest.
    /// </summary>
    public void ReviveCar()
    {
        rb.velocity = Vector3.zero;
        CurrentFlag = null;
    }

    /// <summary>
    /// A car that is put away inside a zone gets no exit, so it lets go of zones and helicopters here.
    /// </summary>
    void PutAway()
    {
        foreach (Helicopter heli in Trackers)
        {
            heli.ReleasPlayer();
        }
        Trackers.Clear();
        CurrentFlag = null;

        gameObject.SetActive(false);
    }

    #region Triggers
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            AnalysisManager.SetKiller(KilledBy.Obstacle);
            PlayerManager.KillPlayer();
            return;
        }

        if (other.CompareTag("Radar"))
        {
            Helicopter heli = other.transform.parent.GetComponent<Helicopter>();
            heli.StartTrackPlayer();
            Trackers.Add(heli);
            return;
        }

        CycleFlag flag = ZoneFlag(other);
        if (flag != null)
        {
            CurrentFlag = flag;
            LastDirection = DirectionFrom(flag);
            CycledAngle = 0;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Radar"))
        {
            Helicopter heli = other.transform.parent.GetComponent<Helicopter>();
            heli.ReleasPlayer();
            Trackers.Remove(heli);
            return;
        }

        CycleFlag flag = ZoneFlag(other);
        if (flag != null)
        {
            if (flag == CurrentFlag)
            {
                CurrentFlag = null;
            }
            EventsClass.CallCloseCallTo(flag.type);
        }
    }

    CycleFlag ZoneFlag(Collider other)
    {
        Transform parent = other.transform.parent;
        if (parent == null)
        {
            return null;
        }

        CycleFlag flag = parent.GetComponent<CycleFlag>();
        if (flag == null || parent.GetChild(0) != other.transform)
        {
            return null;
        }
        return flag;
    }
    #endregion

    #region Cycle Around
    /// <summary>
    /// Adds up the angle the car turns around the obstacle inside its zone; each full turn counts.
    /// </summary>
    void FixedUpdate()
    {
        if (CurrentFlag == null)
        {
            return;
        }

        Vector3 Direction = DirectionFrom(CurrentFlag);
        CycledAngle += Vector3.SignedAngle(LastDirection, Direction, CurrentFlag.transform.up);
        LastDirection = Direction;

        if (Mathf.Abs(CycledAngle) >= 360)
        {
            CycledAngle -= Mathf.Sign(CycledAngle) * 360;
            EventsClass.CallCycleAround(CurrentFlag.type);
        }
    }

    Vector3 DirectionFrom(CycleFlag flag)
    {
        return Vector3.ProjectOnPlane(transform.position - flag.transform.position, flag.transform.up);
    }
    #endregion
}
