/*
 * Runs a countdown that starts at 17 seconds once a car is set and adds time for crystals (+2),
 * close calls (+3) and full cycles (+4). When the count reaches zero it kills the player by
 * raising PlayerKilled. Game events pause and resume the count, hide the text, or reset the round.
 * HightsTime keeps the largest value the countdown reached since the last reset. Before a car is
 * set, the same text shows the mission number instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerPanel : MonoBehaviour
{
	/// <summary>
	/// Static so the static UpdateMissionText can write to it; that call needs Awake to have run
	/// first.
	/// </summary>
	private static Text timerText = null;

	private RectTransform rectT;

	private static int HightsTime;
	private static int TimeNum;
	private bool count = false;
	private bool UpdateTheText;

	private float NeededScale = 1;
	private float ScaleSpeed = 3f;

	private int RoundStartTime = 17;

	private void Awake()
	{
		rectT = transform.GetChild(0).GetComponent<RectTransform>();
		timerText = transform.GetChild(0).GetComponent<Text>();

		TimeNum = RoundStartTime;
		HightsTime = RoundStartTime;
	}

	private void OnEnable()
	{
		GlobalVars.EventsClass.SetSpaceship += ShowLevel;
		GlobalVars.EventsClass.SetCar += ShowScore;
		GlobalVars.EventsClass.PlayerDead += HideScore;
		GlobalVars.EventsClass.PlayerKilled += OnKilled;
		GlobalVars.EventsClass.PlayerRevived += OnRevive;
		GlobalVars.EventsClass.GamePaused += HideScore;
		GlobalVars.EventsClass.GameContinued += ShowScore;
		GlobalVars.EventsClass.RestartGame += ResetScore;
		GlobalVars.EventsClass.CrystalCollected += AddCrystal;
		GlobalVars.EventsClass.CycleAround += AddFullCycle;
		GlobalVars.EventsClass.CloseCallTo += AddCloseCall;
	}
	private void OnDisable()
	{
		GlobalVars.EventsClass.SetSpaceship -= ShowLevel;
		GlobalVars.EventsClass.SetCar -= ShowScore;
		GlobalVars.EventsClass.PlayerDead -= HideScore;
		GlobalVars.EventsClass.PlayerKilled -= OnKilled;
		GlobalVars.EventsClass.PlayerRevived -= OnRevive;
		GlobalVars.EventsClass.GamePaused -= HideScore;
		GlobalVars.EventsClass.GameContinued -= ShowScore;
		GlobalVars.EventsClass.RestartGame -= ResetScore;
		GlobalVars.EventsClass.CrystalCollected -= AddCrystal;
		GlobalVars.EventsClass.CycleAround -= AddFullCycle;
		GlobalVars.EventsClass.CloseCallTo -= AddCloseCall;
	}

	private void ShowLevel(GameObject ship)
	{
		timerText.color = Color.white;
		timerText.gameObject.SetActive(true);
		UpdateMissionText();
	}

	private void ShowScore(GameObject car)
	{
		timerText.text = TimeNum.ToString();
		// From here on, Update rewrites the text each frame and replaces the mission label;
		// ResetScore turns this off again.
		UpdateTheText = true;
		count = true;
	}

	private void HideScore()
	{
		count = false;
		timerText.gameObject.SetActive(false);
	}

	//Show score when continue
	private void ShowScore()
	{
		timerText.gameObject.SetActive(true);
		count = true;
	}

	private void OnKilled()
	{
		count = false;
	}

	private void OnRevive()
	{
		count = true;
		// A player revived with 0, 1 or 2 seconds left gets 10 more, so 0 becomes 10.
		if(TimeNum < 3)
		{
			TimeNum += 10;
		}
	}
	
	private void ResetScore()
	{
		count = false;
		UpdateTheText = false;
		TimeNum = RoundStartTime;
		HightsTime = TimeNum;
	}

	private void AddCrystal()
	{
		TimeNum += 2;

		if (TimeNum > HightsTime)
		{
			HightsTime = TimeNum;
		}
	}

	private void AddCloseCall(GlobalVars.ObstacleType type)
	{
		TimeNum += 3;

		if (TimeNum > HightsTime)
		{
			HightsTime = TimeNum;
		}
	}

	private void AddFullCycle(GlobalVars.ObstacleType type)
	{
		TimeNum += 4;

		if (TimeNum > HightsTime)
		{
			HightsTime = TimeNum;
		}
	}

	// Update is called once per frame
	private float timer = 0;
	private void Update()
	{
		if (count && SecondPassed())
		{
			// Example: a tick at 10 gives 9, which makes the text jump to 4× scale and beep; each
			// later tick below 10 does the same.
			TimeNum -= 1;

			if (TimeNum < 10)
			{
				NeededScale = 4f;
				SFXManager.PlaySFXFor(GlobalVars.SFXtype.Beb);
			}
			if (TimeNum == 0)
			{
				AnalysisManager.SetKiller(GlobalVars.KilledBy.Timer);
				MessagePanel.ShowScreenMessage("Out Of Time", Color.red);
				GlobalVars.EventsClass.CallPlayerKilled();
			}
		}

		if (UpdateTheText)
		{
			UpdateText();
		}
	}

	bool SecondPassed()
	{
		// Because timer starts at 0, the first call fires once Time.time is past zero, and later
		// calls fire at most once per second of game time.
		if (timer < Time.time)
		{
			timer = Time.time + 1f;
			return true;
		}
		return false;
	}

	private void UpdateText()
	{
		timerText.text = TimeNum.ToString();

		if (TimeNum >= 10)
			timerText.color = Color.white;
		else
			timerText.color = Color.red;

		// Eases the scale back toward 1; at 60 fps each frame closes 3/60 = 5% of the gap, so 4
		// becomes 3.85.
		NeededScale = Mathf.Lerp(NeededScale, 1f, ScaleSpeed * Time.deltaTime);
		rectT.localScale = new Vector3(NeededScale, NeededScale, NeededScale);
	}

	public static int GetHightsTime()
	{
		return HightsTime;
	}

	public static void UpdateMissionText()
	{
		timerText.text = "Mission: " + MissionManager.GetMissionNum().ToString();
	}
}
