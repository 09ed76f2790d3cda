/*
 * Buys the in-app item IdInApp from a promo window. On success it plays a coin sound and closes
 * the window. On failure it logs analytics, updates ShopSubway's restore state and may show an
 * interstitial ad.
 */
using UnityEngine;

public class ItemPromo : MonoBehaviour {

	public GameObject WindowPromo;
	public string IdInApp;

	public void TryBuy () {

		if (PELLATORStoreManager.Instance.inited) {
		  ShopSubway.Instance.CheckRestore(false);
		  PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID(IdInApp), OnSuccessBuy, OnFailedBuy);
		} else {
		  HelperAlarm.Instance.CrossAlarm();
		}
	}

	public void OnSuccessBuy (PELLATORItemBase item) {
		SoundPlayer.Instance.Play("coins", 1f);
		WindowPromo.SetActive(false);
	}

	public void OnFailedBuy (PELLATORItemBase item) {
		Debug.Log("Отказ транзакции или откат пользователя в окне");
		AnalyticsGame.FailInAppBuy();
		ShopSubway.Instance.CheckRestore(true);
		ShowAd();
	}

	public void ShowAd()
	{
		// The first failure only stores the key, so the ad is shown from the second failure
		// onward.
		if (PlayerPrefsHelper.HasKey("FirstTimeShowAd"))
		{
			AMEvents.Ad.Interstitial.Show();
		}
		else
		{
			PlayerPrefsHelper.SetInt("FirstTimeShowAd", 1);
		}
	}
	
	public bool IsBought () {
		return PELLATORStoreManager.Instance ? PELLATORStoreManager.Instance.FindItemByID(IdInApp).bought : false;
	}
}
