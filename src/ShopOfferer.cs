/*
 * Listens for OpenShopPageHandler events and, when a ShopSubway instance exists, opens the shop,
 * shows the requested page and hides the other four. It then raises TopHeaderHandler with that
 * page's header index for TopPagesSelector. The page names must match the strings sent by
 * ItemOfferer.
 */
using UnityEngine;

public class ShopOfferer : MonoBehaviour
{
	public GameObject VipPage;
	public GameObject GoldPage;
	public GameObject TrainsPage;
	public GameObject SkinsPage;
	public GameObject CitiesPage;

	#region Subscribe on events
	private void OnEnable () 
	{
		EventAgregator.AddListener("OpenShopPageHandler", OnOpenShopPage);
	}
	private void OnDisable () 
	{
		EventAgregator.RemoveListener("OpenShopPageHandler", OnOpenShopPage);
	}
	#endregion
	
	private void OnOpenShopPage (object param)
	{
		// The cast throws if the payload is neither a string nor null; a null name falls through
		// to the default case.
		string namePage = (string)param;
		
		// Without a shop there is nothing to open, so page visibility is left unchanged.
		if (ShopSubway.Instance)
		{
			ShopSubway.Instance.OpenShop();
		}
		else
		{
			return;
		}
		
		switch (namePage)
		{
			case "VipPage":
				VipPage.SetActive(true);
				GoldPage.SetActive(false);
				TrainsPage.SetActive(false);
				SkinsPage.SetActive(false);
				CitiesPage.SetActive(false);
				// Header indices do not follow the enum order: Gold is 0, VIP 1, Trains 2, Skins 3
				// and Cities 4.
				EventAgregator.Invoke("TopHeaderHandler", 1);
				break;
			case "GoldPage":
				VipPage.SetActive(false);
				GoldPage.SetActive(true);
				TrainsPage.SetActive(false);
				SkinsPage.SetActive(false);
				CitiesPage.SetActive(false);
				EventAgregator.Invoke("TopHeaderHandler", 0);
				break;
			case "TrainsPage":
				VipPage.SetActive(false);
				GoldPage.SetActive(false);
				TrainsPage.SetActive(true);
				SkinsPage.SetActive(false);
				CitiesPage.SetActive(false);
				EventAgregator.Invoke("TopHeaderHandler", 2);
				break;
			case "SkinsPage":
				VipPage.SetActive(false);
				GoldPage.SetActive(false);
				TrainsPage.SetActive(false);
				SkinsPage.SetActive(true);
				CitiesPage.SetActive(false);
				EventAgregator.Invoke("TopHeaderHandler", 3);
				break;
			case "CitiesPage":
				VipPage.SetActive(false);
				GoldPage.SetActive(false);
				TrainsPage.SetActive(false);
				SkinsPage.SetActive(false);
				CitiesPage.SetActive(true);
				EventAgregator.Invoke("TopHeaderHandler", 4);
				break;
			// An unknown name hides every page but still sends header index 1, the same index the
			// VIP page uses.
			default:
				VipPage.SetActive(false);
				GoldPage.SetActive(false);
				TrainsPage.SetActive(false);
				SkinsPage.SetActive(false);
				CitiesPage.SetActive(false);
				EventAgregator.Invoke("TopHeaderHandler", 1);
				break;
		}
	}
}
