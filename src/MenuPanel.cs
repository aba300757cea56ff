/*
 * Runs the main menu: it finds the other panels and managers in Awake, hides itself when the
 * SetSpaceship event fires and reappears on RestartGame. The shop, settings, daily reward and car
 * menu buttons each disable their own button, play the Hide animation and open their panel;
 * ShowMenu later re-enables every one of them. A planet index moved by the arrow buttons drives
 * UpdateUI, which sets the button states and labels and passes the index to
 * PlanetManager.SetPlanet. Starting a game goes through a planet lock check and a fuel check
 * before PlayerManager.SpawnShip is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MenuPanel : MonoBehaviour
{
	ShopPanel shop;
	SittingsPanel sittings;
	PlayerManager playerManager;
	PlanetManager planetManager;
	RewardPanel rewardPanel;
	CarMenuPanel carMenuPanel;
	FullPanel full;

	Animator anim;


	[SerializeField] Camera GameCam;
	[SerializeField] GameObject CarMenuCam;

	[Space, SerializeField] Button UIStartButton;
	[SerializeField] Button ShopButton;
	[SerializeField] Button SettingsButton;
	[SerializeField] Button DailyButton;
	[SerializeField] Button CarMeun;
	[Space, SerializeField] Text StartButtonText;
		[SerializeField] GameObject PlayText;
		[SerializeField] GameObject PayText;
	[Space, SerializeField] Button LeftArrowButton;
	[Space, SerializeField] Button RightArrowButton;
	[Space, SerializeField] GameObject RewardRedCyrcle;

	/// <summary>
	/// Index of the selected planet, starting at 0. UpdateUI handles 0, 1 and 2, and it disables
	/// the left arrow at 0 and the right arrow at 2, so the arrows alone keep the index in that
	/// range.
	/// </summary>
	int CurrentPlanet;

	/// <summary>
	/// While set, ShowMenu skips its Show trigger. The next HideMenu also skips its Hide trigger
	/// and clears the flag, so the flag covers exactly one HideMenu call.
	/// </summary>
	[HideInInspector] public bool SkipAnim;




	void Awake()
	{
		anim = GetComponent<Animator>();
		UIStartButton = GetComponentInChildren<Button>();
		playerManager = FindObjectOfType<PlayerManager>();
		planetManager = FindObjectOfType<PlanetManager>();
		rewardPanel = FindObjectOfType<RewardPanel>();
		sittings = FindObjectOfType<SittingsPanel>();
		carMenuPanel = FindObjectOfType<CarMenuPanel>();
		full = FindObjectOfType<FullPanel>();
		shop = FindObjectOfType<ShopPanel>();
	}

	void OnEnable()
	{
		GlobalVars.EventsClass.SetSpaceship += HideMenu;
		GlobalVars.EventsClass.RestartGame += ShowMenu;
	}

	void OnDisable()
	{
		GlobalVars.EventsClass.SetSpaceship -= HideMenu;
		GlobalVars.EventsClass.RestartGame -= ShowMenu;
	}

	/// <summary>
	/// Besides animating, this switches rendering back to the game camera and shows the fuel
	/// display again, undoing CarMenu. It re-enables all five buttons that the Open methods and
	/// CarMenu disable, then refreshes the planet controls.
	/// </summary>
	public void ShowMenu()
	{
		if (!SkipAnim)
		{
			anim.SetTrigger("Show");
		}
		
		GameCam.enabled = true;
		CarMenuCam.SetActive(false);
		full.Show(true);

		UIStartButton.interactable = true;
		ShopButton.interactable = true;
		SettingsButton.interactable = true;
		DailyButton.interactable = true;
		CarMeun.interactable = true;

		UpdateUI();
	}

	public void HideMenu(GameObject ship)
	{
		if (!SkipAnim)
		{
			anim.SetTrigger("Hide");
		}
		else
		{
			SkipAnim = false;
		}
	}

	#region ButtonsFunctions

	/// <summary>
	/// Planet 1 is refused with an on-screen message until PlanetManager.GetEgyptStatus returns
	/// true; every other planet goes straight to Play.
	/// </summary>
	public void StartGame()
	{
		if ((CurrentPlanet == 1) && (!PlanetManager.GetEgyptStatus()))
		{
			MessagePanel.ShowScreenMessage("Reach Level 15 First", Color.yellow);
		}
		else
		{
			Play();
		}
	}

	void Play()
	{
		// With an empty tank the refill panel opens and nothing is spawned. Otherwise the start
		// button is disabled before spawning, so a second tap cannot spawn another ship.
		if (FullPanel.OutOfFull())
		{
			MessagePanel.ShowScreenMessage("Out Of Fuel", Color.yellow);
			full.OpenRefillPanel();
			return;
		}
		UIStartButton.interactable = false;
		playerManager.SpawnShip();
	}

	/// <summary>
	/// The button stays disabled until ShowMenu runs again, which stops the panel from being opened
	/// twice.
	/// </summary>
	public void OpenShop()
	{
		ShopButton.interactable = false;
		anim.SetTrigger("Hide");
		shop.Show(true);
	}

	public void OpenSittings()
	{
		SettingsButton.interactable = false;
		anim.SetTrigger("Hide");
		sittings.ShowSittings(true);
	}

	public void OpenRewardPanel()
	{
		DailyButton.interactable = false;
		anim.SetTrigger("Hide");
		rewardPanel.ShowRewardPanel();
	}

	#endregion

	#region Arrows

	public void LeftArrow()
	{
		CurrentPlanet--;
		UpdateUI();
	}

	public void RightArrow()
	{
		CurrentPlanet++;
		UpdateUI();
	}

	public void CarMenu()
	{
		// The game camera is disabled and the car menu camera object is activated so the car menu
		// view renders instead; ShowMenu reverses both changes.
		CarMeun.interactable = false;
		GameCam.enabled = false;
		CarMenuCam.SetActive(true);
		anim.SetTrigger("Hide");
		full.Show(false);
		carMenuPanel.Show();
	}

	/// <summary>
	/// For example, RightArrow from planet 0 gives 1. If GetEgyptStatus is false, both arrows stay
	/// usable, the start button is disabled and shows the unlock text. A value outside 0 to 2 only
	/// logs an error, but it is still passed to SetPlanet.
	/// </summary>
	void UpdateUI()
	{
		if (CurrentPlanet == 0)
		{
			LeftArrowButton.interactable = false;
			RightArrowButton.interactable = true;
			UIStartButton.interactable = true;
			StartButtonText.text = "Play";
			PlayText.SetActive(true);
			PayText.SetActive(false);
		}
		else if (CurrentPlanet == 1)
		{
			if (PlanetManager.GetEgyptStatus())
			{
				LeftArrowButton.interactable = true;
				RightArrowButton.interactable = true;
				UIStartButton.interactable = true;
				PlayText.SetActive(true);
				PayText.SetActive(false);
				StartButtonText.text = "Play";
			}
			else
			{
				LeftArrowButton.interactable = true;
				RightArrowButton.interactable = true;
				UIStartButton.interactable = false;
				PlayText.SetActive(true);
				StartButtonText.text = "Finish Mission 15 to unlock";
			}
		}
		else if (CurrentPlanet == 2)
		{
			LeftArrowButton.interactable = true;
			RightArrowButton.interactable = false;
			UIStartButton.interactable = false;
			PlayText.SetActive(true);
			PayText.SetActive(false);
			StartButtonText.text = "Coming Soon";
		}
		else
		{
			Debug.LogError("Wrong planet num: " + CurrentPlanet);
		}

		planetManager.SetPlanet(CurrentPlanet);
	}

	#endregion

	#region Twitter Faceboot

	public void OpenFacebook()
	{
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}

	public void OpenTwitter()
	{
		Application.OpenURL("https://twitter.com/ExampleStudio_Games");
	}

	#endregion

	#region GamePlayService

	public void Leader()
	{
		GPS.ShowLeader();
	}

	public void Achievements()
	{
		GPS.ShowAchievements();
	}

	#endregion

	/// <summary>
	/// These toggle the marker on the daily reward button; RewardPanel.GetRewardValue turns it off
	/// once a reward is claimed.
	/// </summary>
	public void ActivateShowRewared()
	{
		RewardRedCyrcle.SetActive(true);
	}

	public void DeactivateShowRewared()
	{
		RewardRedCyrcle.SetActive(false);
	}
}
