using UnityEngine;
using GlobalVars;

/// <summary>
/// Counts the run's time and owns Time.timeScale: the pause, the slow tutorial and back to normal.
/// </summary>
public class TimeManager : MonoBehaviour
{
    static float RoundTime;
    static float TutorialTimeScale = 0.3f;
    bool Counting;

    void OnEnable()
    {
        EventsClass.SetSpaceship += ResetTime;
        EventsClass.SetCar += StartCounting;
        EventsClass.PlayerKilled += StopCounting;
        EventsClass.PlayerDead += EndRound;
        EventsClass.GamePaused += Pause;
        EventsClass.GameContinued += EndTutorial;
    }
    void OnDisable()
    {
        EventsClass.SetSpaceship -= ResetTime;
        EventsClass.SetCar -= StartCounting;
        EventsClass.PlayerKilled -= StopCounting;
        EventsClass.PlayerDead -= EndRound;
        EventsClass.GamePaused -= Pause;
        EventsClass.GameContinued -= EndTutorial;
    }

    void ResetTime(GameObject ship)
    {
        RoundTime = 0;
        Counting = false;
    }
    void StartCounting(GameObject car)
    {
        Counting = true;
    }
    void StopCounting()
    {
        Counting = false;
    }
    /// <summary>
    /// The death panel counts with WaitForSeconds, so time runs again even when the run ends from
    /// the pause menu.
    /// </summary>
    void EndRound()
    {
        Counting = false;
        EndTutorial();
    }
    void Pause()
    {
        Time.timeScale = 0;
    }

    void Update()
    {
        if (Counting)
        {
            RoundTime += Time.deltaTime;
        }
    }

    public static float GetRoundTime()
    {
        return RoundTime;
    }

    /// <summary>
    /// Slows the game while the tutorial hint shows, without stopping it.
    /// </summary>
    public static void TutorialTime()
    {
        Time.timeScale = TutorialTimeScale;
    }

    public static void EndTutorial()
    {
        Time.timeScale = 1;
    }
}
