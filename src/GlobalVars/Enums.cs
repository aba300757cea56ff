/*
 * Shared enums for obstacles, missions, pooled prefabs, sound effects and what ended a run, plus a
 * delegate with no parameters.
 */
namespace GlobalVars
{
    public enum ObstacleType
    {
        None,
        Any,
        Column,
        DartLauncher,
        Rocket,
        SpikyBall
    }

    public enum MissionType
    {
        CollectCrystals,
        SurviveFor,
        CloseCall,
        CycleAround,
        TimeLeft
    }

    /// <summary>
    /// One prefab per type in MasterPool.
    /// </summary>
    public enum PrefabTypes
    {
        MayaPlanet,
        EgyptianiPlanet,
        ComingSoonPlanet,
        SpikyBall,
        Pyramid,
        DartTurretMaya,
        DartTurretEgypt,
        ColumeHolderMaya,
        ColumeHolderEygpt,
        MayaCrystal,
        EgyptCrystal,
        CrystaleExplosion,
        PlayerSpaceship,
        CarOne,
        CarTwo,
        CarThree,
        CarFour,
        Asteroid,
        Helicopter,
        UIMessage,
        ScreenMessage,
        CashMessage
    }

    /// <summary>
    /// SFXManager indexes its Clips array with (int)type, so Cash picks Clips[0] and Beb picks
    /// Clips[3]; adding or reordering members changes which clip plays.
    /// </summary>
    public enum SFXtype
    {
        Cash,
        Crystal,
        Tick,
        Beb
    }

    /// <summary>
    /// What ended the run, reported with the GameOver event.
    /// </summary>
    public enum KilledBy
    {
        Timer,
        Obstacle,
        Asteroid,
        Helicopter
    }

    /// <summary>
    /// A file that imports both System and GlobalVars must qualify Action, because the bare name is
    /// then ambiguous.
    /// </summary>
    public delegate void Action();
}
