/*
 * Adds the shop's items to Store, then builds the shop UI and wires its buttons to Store and the
 * shop components. The ids registered first ("AllTrainsPack", "promoTrain", "subsWeek" and the
 * rest) are the ones the tiles, promos, sales and subscription buttons below refer to. Price,
 * InAppTile, PromoWindow and Sale build the repeated parts, each tied to an in-app id.
 */
using System.Linq;
using PELLATOR.Store;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// The shop: the purchase alarm (HelperAlarm), the shop window with its pages and header
        /// (ShopSubway, ShopOfferer, TopPagesSelector), the in-app tiles and prices, the subscription
        /// window, the sale and offer windows, and the VIP marks of the start screen.
        /// </summary>
        static partial void MenuStore(Transform canvas, Transform main)
        {
            // Concat appends to the arrays Store already holds, so earlier items stay and these
            // three come after them.
            Store.nonconsumables = Store.nonconsumables.Concat(new[] { Kit.Item<PELLATORItemNonconsumable>("AllTrainsPack", "$5.99"), Kit.Item<PELLATORItemNonconsumable>("UltimatePack", "$9.99"), Kit.Item<PELLATORItemNonconsumable>("promoTrain", "$1.99") }).ToArray();
            // Each subscription pairs a duration kind with its day count: 7, 30 or 365.
            Store.subscriptions = Store.subscriptions.Concat(new[]
            {
                Sub("subsWeek", "$1.99/week", SubscriptionDuration.Duration.Weekly, 7),
                Sub("subsMonth", "$4.99/month", SubscriptionDuration.Duration.Monthly, 30),
                Sub("subsYear", "$29.99/year", SubscriptionDuration.Duration.Yearly, 365),
            }).ToArray();

            var alarm = Kit.Ui("Alarm", canvas).AddComponent<HelperAlarm>();
            // The alarm's window starts hidden, and OK hides it again.
            alarm.AlarmWindow = Kit.Ui("Window", alarm.transform, false);
            Kit.Label(alarm.AlarmWindow.transform, "Text", "The purchase could not be made");
            Kit.Button(alarm.AlarmWindow.transform, "OK", alarm.AlarmWindow.SetActive, false);

            var shopObj = Kit.Ui("Shop", canvas);
            var shop = shopObj.AddComponent<ShopSubway>();
            var window = shop.ShopWindow = Kit.Ui("Window", shopObj.transform, false);
            var w = window.transform;
            var header = Kit.Ui("Header", w).AddComponent<TopPagesSelector>();
            // The header's CurColor is set by field name, with yellow converted to Color32.
            Kit.Set(header, "CurColor", (Color32)Color.yellow);
            var tabs = new[] { ItemOfferer.PagesShop.GoldPage, ItemOfferer.PagesShop.VipPage, ItemOfferer.PagesShop.TrainsPage, ItemOfferer.PagesShop.SkinsPage, ItemOfferer.PagesShop.CitiesPage };
            // Each tab label is its page name without "Page": GoldPage becomes "Gold"; Pages keeps
            // the labels' Text in tab order.
            header.Pages = tabs.Select(p => Offerer(header.transform, p.ToString().Replace("Page", ""), p).GetComponent<Text>()).ToArray();
            shop.GoldText = Kit.Label(w, "GoldCount");
            shop.SilverText = Kit.Label(w, "SilverCount");

            var featured = Kit.Ui("Featured", w).AddComponent<PromoChallenger>();
            // The promo ids match the non-consumables registered above.
            featured.idPack = "AllTrainsPack";
            featured.idTrain = "promoTrain";
            featured.PromoPack = PromoWindow(featured.transform, "Pack", "AllTrainsPack").gameObject;
            featured.PromoTrain = PromoWindow(featured.transform, "Train", "promoTrain").gameObject;

            var offerer = shopObj.AddComponent<ShopOfferer>();
            // Only GoldPage is left visible; the other pages are created hidden.
            offerer.GoldPage = Kit.Ui("GoldPage", w);
            var coins = Kit.Ui("Coins", offerer.GoldPage.transform);
            var offline = offerer.GoldPage.AddComponent<OfferOffline>();
            // The coins page has one price label and one "Connecting..." loader for OfferOffline,
            // and its Buy calls Store.BuyItem with "coins".
            offline.Prices = new[] { Price(coins.transform, "coins").gameObject };
            offline.Loaders = new[] { Kit.Label(coins.transform, "Loading", "Connecting...").gameObject };
            Kit.Button(coins.transform, "Buy", Store.BuyItem, "coins");
            offerer.VipPage = Kit.Ui("VipPage", w, false);
            InAppTile(offerer.VipPage.transform, "Vip", "vip");
            InAppTile(offerer.VipPage.transform, "NoAds", "noads");
            offerer.TrainsPage = Kit.Ui("TrainsPage", w, false);
            InAppTile(offerer.TrainsPage.transform, "AllTrains", "AllTrainsPack");
            offerer.SkinsPage = Kit.Ui("SkinsPage", w, false);
            Kit.Label(offerer.SkinsPage.transform, "Title", "Skins");
            offerer.CitiesPage = Kit.Ui("CitiesPage", w, false);
            Kit.Label(offerer.CitiesPage.transform, "Title", "Cities");

            shop.RestoreButton = Kit.Button(w, "Restore", Store.Restore).gameObject;
            // The test button buys "vip" through TestInAppBuy.TryBuy.
            var test = Kit.Ui("TestBuy", w).AddComponent<TestInAppBuy>();
            test.idInApp = "vip";
            UnityEventTools.AddPersistentListener(test.gameObject.AddComponent<Button>().onClick, test.TryBuy);
            Kit.Button(w, "Close", window.SetActive, false);
            // packs is handed to both sales below.
            var packs = shopObj.AddComponent<AllPackItem>();
            packs.IdTrains = new[] { "promoTrain" };
            shopObj.AddComponent<UtilSkill>();
            shopObj.AddComponent<SubscrtipionRefresh>();

            var sub = Kit.Ui("Subscription", canvas, false).AddComponent<SubscriptionInterface>();
            var s = sub.transform;
            sub.NoBoughtWindow = Kit.Ui("NotBought", s);
            // Each button calls TryBuySub with its id and carries a price label for the same id.
            Price(Kit.Button(sub.NoBoughtWindow.transform, "Week", sub.TryBuySub, "subsWeek").transform, "subsWeek");
            Price(Kit.Button(sub.NoBoughtWindow.transform, "Month", sub.TryBuySub, "subsMonth").transform, "subsMonth");
            Price(Kit.Button(sub.NoBoughtWindow.transform, "Year", sub.TryBuySub, "subsYear").transform, "subsYear");
            sub.BoughtWindow = Kit.Ui("Bought", s);
            sub.RemainSubs = Kit.Label(sub.BoughtWindow.transform, "Remain");
            sub.ExpirationDate = Kit.Label(sub.BoughtWindow.transform, "Expires");
            sub.DebugSubs = Kit.Button(s, "Debug", sub.TestSub).gameObject;
            sub.DescriptionTest = sub.DebugSubs.AddComponent<Text>();
            Kit.Button(s, "Close", sub.gameObject.SetActive, false);

            // The train sale is flagged for the first time, the VIP sale for one launch.
            Sale(canvas, "TrainSale", "AllTrainsPack", packs).showInFirstTime = true;
            Sale(canvas, "VipSale", "vip", packs).showOneTimeLaunch = true;

            var offers = Kit.Ui("Offers", main).AddComponent<OfferButtons>();
            // The blocking label starts hidden.
            offers.BlockScreen = Kit.Label(canvas, "Block", "...").gameObject;
            offers.BlockScreen.SetActive(false);
            // The Ultimate button only shows the Sunrise window; buying goes through that window's
            // own Buy.
            offers.OfferSunrise = PromoWindow(canvas, "Sunrise", UltimatePack.IdInApp).gameObject;
            offers.Buttons = new[] { Kit.Button(offers.transform, "Ultimate", offers.OfferSunrise.SetActive, true).gameObject };

            Kit.Button(main, "Shop", shop.OpenShop);
            Kit.Button(main, "SubscriptionButton", sub.gameObject.SetActive, true);
            var vip = shopObj.AddComponent<VipManager>();
            // The "GetVip" opener goes to the VIP page and is listed in VipDisabled, the badge in
            // VipEnabled.
            vip.VipDisabled = new[] { Offerer(main, "GetVip", ItemOfferer.PagesShop.VipPage) };
            vip.VipEnabled = new[] { Kit.Label(main, "VipBadge", "VIP").gameObject };
        }

        static PELLATORItemSubscription Sub(string id, string price, SubscriptionDuration.Duration duration, int days)
        {
            // The duration is set by field name; "subsMonth" gets Monthly with 30 days.
            return Kit.Set(Kit.Item<PELLATORItemSubscription>(id, price), "subscriptionDuration", new SubscriptionDuration(duration, days));
        }

        /// <summary>A button that opens a shop page (ItemOfferer), labelled with its name.</summary>
        static GameObject Offerer(Transform parent, string name, ItemOfferer.PagesShop page)
        {
            // The label's text is the name given, and a tap calls OpenOffer for the page.
            var offer = Kit.Label(parent, name, name).gameObject.AddComponent<ItemOfferer>();
            offer.TypeOffer = page;
            UnityEventTools.AddPersistentListener(offer.gameObject.AddComponent<Button>().onClick, offer.OpenOffer);
            return offer.gameObject;
        }

        static Text Price(Transform parent, string id)
        {
            // The Text and its PriceInApp share one object: price points at that label, and
            // idInApp names the item it shows.
            var price = Kit.Label(parent, "Price");
            var p = price.gameObject.AddComponent<PriceInApp>();
            Kit.Set(p, "price", price);
            Kit.Set(p, "idInApp", id);
            return price;
        }

        /// <summary>An in-app tile (ItemInApp): price and Buy while not bought, a mark once bought, a note offline.</summary>
        static ItemInApp InAppTile(Transform parent, string name, string id)
        {
            var tile = Kit.Ui(name, parent).AddComponent<ItemInApp>();
            var notBought = Kit.Ui("NotBought", tile.transform);
            // The price and Buy sit inside the NotBought group, which is the single entry of
            // nonBuyedElements.
            Kit.Set(tile, "priceInApp", Kit.Label(notBought.transform, "Price"));
            Kit.Button(notBought.transform, "Buy", tile.TryBuyInApp);
            Kit.Set(tile, "nonBuyedElements", new[] { notBought });
            Kit.Set(tile, "buyedElements", new[] { Kit.Label(tile.transform, "Bought", "Bought").gameObject });
            Kit.Set(tile, "noConnectElements", new[] { Kit.Label(tile.transform, "Offline", "No connection").gameObject });
            Kit.Set(tile, "idInApp", id);
            // The tile depends on no other item.
            Kit.Set(tile, "dependentInApps", new string[0]);
            return tile;
        }

        /// <summary>A hidden offer window (ItemPromo) with its price, Buy and Close.</summary>
        static ItemPromo PromoWindow(Transform parent, string name, string id)
        {
            var promo = Kit.Ui(name, parent, false).AddComponent<ItemPromo>();
            promo.IdInApp = id;
            // WindowPromo is the promo's own object, so Close hides the same object that starts
            // hidden.
            promo.WindowPromo = promo.gameObject;
            Price(promo.transform, id);
            Kit.Button(promo.transform, "Buy", promo.TryBuy);
            Kit.Button(promo.transform, "Close", promo.gameObject.SetActive, false);
            return promo;
        }

        /// <summary>A sale (PromoSale) with its hidden window: price, Buy and Close.</summary>
        static PromoSale Sale(Transform canvas, string name, string id, AllPackItem packs)
        {
            var sale = Kit.Ui(name, canvas).AddComponent<PromoSale>();
            sale.IdInApp = id;
            sale.AllPacks = packs;
            // isTrainPromo is true only for "AllTrainsPack".
            sale.isTrainPromo = id == "AllTrainsPack";
            // The sale's own object stays visible, and only its window starts hidden.
            sale.WindowSale = Kit.Ui("Window", sale.transform, false);
            Price(sale.WindowSale.transform, id);
            Kit.Button(sale.WindowSale.transform, "Buy", sale.TryBuy);
            Kit.Button(sale.WindowSale.transform, "Close", sale.WindowSale.SetActive, false);
            return sale;
        }
    }
}
