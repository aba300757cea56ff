/*
 * Drives the shop screen: Show plays the show animation, enables the close button and opens the
 * crystals panel, and Hide reverses that before returning to whichever screen the last Show call
 * named.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour
{
	private AdsManager adsManager;
	private CrystalsPanel CP;
	private Animator anim;
	private MenuPanel menu;
	private CarMenuPanel CMP;

	[SerializeField]
	private UnityEngine.UI.Button XButton;
	private bool BackToMain = true;

	void Awake()
	{
		anim = GetComponent<Animator>();
		menu = FindObjectOfType<MenuPanel>();
		adsManager = FindObjectOfType<AdsManager>();
		CMP = FindObjectOfType<CarMenuPanel>();
		CP = FindObjectOfType<CrystalsPanel>();
	}

	public void Show(bool backToMain)
	{
		// Remembered so Hide knows whether to reopen the main menu or the car menu.
		BackToMain = backToMain;
		anim.SetTrigger("Show");
		XButton.interactable = true;
		CP.Show();
	}

	public void Hide()
	{
		anim.SetTrigger("Hide");
		XButton.interactable = false;
		CP.Hide();
		if (BackToMain)
		{
			menu.ShowMenu();
		}
		else
		{
			CMP.Show();
		}
	}

	public void ShowAd()
	{
		// When no ad is ready, the player gets a yellow on-screen message instead.
		if (adsManager.IsAdsReady())
		{
			adsManager.ShowShopAd();
		}
		else
		{
			MessagePanel.ShowScreenMessage("Sorry, Ads Not Avaliable Now", Color.yellow);
		}
	}
}
