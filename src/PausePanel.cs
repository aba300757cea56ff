/*
 * Drives the pause screen. GamePaused shows the buttons and one progress row per current mission,
 * and PlayerKilled, GameContinued and PlayerDead hide them again. The row set is picked by mission
 * count, and each row gets the mission text and a completion fraction. That fraction is built from
 * the live counters of the matching manager. Continue and Menu only raise GameContinued or
 * PlayerDead, and the hiding then happens through those events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour
{
	SittingsPanel sittings;
	Animator anim;

	/// <summary>
	/// Holds whichever row list SetMissionsInfo picked last, so that Hide can switch off the rows
	/// Show turned on. It starts empty, so a Hide before any Show only hides the buttons.
	/// </summary>
	List<PausePanelMission> CurrentsPanelsMission = new List<PausePanelMission>();

	[SerializeField] List<PausePanelMission> MisisonOne;
	[SerializeField] List<PausePanelMission> TwoMissions;
	[SerializeField] List<PausePanelMission> ThreeMissions;
	[Space, SerializeField]GameObject[] AllButtons;

	void Awake()
	{
		anim = GetComponent<Animator>();
		sittings = FindObjectOfType<SittingsPanel>();
	}

	void OnEnable()
	{
		GlobalVars.EventsClass.PlayerKilled += Hide;
		GlobalVars.EventsClass.GamePaused += Show;
		GlobalVars.EventsClass.GameContinued += Hide;
		GlobalVars.EventsClass.PlayerDead += Hide;
	}

	void OnDisable()
	{
		GlobalVars.EventsClass.PlayerKilled -= Hide;
		GlobalVars.EventsClass.GamePaused -= Show;
		GlobalVars.EventsClass.GameContinued -= Hide;
		GlobalVars.EventsClass.PlayerDead -= Hide;
	}

	public void Show()
	{
		foreach (GameObject go in AllButtons)
		{
			go.SetActive(true);
		}
		SetMissionsInfo();
	}

	void Hide()
	{
		foreach (GameObject go in AllButtons)
		{
			go.SetActive(false);
		}

		foreach (PausePanelMission panelMission in CurrentsPanelsMission)
		{
			panelMission.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each list in the inspector must have at least as many rows as its mission count, because the
	/// loop indexes them directly.
	/// </summary>
	void SetMissionsInfo()
	{
		List<Mission> currentMissions = MissionManager.GetCurrentMissions();

		switch (currentMissions.Count)
		{
			case 1:
				CurrentsPanelsMission = MisisonOne;
				break;
			case 2:
				CurrentsPanelsMission = TwoMissions;
				break;
			case 3:
				CurrentsPanelsMission = ThreeMissions;
				break;
			default:
				Debug.LogError("Wrong currentMission lenght: " + currentMissions.Count);
				break;
		}

		for (int i = 0; i < currentMissions.Count; i++)
		{
			CurrentsPanelsMission[i].gameObject.SetActive(true);
			CurrentsPanelsMission[i].SetMission(currentMissions[i].MissionString(), MissionCompletionPercentage(currentMissions[i]));
		}
	}

	/// <summary>
	/// The progress counter is chosen by mission type and then divided by the target, capped at 1.
	/// For example, surviving 30 seconds of a 60 second mission gives 0.5, and 75 seconds gives 1.
	/// An unknown type logs an error and returns 0.
	/// </summary>
	float MissionCompletionPercentage(Mission mis)
	{
		float amount;

		switch (mis.missionType)
		{
			case GlobalVars.MissionType.SurviveFor:
				amount = TimeManager.GetRoundTime();
				break;
			case GlobalVars.MissionType.CollectCrystals:
				amount = MissionManager.GetCrystalsCollected();
				break;
			case GlobalVars.MissionType.CycleAround:
				amount = MissionManager.GetCycleAround(mis.obstacleType);
				break;
			case GlobalVars.MissionType.CloseCall:
				amount = MissionManager.GetCloseCallTo(mis.obstacleType);
				break;
			case GlobalVars.MissionType.TimeLeft:
				amount = TimerPanel.GetHightsTime();
				break;
			default:
				Debug.LogError("Wrong Mission Type: " + mis.missionType);
				return 0;
		}

		if (amount >= mis.Amount)
		{
			return 1;
		}
		return amount/ mis.Amount;
	}

	#region Buttons Functions

	public void Continue()
	{
		GlobalVars.EventsClass.CallGameContinued();
	}

	/// <summary>
	/// The pause view is hidden before settings open, because settings are opened with false rather
	/// than true.
	/// </summary>
	public void Sittings()
	{
		Hide();
		sittings.ShowSittings(false);
	}

	public void Menu()
	{
		GlobalVars.EventsClass.CallPlayerDead();
	}

	#endregion
}
