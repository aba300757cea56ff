/*
 * Static event hub for gameplay: components add handlers to static events, and other code raises
 * them through the Call methods. Each Call method invokes its event when it has handlers and
 * otherwise only logs a warning naming it. Events carry a GameObject, an ObstacleType or nothing.
 * Because the events are static, a handler stays attached until removed, which is why listeners
 * here remove theirs in OnDisable.
 */
using UnityEngine;
using System;

namespace GlobalVars
{
    public class EventsClass : MonoBehaviour
    {
        public delegate void ObjectDelegate(GameObject obj);
        /// <summary>
        /// AsteroidsManager and CamMovement listen for the car object.
        /// </summary>
        public static event ObjectDelegate SetCar;
        public static event ObjectDelegate SetSpaceship;
        public delegate void ObstacleDelegate(ObstacleType obs);
        /// <summary>
        /// CamMovement zooms on both obstacle events and ignores the type passed.
        /// </summary>
        public static event ObstacleDelegate CloseCallTo;
        public static event ObstacleDelegate CycleAround;

        public static event Action PlayerKilled;
        /// <summary>
        /// Raised by AdsManager after a finished revive video.
        /// </summary>
        public static event Action PlayerRevived;
        /// <summary>
        /// AnalysisManager sends its GameOver event when this is raised.
        /// </summary>
        public static event Action PlayerDead;

        /// <summary>
        /// AsteroidsManager resets its position and AdsManager may show its skippable ad.
        /// </summary>
        public static event Action RestartGame;
        /// <summary>
        /// CamShake stops and snaps back on pause, and resumes reacting on continue.
        /// </summary>
        public static event Action GamePaused;
        public static event Action GameContinued;

        /// <summary>
        /// Raised by Crystal on pickup.
        /// </summary>
        public static event Action CrystalCollected;

        public static void CallGamePaused()
        {
            // The null check is needed because invoking an event with no handlers throws a
            // NullReferenceException.
            if (GamePaused != null)
            {
                GamePaused();
            }
            else
            {
                // An empty event is only logged, so callers never get an exception.
                Debug.LogWarning("The GamePaused Event is Empty!");
            }
        }
        public static void CallGameContinued()
        {
            if (GameContinued != null)
            {
                GameContinued();
            }
            else
            {
                Debug.LogWarning("The GameContinued Event is Empty!");
            }
        }
        public static void CallPlayerKilled()
        {
            if (PlayerKilled != null)
            {
                PlayerKilled();
            }
            else
            {
                Debug.LogWarning("The PlayerKilled Event is Empty!");
            }
        }
        public static void CallPlayerRevived()
        {
            if (PlayerRevived != null)
            {
                PlayerRevived();
            }
            else
            {
                Debug.LogWarning("The PlayerRevived Event is Empty!");
            }
        }
        public static void CallPlayerDead()
        {
            if (PlayerDead != null)
            {
                PlayerDead();
            }
            else
            {
                Debug.LogWarning("The PlayerDead Event is Empty!");
            }
        }
        public static void CallRestartGame()
        {
            if (RestartGame != null)
            {
                RestartGame();
            }
            else
            {
                Debug.LogWarning("The RestartGame Event is Empty!");
            }
        }
        public static void CallSetCar(GameObject car)
        {
            if (SetCar != null)
            {
                // Passes the car to every handler, such as the ones that arm asteroids and move
                // the camera target.
                SetCar(car);
            }
            else
            {
                Debug.LogWarning("The SetCar  Event is Empty!");
            }
        }
        public static void CallSetSpaceship(GameObject ship)
        {
            if (SetSpaceship != null)
            {
                // CamMovement also follows the ship through the same ObjectDelegate type.
                SetSpaceship(ship);
            }
            else
            {
                Debug.LogWarning("The SetSpaceship Event is Empty!");
            }
        }

        public static void CallCrystalCollected()
        {
            if (CrystalCollected != null)
            {
                CrystalCollected();
            }
            else
            {
                Debug.LogWarning("The CrystalCollected Event is Empty!");
            }
        }

        public static void CallCloseCallTo(ObstacleType obs)
        {
            if (CloseCallTo != null)
            {
                // The obstacle type is passed through unchanged to each handler.
                CloseCallTo(obs);
            }
            else
            {
                Debug.LogWarning("The CloseCallTo Event is Empty!");
            }
        }

        public static void CallCycleAround(ObstacleType obs)
        {
            if (CycleAround != null)
            {
                // Same pattern as CallCloseCallTo, and CamMovement treats both events alike.
                CycleAround(obs);
            }
            else
            {
                Debug.LogWarning("The CycleAround Event is Empty!");
            }
        }

    }

}
