/*
 * Holds one mission's type, target amount and the obstacle it applies to, and builds the text
 * shown to the player. The obstacle type changes the wording only for CycleAround and CloseCall
 * missions; the other types ignore it.
 */
using UnityEngine;

public class Mission
{
    public GlobalVars.MissionType missionType;
    public int Amount;
    public GlobalVars.ObstacleType obstacleType;

    public Mission(GlobalVars.MissionType mission,int amount, GlobalVars.ObstacleType obstacle){
        missionType = mission;
        Amount = amount;
        obstacleType = obstacle;
    }

    public string MissionString() {
        switch (missionType) {
            case GlobalVars.MissionType.CollectCrystals:
            return "Collect " + Amount + " Crystals";
            case GlobalVars.MissionType.SurviveFor:
            return "Survive For " + Amount + " Sec";
            case GlobalVars.MissionType.TimeLeft:
            return "Reach total of " + Amount + " Sec";
            case GlobalVars.MissionType.CycleAround:
                string s1 = string.Empty;
                // DartLauncher gets a spaced name, Any gets its own sentence, and other obstacles
                // use their enum name as is. Example: CycleAround with 3 and DartLauncher reads
                // "Circle around 3 Different Dart Launcher".
                if (obstacleType == GlobalVars.ObstacleType.DartLauncher) {
                    s1 = "Dart Launcher";
                } else if (obstacleType == GlobalVars.ObstacleType.Any) {
                    return "Circle around anything " + Amount + " times";
                } else {
                    s1 = obstacleType.ToString();
                }
                return "Circle around " + Amount + " Different " + s1;
            case GlobalVars.MissionType.CloseCall:
                string s2 = string.Empty;
                if (obstacleType == GlobalVars.ObstacleType.DartLauncher) {
                    s2 = "Dart Launcher";
                } else if (obstacleType == GlobalVars.ObstacleType.Any) {
                    return "Survive " + Amount + " Close Calls";
                } else {
                    s2 = obstacleType.ToString();
                }
                return "Survive " + Amount + " " + s2 + " Close Calls";
        }

        // Reached only for a mission type without a case above; callers then get an empty string.
        Debug.LogError("No mission text for: " + missionType.ToString());

        return string.Empty;
    }

}
