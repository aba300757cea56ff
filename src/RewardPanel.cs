/*
 * Daily reward dialog. RewardNumIs marks one reward button as claimable, and ShowRewardPanel
 * enables only that button. Claiming adds the crystals from the matching RewardValues entry,
 * clears the claimable flag and the menu marker, and records the day. Closing the dialog always
 * brings the main menu back.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPanel : MonoBehaviour
{
	MenuPanel menu;
	CrystalsPanel CP;
	Animator anim;

	int RewardNum;

	bool ShowReward;

	[SerializeField] Button XButton;

	[Space, SerializeField] int[] RewardValues;
	[SerializeField] Button[] rewaredsButtons;

	void Awake()
	{
		anim = GetComponent<Animator>();
		menu = FindObjectOfType<MenuPanel>();
		CP = FindObjectOfType<CrystalsPanel>();
	}

	/// <summary>
	/// x indexes both rewaredsButtons and RewardValues, so it must be within both arrays.
	/// </summary>
	public void RewardNumIs(int x)
	{
		RewardNum = x;
		ShowReward = true;
	}

	public void ShowRewardPanel()
	{
		CP.Show();
		anim.SetTrigger("Show");
		XButton.interactable = true;

		foreach (Button button in rewaredsButtons)
		{
			button.interactable = false;
		}

		// With no pending reward, every reward button stays disabled and only the close button
		// works.
		if (!ShowReward)
		{
			return;
		}
		rewaredsButtons[RewardNum].interactable = true;
	}

	/// <summary>
	/// num is a zero-based index, while the analytics and save calls receive num + 1 as the day.
	/// For example, the first button claims RewardValues[0] and reports day 1.
	/// </summary>
	public void GetRewardValue(int num)
	{
		ShowReward = false;
		HidePanel();
		menu.DeactivateShowRewared();
		EconomyManager.AddCrystals(RewardValues[num]);
		MessagePanel.ShowCashMessage("+" + RewardValues[num].ToString(), Color.green);
		AnalysisManager.CollectedRewaredDay(num + 1);
		SaveLoadManager.UpdateLastRewardData(num + 1);
	}

	public void HidePanel()
	{
		CP.Hide();
		anim.SetTrigger("Hide");
		XButton.interactable = false;
		menu.ShowMenu();
	}
}
