/*
 * Spawns the player's spaceship and car from the pool and handles the car's death and revival. A
 * kill saves the car's pose. A revival spawns a new car at that pose with a short invincibility
 * window. A final death moves the car away and drops the reference. New ships and cars are
 * announced through EventsClass so other managers can react.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GlobalVars;

public class PlayerManager : MonoBehaviour
{
    private MeshesHandlerManager MHM;

    #region Spawn Points

    private List<Transform> ShipSpawnPoints = new List<Transform>();

    /// <summary>
    /// Seconds after a revival during which KillPlayer is ignored.
    /// </summary>
    private float InvincibilityTime = 3.0f;
    #endregion

    private GameObject TheCar;
    private Vector3 DeathPos = Vector3.zero;
    private Quaternion DeathRot = Quaternion.identity;

    #region Functions After Setting 

    /// <summary>
    /// Static selection that SaveLoadManager saves and restores. SetCarType also updates the car
    /// menu.
    /// </summary>
    private static PrefabTypes CarType = PrefabTypes.CarOne;

    public static void SetCarType(PrefabTypes type)
    {
        CarType = type;
        CarMenuPanel.SetSelectedCarNum(type);
    }
    public static PrefabTypes GetCarType()
    {
        return CarType;
    }

    private void Awake()
    {
        // Only one spawn point is collected, so SpawnShip always uses child 0.
        ShipSpawnPoints.Add(transform.GetChild(0));

        MHM = FindObjectOfType<MeshesHandlerManager>();
    }
    #endregion

    #region Car Revival Code
    private void OnEnable()
    {
        EventsClass.PlayerRevived += ReviveCar;
        EventsClass.PlayerKilled += SaveDeathTransform;
        EventsClass.PlayerDead += ResetCarPos;
    }
    private void OnDisable()
    {
        EventsClass.PlayerRevived -= ReviveCar;
        EventsClass.PlayerKilled -= SaveDeathTransform;
        EventsClass.PlayerDead -= ResetCarPos;
    }

    /// <summary>
    /// Places the new car at the pose saved by SaveDeathTransform, which must have run on the
    /// preceding kill.
    /// </summary>
    private void ReviveCar()
    {
        GameObject OurCar = MasterPool.Get(CarType);

        OurCar.transform.position = DeathPos;
        OurCar.transform.rotation = DeathRot;

        TheCar = OurCar;
        MHM.HandleCar(OurCar);

        OurCar.GetComponent<CarBrain>().ReviveCar();

        EventsClass.CallSetCar(OurCar);

        StartCoroutine(RevivingTime());

    }
    private void SaveDeathTransform()
    {
        // Reads TheCar, so a car must already have been spawned by SpawnCar or ReviveCar.
        DeathPos = TheCar.transform.position;
        DeathRot = TheCar.transform.rotation;
    }
    private void ResetCarPos()
    {
        // Moves the car out to (0, 50, 0) and clears TheCar. A new car is needed before the next
        // kill can be recorded.
        TheCar.transform.position = new Vector3(0, 50, 0);
        TheCar.transform.rotation = Quaternion.identity;

        TheCar = null;
    }
    #endregion

    #region More Methods

    /// <summary>
    /// Kills during the invincibility window are dropped. Otherwise the PlayerKilled event fires,
    /// and SaveDeathTransform is one of its handlers.
    /// </summary>
    public static void KillPlayer()
    {
        if(JustRevived)
        {
            return;
        }

        EventsClass.CallPlayerKilled();
    }

    #endregion

    #region Spawn Ship
    public void SpawnShip()
    {
        GameObject OurShip = MasterPool.Get(PrefabTypes.PlayerSpaceship);
        Transform SpawnPos = ShipSpawnPoints[Random.Range(0, ShipSpawnPoints.Count)];

        OurShip.transform.position = SpawnPos.position;
        OurShip.transform.rotation = SpawnPos.rotation;

        EventsClass.CallSetSpaceship(OurShip);
    }
    #endregion

    #region Spawn Car
    public void SpawnCar(Transform ship)
    {
        GameObject OurCar = MasterPool.Get(CarType);

        OurCar.transform.position = ship.position;
        OurCar.transform.rotation = ship.rotation;

        TheCar = OurCar;
        MHM.HandleCar(OurCar);

        EventsClass.CallSetCar(OurCar);
    }
    #endregion

    #region Some Other processes

    private IEnumerator RevivingTime()
    {
        JustRevived = true;

        yield return new WaitForSeconds(InvincibilityTime);

        JustRevived = false;
    }

    /// <summary>
    /// Static so the static KillPlayer can read it; the RevivingTime coroutine sets and clears it.
    /// </summary>
    private static bool JustRevived = false;
    #endregion
}
