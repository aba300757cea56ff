/*
 * Shows the current mission texts during a run and offers a paid skip. The mission view appears
 * when the SetSpaceship event fires and hides on SetCar. SetMission fills a fixed set of text
 * slots chosen by how many missions there are. The skip flow swaps the mission view for a skip
 * view, disables the drop button while that view is open, and on confirmation charges crystals
 * before skipping.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionsPanel : MonoBehaviour
{
	AdsManager adsManager;
	ControlButtonsPanel CBP;
	MissionManager MM;

	GameObject MisPanel;
	GameObject SkipPanel;

	/// <summary>
	/// The layout in SetMission indexes up to 4, so this array needs at least five entries.
	/// </summary>
	[SerializeField] Text[] MissionsText;

	/// <summary>
	/// Price of one skip, in crystals.
	/// </summary>
	int SkipMissionCost = 250;

	void Awake()
	{
		adsManager = FindObjectOfType<AdsManager>();
		CBP = FindObjectOfType<ControlButtonsPanel>();
		MM = FindObjectOfType<MissionManager>();
		MisPanel = transform.GetChild(0).gameObject;
		SkipPanel = transform.GetChild(1).gameObject;
	}

	void OnEnable()
	{
		GlobalVars.EventsClass.SetSpaceship += Show;
		GlobalVars.EventsClass.SetCar += Hide;
	}

	void OnDisable()
	{
		GlobalVars.EventsClass.SetSpaceship -= Show;
		GlobalVars.EventsClass.SetCar -= Hide;
	}

	void Show(GameObject ship)
	{
		MisPanel.SetActive(true);
		SkipPanel.SetActive(false);
	}

	void Hide(GameObject car)
	{
		MisPanel.SetActive(false);
		SkipPanel.SetActive(false);
	}

	/// <summary>
	/// One mission uses slot 1 and two missions use slots 3 and 4, while three missions use slots 0
	/// to 2. Any other count, including an empty list, leaves every slot hidden and logs an error.
	/// </summary>
	public void SetMission(List<Mission> list)
	{
		foreach (Text text in MissionsText)
		{
			text.gameObject.SetActive(false);
		}

		if (list.Count == 1)
		{	
			SetText(MissionsText[1], list[0]);
		}
		else if (list.Count == 2)
		{
			SetText(MissionsText[3], list[0]);
			SetText(MissionsText[4], list[1]);
		}
		else if (list.Count == 3)
		{
			SetText(MissionsText[0], list[0]);
			SetText(MissionsText[1], list[1]);
			SetText(MissionsText[2], list[2]);
		}
		else
		{
			Debug.LogError("Wrong Missions num, it's: " + list.Count);
		}
	}

	void SetText(Text text, Mission mis)
	{
		text.gameObject.SetActive(true);
		text.text = mis.MissionString();
	}

	public void ShowSkipPanel()
	{
		MisPanel.SetActive(false);
		SkipPanel.SetActive(true);
		CBP.DeactivateDropButton();
	}

	public void HideSkipPanel()
	{
		MisPanel.SetActive(true);
		SkipPanel.SetActive(false);
		CBP.ActivateDropButton();
	}

	/// <summary>
	/// The views and the drop button are restored before the payment check, so both outcomes return
	/// to the mission view. On success, payment comes first, then the skip, then the timer text
	/// refresh.
	/// </summary>
	public void SkipMission()
	{
		MisPanel.SetActive(true);
		SkipPanel.SetActive(false);
		CBP.ActivateDropButton();

		if (EconomyManager.HaveEnoughCrystals(SkipMissionCost))
		{
			EconomyManager.Pay(SkipMissionCost);
			MM.SkipMission();
			TimerPanel.UpdateMissionText();
		}
		else
		{
			MessagePanel.ShowScreenMessage("Sorry, Not Enough Crystals!", Color.yellow);
		}
	}
}
