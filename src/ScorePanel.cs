/*
 * Keeps a static run score that other code reads through GetScore. It adds points on the
 * CrystalCollected, CloseCallTo and CycleAround events and resets only on RestartGame. The score
 * label shows on SetCar and GameContinued and hides on GamePaused and PlayerDead. The label text
 * is rewritten every FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorePanel : MonoBehaviour
{
	/// <summary>
	/// Static, so the score keeps its value outside the run until RestartGame resets it. For
	/// example, two crystals, one close call and one full cycle give 20 + 15 + 25 = 60.
	/// </summary>
	private static int ScoreNum = 0;
	private static Text scoreText = null;

	void Awake()
	{
		scoreText = transform.GetChild(0).GetComponent<Text>();
	}

	void OnEnable()
	{
		GlobalVars.EventsClass.SetCar += ShowScore;
		GlobalVars.EventsClass.GamePaused += HideScore;
		GlobalVars.EventsClass.GameContinued += ShowScore;
		GlobalVars.EventsClass.PlayerDead += HideScore;
		GlobalVars.EventsClass.RestartGame += ResetScore;
		GlobalVars.EventsClass.CrystalCollected += AddCrystal;
		GlobalVars.EventsClass.CycleAround += AddFullCycle;
		GlobalVars.EventsClass.CloseCallTo += AddCloseCall;
	}

	void OnDisable()
	{
		GlobalVars.EventsClass.SetCar -= ShowScore;
		GlobalVars.EventsClass.GamePaused -= HideScore;
		GlobalVars.EventsClass.GameContinued -= ShowScore;
		GlobalVars.EventsClass.PlayerDead -= HideScore;
		GlobalVars.EventsClass.RestartGame -= ResetScore;
		GlobalVars.EventsClass.CrystalCollected -= AddCrystal;
		GlobalVars.EventsClass.CycleAround -= AddFullCycle;
		GlobalVars.EventsClass.CloseCallTo -= AddCloseCall;
	}

	void ShowScore(GameObject car)
	{
		scoreText.gameObject.SetActive(true);
	}

	void HideScore()
	{
		scoreText.gameObject.SetActive(false);
	}

	/// <summary>
	/// SetCar needs the GameObject overload, while GameContinued needs this one, which takes no
	/// argument.
	/// </summary>
	void ShowScore()
	{
		scoreText.gameObject.SetActive(true);
	}

	private static void ResetScore()
	{
		ScoreNum = 0;
	}

	private static void AddCrystal()
	{
		ScoreNum += 10;
	}

	private static void AddCloseCall(GlobalVars.ObstacleType type)
	{
		// Any obstacle type earns the same 15 points; the type argument is ignored, as it is in
		// AddFullCycle.
		ScoreNum += 15;
	}

	private static void AddFullCycle(GlobalVars.ObstacleType type)
	{
		ScoreNum += 25;
	}

	void FixedUpdate()
	{
		// The label is rewritten on every physics step whether or not the score changed, so it
		// needs no separate refresh call.
		scoreText.text = "Score: " + ScoreNum;
	}

	public static int GetScore()
	{
		return ScoreNum;
	}
}
