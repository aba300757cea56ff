/*
 * Fuel refill dialog. Both refill paths refuse when the tank is already full. Video plays an ad
 * when one is ready, and Pay spends crystals and refills at once. Each successful path saves data
 * right away. Closing the dialog brings the main menu back.
 */
using UnityEngine;

public class RefillPanel : MonoBehaviour
{
	AdsManager ads;
	MenuPanel menu;
	ShopPanel shop;
	Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator>();
		menu = FindObjectOfType<MenuPanel>();
		ads = FindObjectOfType<AdsManager>();
		shop = FindObjectOfType<ShopPanel>();
	}

	public void Show()
	{
		anim.SetTrigger("Show");
	}

	public void Hide()
	{
		anim.SetTrigger("Hide");
		menu.ShowMenu();
	}

	public void Video()
	{
		if (FullPanel.IsTankFull())
		{
			MessagePanel.ShowScreenMessage("Fuel Tank is Full", Color.green);
			return;
		}

		if (ads.IsAdsReady())
		{
			ads.ShowAddFuel();
			SaveLoadManager.SaveData();
		}
		else
		{
			MessagePanel.ShowScreenMessage("Sorry, Ads Not Avaliable Now", Color.yellow);
		}
	}

	/// <summary>
	/// The price is 500 crystals. When the player is short, the dialog hides and the shop opens
	/// instead, and no message is shown.
	/// </summary>
	public void Pay()
	{
		if (FullPanel.IsTankFull())
		{
			MessagePanel.ShowScreenMessage("Fuel Tank is Full", Color.green);
			return;
		}

		if (EconomyManager.HaveEnoughCrystals(500))
		{
			EconomyManager.Pay(500);
			FullPanel.FullFuel();
			SaveLoadManager.SaveData();
		}
		else
		{
			anim.SetTrigger("Hide");
			shop.Show(true);
		}
	}
}
