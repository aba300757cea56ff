/*
 * Holds the music and effect volumes in static fields so other code can read them through the
 * static getters. Music drops to 35% while the game is paused or the player is dead, and returns
 * to full level when play continues or a spaceship is set. The panel also swaps between settings
 * and credits, and on closing settings it returns to the menu or the pause panel, depending on
 * where settings were opened from.
 */
using UnityEngine;
using UnityEngine.UI;

public class SittingsPanel : MonoBehaviour
{
	/// <summary>
	/// Starts low, so music plays at 35% until GameContinued or SetSpaceship fires.
	/// </summary>
	private static float MusicMultiplier = 0.35f;
	private static float MusicVolume = 1;
	private static float SFXVolume = 1;

	private PausePanel pause;
	private MenuPanel menu;
	private Animator anim;
	[SerializeField]
	private GameObject[] Background;

	[Space]
	[SerializeField]
	private GameObject sittingsPanel;
	[SerializeField]
	private GameObject credigPanel;

	private void Awake()
	{
		anim = GetComponent<Animator>();

		pause = FindObjectOfType<PausePanel>();
		menu = FindObjectOfType<MenuPanel>();
	}

	private void OnEnable()
	{
		GlobalVars.EventsClass.GamePaused += Low;
		GlobalVars.EventsClass.GameContinued += Normal;
		GlobalVars.EventsClass.PlayerDead += Low;
		GlobalVars.EventsClass.SetSpaceship += NormalObj;
	}
	private void OnDisable()
	{
		GlobalVars.EventsClass.GamePaused -= Low;
		GlobalVars.EventsClass.GameContinued -= Normal;
		GlobalVars.EventsClass.PlayerDead -= Low;
		GlobalVars.EventsClass.SetSpaceship -= NormalObj;
	}

	private void Low()
	{
		MusicMultiplier = 0.35f;
	}
	private void Normal()
	{
		MusicMultiplier = 1f;
	}
	private void NormalObj(GameObject ship)
	{
		Normal();
	}

	/// <summary>
	/// Set by ShowSittings; HideSittings uses it to pick the panel to reopen.
	/// </summary>
	private bool FromMenu = false;
	public void ShowSittings(bool fromMenu)
	{
		SetBackgroundTo(true);
		sittingsPanel.SetActive(true);
		FromMenu = fromMenu;
	}

	public void HideSittings()
	{
		SetBackgroundTo(false);
		sittingsPanel.SetActive(false);
		if (FromMenu)
		{
			menu.ShowMenu();
		}
		else
		{
			pause.Show();
		}
	}

	public void ShowCredit()
	{
		sittingsPanel.SetActive(false);
		credigPanel.SetActive(true);
	}

	public void HideCredit()
	{
		sittingsPanel.SetActive(true);
		credigPanel.SetActive(false);
	}

	[SerializeField]
	private Slider MusicSldier;
	[SerializeField]
	private Slider SFXSldier;

	public void UpdateVolumes()
	{
		MusicVolume = MusicSldier.value;
		SFXVolume = SFXSldier.value;
	}

	public static float GetMusicVolume()
	{
		// Example: a music slider of 0.8 while paused gives 0.8 × 0.35 = 0.28.
		return MusicVolume * MusicMultiplier;
	}

	public static float GetSFXVolume()
	{
		return SFXVolume;
	}

	private void SetBackgroundTo(bool x)
	{
		foreach (var bg in Background)
		{
			bg.SetActive(x);
		}
	}
}
