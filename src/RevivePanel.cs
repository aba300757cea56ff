/*
 * Revive dialog shown when the player is killed. It offers a paid revive, whose price rises with
 * each revive in a run, or a revive ad, while a clock counts down. PlayerRevived hides the dialog,
 * and PlayerDead resets the price. When the clock runs out, EndCountDown raises PlayerDead itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePanel : MonoBehaviour
{
	AdsManager adManager;
	DeathPanel deathPanel;
	Animator anim;
	Button reviveButton;
	Text revivalCostText;
	Image revivalCostImage;

	/// <summary>
	/// Starts at 50 and goes up by 50 each time Hide runs. The first revive in a run costs 50, the
	/// second 100 and the third 150, until PlayerDead resets it.
	/// </summary>
	int RevivalCost = 50;

	[SerializeField] Button[] PanelButtons;
	[SerializeField] Image ClockImage;
	[SerializeField]  float FullClockTime;

	float timer;
	bool CountDown;

	[SerializeField] Color ShowColor= new Color(255,255,255,255);
	[SerializeField] Color TransparentColor = new Color(255,255,255,50);

	void Awake()
	{
		anim = GetComponent<Animator>();
		deathPanel = FindObjectOfType<DeathPanel>();
		adManager = FindObjectOfType<AdsManager>();
		reviveButton = transform.GetChild(2).GetComponent<Button>();
		revivalCostImage = transform.GetChild(2).GetChild(0).GetComponent<Image>();
		revivalCostText = transform.GetChild(2).GetChild(1).GetComponent<Text>();
	}

	void OnEnable()
	{
		GlobalVars.EventsClass.PlayerKilled += Show;
		GlobalVars.EventsClass.PlayerRevived += Hide;
		GlobalVars.EventsClass.PlayerDead += Reset;
	}

	void OnDisable()
	{
		GlobalVars.EventsClass.PlayerKilled -= Show;
		GlobalVars.EventsClass.PlayerRevived -= Hide;
		GlobalVars.EventsClass.PlayerDead -= Reset;
	}

	/// <summary>
	/// This also runs from EndCountDown, which raises the cost once more, but the PlayerDead event
	/// that follows resets it to 50.
	/// </summary>
	void Hide()
	{
		RevivalCost += 50;
		anim.SetTrigger("Hide");
		CountDown = false;
	}

	void Show()
	{	
		ButtonActivated(true);
		ClockImage.fillAmount = 1;
		// The revive button is enabled only when the player can afford the current cost; otherwise
		// its cost label and icon use the faded colour. This is why Revive pays without checking
		// the balance again.
		if (EconomyManager.HaveEnoughCrystals(RevivalCost))
		{
			ReviveButtonState(true);
		}
		else
		{
			ReviveButtonState(false);
		}

		anim.SetTrigger("Show");
	}

	void Reset()
	{
		RevivalCost = 50;
	}

	void ReviveButtonState(bool x)
	{
		reviveButton.interactable = x;
		revivalCostText.text = RevivalCost.ToString();
		if (x)
		{
		revivalCostText.color = ShowColor;
		revivalCostImage.color = ShowColor;
		}
		else
		{
		revivalCostText.color = TransparentColor;
		revivalCostImage.color = TransparentColor;
		}
	}

	/// <summary>
	/// Nothing else starts the clock: Show only fills the clock image, and counting begins only
	/// when this is called.
	/// </summary>
	public void StartClockDown()
	{
		CountDown = true;
		timer = FullClockTime;
	}

	/// <summary>
	/// The panel buttons are disabled first so a second tap cannot pay twice before the dialog
	/// hides.
	/// </summary>
	public void Revive()
	{
		ButtonActivated(false);
		EconomyManager.Pay(RevivalCost);
		CountDown = false;
		GlobalVars.EventsClass.CallPlayerRevived();
	}

	public void ShowReviveAd()
	{
		if (adManager.IsAdsReady())
		{
			ButtonActivated(false);
			adManager.ShowReviveVideo();
		}
		else
		{
			MessagePanel.ShowScreenMessage("Sorry, Ads Not Avaliable Now", Color.yellow);
		}

	}

	public void EndCountDown()
	{
		ButtonActivated(false);
		Hide();
		CountDown = false;
		GlobalVars.EventsClass.CallPlayerDead();
	}

	void Update()
	{
		// Example: with FullClockTime 5, after 2 seconds timer is 3 and the image fill is 0.6.
		// Once timer goes below zero, EndCountDown runs and stops further counting.
		if (!CountDown)
		{
			return;
		}

		timer -= Time.deltaTime;
		ClockImage.fillAmount = timer / FullClockTime;
		if (timer < 0)
		{
			EndCountDown();
		}
	}

	void ButtonActivated(bool x)
	{
		foreach (Button item in PanelButtons)
		{
			item.interactable = x;
		}
	}
}
