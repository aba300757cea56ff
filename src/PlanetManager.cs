/*
 * Builds the playable planet from pooled prefabs. It picks the planet type, places the planet at a
 * fixed point, lays out obstacles and crystals around it, and hands every spawned object to
 * MeshesHandlerManager. Spawn positions come from fixed coordinate tables and from six child
 * transforms, so the order of the children matters. Switching planets deactivates the previous
 * objects before spawning the new ones. Static members let other scripts read the current planet,
 * its type, the car object and whether Egypt is unlocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GlobalVars;

public class PlanetManager : MonoBehaviour
{
    private MeshesHandlerManager MHM;

    [SerializeField] private Material BlueSky;
    [SerializeField] private Material PurpleSky;

    /// <summary>
    /// Every object spawned for the current planet, including the planet itself. SetPlanet uses
    /// this list to deactivate them all.
    /// </summary>
    private List<GameObject> AllPlanetObj = new List<GameObject>();

    /// <summary>
    /// Static, so the chosen planet outlives any one instance.
    /// </summary>
    private static PrefabTypes PlanetType = PrefabTypes.MayaPlanet;


    /// <summary>
    /// Set by SpawnPlanet before any obstacles are spawned, because the spawn helpers call
    /// AdjustRot on it.
    /// </summary>
    public static PlanetGravity CurrentPlanet;

    private Vector3 PlanetPos = new Vector3(0, -50, 0);

    #region Locations
    /// <summary>
    /// Six points, each 50 units from PlanetPos along one axis. (0,0,0) is straight above the
    /// centre (0,-50,0), (0,-100,0) is straight below, and the rest sit at ±50 on x and z.
    /// </summary>
    List<Vector3> SixSidesPos = new List<Vector3>(6)
    {
        new Vector3(0,0,0),
        new Vector3(50, -50, 0),
        new Vector3(-50, -50, 0),
        new Vector3(0, -50, 50),
        new Vector3(0, -50, -50),
        new Vector3(0, -100, 0)
    };

    /// <summary>
    /// Two heights used by the ring spawns. -17 is 33 above the centre's y of -50, and -84 is 34
    /// below it.
    /// </summary>
    float[] TwoMidY = { -17, -50 - 34};

    /// <summary>
    /// 35.35534 times √2 is 50, so the four diagonal crystals at the centre's height sit 50 units
    /// out horizontally.
    /// </summary>
    float CrystalsDiagonalZandX = -35.35534f;
    float CrystalsZorX = 38;

    /// <summary>
    /// 26.87006 times √2 is 38, so the diagonal turrets sit the same horizontal distance out as the
    /// on-axis crystals at CrystalsZorX.
    /// </summary>
    float EightSlide = 26.87006f;

    List<Transform> HelicopterSpawnPos = new List<Transform>();
    List<Transform> SpikyWheelTran = new List<Transform>();
    #endregion

    #region egypt planet
    private static bool UnlockedEgypt = false;
    /// <summary>
    /// Unlocking also reports progress through GPS.PlanetProgress. This happens whenever true is
    /// passed, including when a save is loaded.
    /// </summary>
    public static void SetEgyptStatus(bool x) 
    {
        UnlockedEgypt = x;
        if(x)
        {
            GPS.PlanetProgress();
        }
    }
    public static bool GetEgyptStatus()
    {
        return UnlockedEgypt;
    }
    #endregion

    #region Function After Setting
    /// <summary>
    /// GetChildren must run before SpawnPlanet, because spawning moving obstacles and helicopters
    /// reads the collected transforms.
    /// </summary>
    private void Awake()
    {
        MHM = FindObjectOfType<MeshesHandlerManager>();
        GetChildren();

        SpawnPlanet();
    }

    /// <summary>
    /// Depends on child order: children 0 and 1 are helicopter spawn points and children 2 to 5 are
    /// moving-obstacle points. At least six children are required.
    /// </summary>
    private void GetChildren()
    {
        #region Helicopters
        HelicopterSpawnPos.Add(transform.GetChild(0));
        HelicopterSpawnPos.Add(transform.GetChild(1));
        #endregion
        #region SpikyWheel
        SpikyWheelTran.Add(transform.GetChild(2));
        SpikyWheelTran.Add(transform.GetChild(3));
        SpikyWheelTran.Add(transform.GetChild(4));
        SpikyWheelTran.Add(transform.GetChild(5));
        #endregion
    }
    #endregion

    #region Set Car For Spikes
    private void OnEnable()
    {
        EventsClass.SetCar += SetCar;
    }
    private void OnDisable()
    {
        EventsClass.SetCar -= SetCar;
    }
    /// <summary>
    /// Static copy of the latest car announced through the SetCar event, readable by other scripts.
    /// </summary>
    public static GameObject CarObject;
    private void SetCar(GameObject car)
    {
        CarObject = car;
    }
    #endregion

    #region Spawn Planet 

    /// <summary>
    /// Maps 0, 1 and 2 to Maya, Egypt and coming-soon. Any other value logs an error and respawns
    /// the previously selected type. Old objects are only deactivated, not destroyed.
    /// </summary>
    public void SetPlanet(int x)
    {
        foreach(GameObject obj in AllPlanetObj)
        {
            obj.SetActive(false);
        }

        AllPlanetObj.Clear();

        switch (x)
        {
            case 0:
                PlanetType = PrefabTypes.MayaPlanet;
                break;
            case 1:
                PlanetType = PrefabTypes.EgyptianiPlanet;
                break;
            case 2:
                PlanetType = PrefabTypes.ComingSoonPlanet;
                break;
            default:
                Debug.LogError("Wrong Planet Type: " + x);
                break;
        }

        SpawnPlanet();
    }

    /// <summary>
    /// The planet is added to AllPlanetObj first, so it goes to HandlePlanet along with its
    /// obstacles.
    /// </summary>
    private void SpawnPlanet()
    {
        GameObject PlanetGameObject = MasterPool.Get(PlanetType);
        PlanetGameObject.transform.position = PlanetPos;

        CurrentPlanet = PlanetGameObject.GetComponent<PlanetGravity>();

        AllPlanetObj.Add(PlanetGameObject);

        SpawnObstacles();
    }
    /// <summary>
    /// For Maya or Egypt this sets the skybox and spawns 4 moving obstacles, 2 helicopters, 8
    /// turrets, 6 column holders and 12 crystals. The coming-soon planet gets no obstacles and
    /// keeps the current skybox.
    /// </summary>
    private void SpawnObstacles()
    {
        if(PlanetType == PrefabTypes.MayaPlanet)
        {
            RenderSettings.skybox = PurpleSky;

            SpawnMoving(PrefabTypes.SpikyBall);
            SpawnHelicopters();
            EightSidesSpawn(PrefabTypes.DartTurretMaya);
            SixSidesSpawn(PrefabTypes.ColumeHolderMaya);
            SpawnCrystalsType(PrefabTypes.MayaCrystal);
        }
        else if (PlanetType == PrefabTypes.EgyptianiPlanet)
        {
            RenderSettings.skybox = BlueSky;

            SpawnMoving(PrefabTypes.Pyramid);
            SpawnHelicopters();
            EightSidesSpawn(PrefabTypes.DartTurretEgypt);
            SixSidesSpawn(PrefabTypes.ColumeHolderEygpt);
            SpawnCrystalsType(PrefabTypes.EgyptCrystal);
        }
        else if(PlanetType == PrefabTypes.ComingSoonPlanet)
        {

        }
        else
        {
            Debug.LogError("Wrong type for a Planet, it's" + PlanetType.ToString());
        }

        MHM.HandlePlanet(AllPlanetObj);
    }

    private void SpawnMoving(PrefabTypes type)
    {
        foreach (Transform Pos in SpikyWheelTran)
        {
            GameObject GameObj = MasterPool.Get(type);
            GameObj.transform.position = Pos.position;
            GameObj.transform.rotation = Pos.rotation;

            CurrentPlanet.AdjustRot(GameObj);
            AllPlanetObj.Add(GameObj);
        }
    }
    /// <summary>
    /// Helicopters keep the child transform's rotation and skip AdjustRot, unlike the other spawns.
    /// </summary>
    private void SpawnHelicopters()
    {
        foreach (Transform Pos in HelicopterSpawnPos)
        {
            GameObject GameObj = MasterPool.Get(PrefabTypes.Helicopter);
            GameObj.transform.position = Pos.position;
            GameObj.transform.rotation = Pos.rotation;

            AllPlanetObj.Add(GameObj);
        }
    }
    /// <summary>
    /// Four diagonal points at each of the two heights, eight turrets in all.
    /// </summary>
    private void EightSidesSpawn(PrefabTypes type)
    {
        foreach(float yPos in TwoMidY)
        {
            SpawnAt(type, new Vector3( EightSlide, yPos, EightSlide));
            SpawnAt(type, new Vector3(-EightSlide, yPos, EightSlide));
            SpawnAt(type, new Vector3( EightSlide, yPos,-EightSlide));
            SpawnAt(type, new Vector3(-EightSlide, yPos,-EightSlide));
        }
    }
    private void SixSidesSpawn(PrefabTypes type)
    {
        foreach(Vector3 pos in SixSidesPos)
        {
            GameObject GameObj = MasterPool.Get(type);
            GameObj.transform.position = pos;

            CurrentPlanet.AdjustRot(GameObj);
            AllPlanetObj.Add(GameObj);
        }
    }

    /// <summary>
    /// Eight on-axis crystals at the two heights plus four diagonal ones at the centre's height,
    /// twelve in all.
    /// </summary>
    private void SpawnCrystalsType(PrefabTypes type)
    {
        foreach(float yPos in TwoMidY)
        {
            SpawnAt(type, new Vector3(0, yPos, CrystalsZorX));
            SpawnAt(type, new Vector3(0, yPos, -CrystalsZorX));
            SpawnAt(type, new Vector3(CrystalsZorX, yPos, 0));
            SpawnAt(type, new Vector3(-CrystalsZorX, yPos, 0));
        }
        SpawnAt(type, new Vector3( CrystalsDiagonalZandX, -50,  CrystalsDiagonalZandX));
        SpawnAt(type, new Vector3(-CrystalsDiagonalZandX, -50,  CrystalsDiagonalZandX));
        SpawnAt(type, new Vector3( CrystalsDiagonalZandX, -50, -CrystalsDiagonalZandX));
        SpawnAt(type, new Vector3(-CrystalsDiagonalZandX, -50, -CrystalsDiagonalZandX));
    }



    private void SpawnAt(PrefabTypes type, Vector3 pos)
    {
        GameObject GameObj = MasterPool.Get(type);
        GameObj.transform.position = pos;

        CurrentPlanet.AdjustRot(GameObj);
        AllPlanetObj.Add(GameObj);
    }

    /// <summary>
    /// Logs an error when the type is neither Maya nor Egypt, but still returns it.
    /// </summary>
    public static PrefabTypes CurrentPlanetType()
    {
        if(PlanetType != PrefabTypes.MayaPlanet && PlanetType != PrefabTypes.EgyptianiPlanet)
        {
            Debug.LogError("The Planet type is set to: " + PlanetType.ToString());
        }

        return PlanetType;
    }

    #endregion
}
