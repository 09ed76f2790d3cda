/*
 * Asks the shop to open the page chosen in the inspector by raising OpenShopPageHandler on
 * EventAgregator with the page name as a string, which ShopOfferer matches against its own page
 * names.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOfferer : MonoBehaviour
{
	public PagesShop TypeOffer;
	public enum PagesShop
	{
		VipPage,
		GoldPage,
		TrainsPage,
		SkinsPage,
		CitiesPage
	}

	public void OpenOffer()
	{
		// Any value outside the enum falls back to the VIP page.
		switch (TypeOffer)
		{
			case PagesShop.VipPage:
				EventAgregator.Invoke("OpenShopPageHandler", "VipPage");
				break;
			case PagesShop.GoldPage:
				EventAgregator.Invoke("OpenShopPageHandler", "GoldPage");
				break;
			case PagesShop.TrainsPage:
				EventAgregator.Invoke("OpenShopPageHandler", "TrainsPage");
				break;
			case PagesShop.SkinsPage:
				EventAgregator.Invoke("OpenShopPageHandler", "SkinsPage");
				break;
			case PagesShop.CitiesPage:
				EventAgregator.Invoke("OpenShopPageHandler", "CitiesPage");
				break;
			default:
				EventAgregator.Invoke("OpenShopPageHandler", "VipPage");
				break;
		}
	}
}
