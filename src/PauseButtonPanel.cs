/*
 * Controls the in-game pause button. It shows the button when the SetCar, PlayerRevived or
 * GameContinued events fire and hides it on PlayerKilled or GamePaused. Pressing the button raises
 * GamePaused, so this panel hides its own button through that event.
 */
using UnityEngine;

public class PauseButtonPanel : MonoBehaviour
{
	Animator anim;

	[SerializeField] GameObject PauseButton;

	void Awake()
	{
		anim = GetComponent<Animator>();
		PauseButton = transform.GetChild(0).gameObject;
	}

	void OnEnable()
	{
		GlobalVars.EventsClass.SetCar += ShowObj;
		GlobalVars.EventsClass.PlayerRevived += Show;
		GlobalVars.EventsClass.PlayerKilled += Hide;
		GlobalVars.EventsClass.GameContinued += Show;
		GlobalVars.EventsClass.GamePaused += Hide;
	}

	void OnDisable()
	{
		GlobalVars.EventsClass.SetCar -= ShowObj;
		GlobalVars.EventsClass.PlayerRevived -= Show;
		GlobalVars.EventsClass.PlayerKilled -= Hide;
		GlobalVars.EventsClass.GameContinued -= Show;
		GlobalVars.EventsClass.GamePaused -= Hide;
	}

	/// <summary>
	/// SetCar passes a GameObject, so it needs this overload; the car argument is ignored.
	/// </summary>
	void ShowObj(GameObject car)
	{
		PauseButton.SetActive(true);
	}

	void Show()
	{
		PauseButton.SetActive(true);
	}

	void Hide()
	{
		PauseButton.SetActive(false);
	}

	public void PauseGame()
	{
		GlobalVars.EventsClass.CallGamePaused();
	}
}
