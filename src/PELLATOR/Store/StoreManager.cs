/*
 * Wraps Unity In-App Purchasing behind a scene singleton that holds a catalogue of consumable,
 * non-consumable and subscription items. On Awake the manager merges the three inspector arrays
 * into one list, creates a PELLATORStoreUIAP, subscribes to its events and has it register the
 * items and start purchasing initialization. The listener receives Unity IAP callbacks, finds
 * items again through the manager's indexer, attaches the store Product to them and forwards init,
 * purchase, failure and restore results through the manager's static events. Ownership lives in
 * PlayerPrefs: non-consumables keep a 0/1 flag and subscriptions keep a purchase date that, with a
 * configured duration, decides whether they count as bought. The manager must have awakened before
 * items, durations or the listener are used, because they reach it through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Serialization;

namespace PELLATOR.Store
{
    /// <summary>
    /// Entry point for game code: holds the item catalogue, owns the PELLATORStoreUIAP instance and
    /// turns its instance and static events into one set of static events.
    /// </summary>
    public class PELLATORStoreManager : MonoBehaviour
    {
        public static PELLATORStoreManager Instance { get; private set; }
        /// <summary>
        /// Uses Unity's object truth test, so a destroyed or missing Instance reads as not
        /// initialized instead of failing; otherwise reports the listener's inited flag, which
        /// becomes true only after OnInitialized.
        /// </summary>
        public static Boolean Inited => Instance && Instance.inited;
        /// <summary>
        /// Reads and writes the serialized flag on the singleton, so it needs Instance to exist;
        /// SubscriptionDuration reads it each time a duration is computed.
        /// </summary>
        public static Boolean IsDebugMode
        {
            get { return Instance.isDebugMode; }
            set { Instance.isDebugMode = value; }
        }
        
        /// <summary> Событие об окончании инициализации Unity In-App Purchasing </summary>
        public static event Action<Boolean> onInit = delegate { };
        /// <summary> Событие о завершении процедуры Restore Purchases </summary>
        public static event Action<Boolean> onRestorePurchases = delegate { };
        /// <summary> Событие об успешном завершении процедуры оплаты </summary>
        public static event Action<PELLATORItemBase> onItemPurchaseSuccess = delegate { };
        /// <summary> Событие о неуспешном завершении процедуры оплаты </summary>
        public static event Action<PELLATORItemBase> onItemPurchaseFailed = delegate { };
        
        
        /// <summary>
        /// The three typed arrays are filled in the inspector and only serve as input to the merged
        /// list built in Init.
        /// </summary>
        [Header("Каталог инаппов")]
        [Obsolete("Предпочтительнее использовать Instance[id] либо FindItemByID(id)")]
        public PELLATORItemConsumable[] consumables = new PELLATORItemConsumable[0];
        [Obsolete("Предпочтительнее использовать Instance[id] либо FindItemByID(id)")]
        public PELLATORItemNonconsumable[] nonconsumables = new PELLATORItemNonconsumable[0];
        [Obsolete("Предпочтительнее использовать Instance[id] либо FindItemByID(id)")]
        public PELLATORItemSubscription[] subscriptions = new PELLATORItemSubscription[0];
        
        /// <summary>
        /// Merged catalogue in order consumables, non-consumables, subscriptions; every lookup
        /// scans this list, so an item missing here cannot be found, bought or updated.
        /// </summary>
        [Obsolete("Предпочтительнее использовать Instance[id] либо FindItemByID(id)")]
        public List<PELLATORItemBase> all = new List<PELLATORItemBase>();
        
        /// <summary>
        /// When set, every subscription duration is measured in seconds, for example a monthly plan
        /// lasts 30 seconds instead of 30 days.
        /// </summary>
        [Header("Режим отладки. Длительность подписок составляет секунды, а не дни.")]
        [SerializeField]
        private Boolean isDebugMode;
        
        /// <summary>
        /// The listener uses this indexer to turn a store product definition id back into a
        /// catalogue item.
        /// </summary>
        public PELLATORItemBase this[String index]
        {
            get { return FindItemByID(index); }
        }

        /// <summary>
        /// Created once in Init and kept for the life of the manager; BuyItem, Restore and Refresh
        /// all delegate to it.
        /// </summary>
        public PELLATORStoreUIAP store { get; private set; }
        [Obsolete("Предпочтительнее использовать PELLATORStoreManager.Inited")]
        public Boolean inited => store.inited;

        /// <summary>
        /// Linear scan returning the first item any of whose ids equals the argument, checking the
        /// app id first and then each store-specific id; returns null when nothing matches.
        /// </summary>
        public PELLATORItemBase FindItemByID(String id)
        {
            // Order matters on duplicates: an earlier item wins even if a later item has the same
            // value in a field checked earlier.
            foreach (var item in all)
            {
                if (item.id == id) return item;
                if (item.idTVOS == id) return item;
                if (item.idAmazon == id) return item;
                if (item.idIOS == id) return item;
                if (item.idOSX == id) return item;
                if (item.idGooglePlay == id) return item;
                if (item.idWindowsStore == id) return item;
            }
            return null;
        }

        /// <summary>
        /// Keeps a single manager: a second copy in a later scene destroys its own GameObject and
        /// stops before touching the store.
        /// </summary>
        private void Awake()
        {
            if (Instance)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            // Keeps the manager and its store connection alive across scene loads, so the static
            // Instance stays valid.
            DontDestroyOnLoad(gameObject);

            Init();
        }

        /// <summary>
        /// Builds the listener and event wiring once, fills the merged catalogue and starts
        /// initialization; with an empty catalogue it only logs and initialization never starts, so
        /// onInit is not raised.
        /// </summary>
        private void Init()
        {
            if (store == null)
            {
                store = new PELLATORStoreUIAP();
                store.onInit += SendOnInit;
                store.onItemPurchaseSuccess += SendOnItemPurchaseSuccess;

                // These two listener events are static, so they are subscribed separately from the
                // instance events above.
                PELLATORStoreUIAP.onRestorePurchases += SendOnRestorePurchases;
                PELLATORStoreUIAP.BuyError += SendOnItemPurchaseFailed;
            }

            // Adds to whatever the list already holds; Init runs once per manager from Awake, so
            // each configured item appears once.
            all.AddRange(consumables);
            all.AddRange(nonconsumables);
            all.AddRange(subscriptions);

            if (all.Count == 0)
            {
                Debug.Log("[DDDSTORE]: can't init store. Check inapp items on PELLATORStoreManager prefab.");
                return;
            }

            Debug.Log("[DDDSTORE]: trying to init store");
            store.Init(all.ToArray());
        }

        /// <summary>
        /// On failure it starts initialization again with the same catalogue before reporting
        /// false, so subscribers may see onInit(false) followed later by onInit(true).
        /// </summary>
        private void SendOnInit(Boolean result)
        {
            if (!result)
            {
                Debug.Log("[DDDSTORE]: trying to init store");
                store.Init(all.ToArray());
            }
            onInit(result);
        }
        private void SendOnItemPurchaseSuccess(PELLATORItemBase item)
        {
            onItemPurchaseSuccess(item);
        }
        private void SendOnRestorePurchases(Boolean result)
        {
            onRestorePurchases(result);
        }
        
        /// <summary>
        /// Reached through the listener's static BuyError, which fires only when starting a
        /// purchase throws.
        /// </summary>
        private void SendOnItemPurchaseFailed(PELLATORItemBase item)
        {
            onItemPurchaseFailed.Invoke(item);
        }
        
        /// <summary>
        /// An unknown id resolves to null and is passed on as such.
        /// </summary>
        public void BuyItem(String id)
        {
            BuyItem(FindItemByID(id));
        }
        /// <summary>
        /// Uses no per-call callbacks; results arrive only through the static success and failure
        /// events.
        /// </summary>
        public void BuyItem(PELLATORItemBase item)
        {
            store.Buy(item, null, null);
        }
        
        /// <summary>
        /// The callbacks are kept for the single purchase this call starts and each is cleared
        /// after it runs once.
        /// </summary>
        [Obsolete("Предпочтительнее использовать версию без коллбэков и подписываться на общие события отдельно")]
        public void BuyItem(PELLATORItemBase item, Action<PELLATORItemBase> success, Action<PELLATORItemBase> failure = null)
        {
            store.Buy(item, success, failure);
        }

        /// <summary>
        /// Delegates to the Apple extension restore; completion is reported through
        /// onRestorePurchases.
        /// </summary>
        public void Restore()
        {
            store.Restore();
        }
        
        /// <summary>
        /// Refreshes the Apple receipt and then recomputes subscription state from it before
        /// calling success.
        /// </summary>
        public void Refresh(Action success, Action error)
        {
            store.RefreshReciepts(success, error);
        }
    }

    /// <summary>
    /// Common base for catalogue entries: serialized store ids and placeholder texts, plus the
    /// Product attached once the store has loaded.
    /// </summary>
    public abstract class PELLATORItemBase
    {
        /// <summary>
        /// FormerlySerializedAs keeps inspector data saved under the earlier public field names
        /// when loading these private fields.
        /// </summary>
        [Header("ID в аппе")]
        [SerializeField]
        [FormerlySerializedAs("id")]
        private String _id;
        
        [Header("ID на маркете")]
        [SerializeField]
        [FormerlySerializedAs("idIOS")]
        private String _idIOS;
        [SerializeField]
        [FormerlySerializedAs("idOSX")]
        private String _idOSX;
        [SerializeField]
        [FormerlySerializedAs("idAmazon")]
        private String _idAmazon;
        [SerializeField]
        [FormerlySerializedAs("idTVOS")]
        private String _idTVOS;
        [SerializeField]
        [FormerlySerializedAs("idGooglePlay")]
        private String _idGooglePlay;
        [SerializeField]
        [FormerlySerializedAs("idWindowsStore")]
        private String _idWindowsStore;
        
        /// <summary>
        /// Shown by Title, description and price until UpdateInfo attaches a Product.
        /// </summary>
        [Header("Временные переменные, пока не загрузится магазин")]
        [SerializeField]
        [FormerlySerializedAs("Title")]
        private String temporaryTitle;
        [SerializeField]
        private String temporaryDescription;
        [SerializeField]
        private String temporaryPriceLabel;

        /// <summary>
        /// Subclasses supply the Unity IAP product type used when registering and decide how
        /// ownership is read and stored.
        /// </summary>
        protected abstract ProductType GetItemType();
        protected abstract Boolean GetBought();
        protected abstract void SetBought(Boolean val);
        
        public virtual String id => _id;
        public virtual String idOSX => _idOSX;
        public virtual String idIOS => _idIOS;
        public virtual String idAmazon => _idAmazon;
        public virtual String idTVOS => _idTVOS;
        public virtual String idGooglePlay => _idGooglePlay;
        public virtual String idWindowsStore => _idWindowsStore;
        
        /// <summary> Тип товара </summary>
        public ProductType ProductType => GetItemType();
        
        /// <summary>
        /// Routed to the subclass, so its meaning differs: consumables never report bought,
        /// non-consumables use PlayerPrefs and subscriptions reject writes.
        /// </summary>
        public Boolean bought
        {
            get => GetBought();
            set => SetBought(value);
        }
        
        /// <summary> Продукт из Unity In-App Purchasing </summary>
        public Product Product { get; private set; }

        #region Metadata From In-App
        /// <summary>
        /// Switches to the store's localized metadata as soon as a Product is attached.
        /// </summary>
        public virtual String Title => Product == null ? temporaryTitle : Product.metadata.localizedTitle;
        public virtual String description => Product == null ? temporaryDescription : Product.metadata.localizedDescription;
        public virtual String price => Product == null ? temporaryPriceLabel : Product.metadata.localizedPriceString;
        #endregion
        
        /// <summary>
        /// Attaches the live store product; called after initialization, after a purchase and after
        /// a receipt refresh.
        /// </summary>
        public virtual void UpdateInfo(Product product)
        {
            Product = product;
        }
        
        /// <summary>
        /// Needs the manager singleton; the purchase result arrives only through the manager's
        /// static events.
        /// </summary>
        public void Buy()
        {
            PELLATORStoreManager.Instance.BuyItem(this);
        }
    }
    
    /// <summary>
    /// Consumables keep no ownership state; value is a configured amount for game code to use.
    /// </summary>
    [Serializable]
    public class PELLATORItemConsumable : PELLATORItemBase
    {
        [Space] 
        public Int32 value;

        protected override ProductType GetItemType() => ProductType.Consumable;
        /// <summary>
        /// Always reports not bought, and writes to bought are ignored.
        /// </summary>
        protected override Boolean GetBought() => false;
        protected override void SetBought(Boolean val) { }
    }

    [Serializable]
    public class PELLATORItemNonconsumable : PELLATORItemBase
    {
        protected override ProductType GetItemType() => ProductType.NonConsumable;
        
        /// <summary>
        /// Key is the app id with a fixed prefix; a missing key yields 0, meaning not bought.
        /// </summary>
        protected override Boolean GetBought()
        {
            return PlayerPrefs.GetInt("InApp.NonConsumable." + id, 0) != 0;
        }

        protected override void SetBought(Boolean val)
        {
            // Save writes PlayerPrefs to storage immediately so the flag persists even if the app
            // stops right after the purchase.
            PlayerPrefs.SetInt("InApp.NonConsumable." + id, val ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Subscription whose active state comes from a stored purchase date plus a configured
    /// duration, with the receipt's auto-renew info as a second source.
    /// </summary>
    [Serializable]
    public class PELLATORItemSubscription : PELLATORItemBase
    {
        [Header("Продолжительность подписки")]
        [SerializeField]
        private SubscriptionDuration subscriptionDuration;
        public virtual SubscriptionDuration SubscriptionDuration => subscriptionDuration;
        
        /// <summary>
        /// Set from the receipt in UpdateInfo; stays null until a product with a receipt is
        /// processed.
        /// </summary>
        public SubscriptionInfo SubscriptionInfo { get; set; }
        /// <summary>
        /// Stored as text under a per-id PlayerPrefs key and read back with DateTime.TryParse;
        /// missing or unparseable text yields null.
        /// </summary>
        public DateTime? PurchaseDate
        {
            get
            {
                // Parsed on every read, so each access to EndDate, RemainingTime or bought reads
                // PlayerPrefs again.
                if (DateTime.TryParse(PlayerPrefs.GetString("InApp.Subscription." + id), out DateTime result))
                {
                    return result;
                }

                return null;
            }
            private set
            {
                PlayerPrefs.SetString("InApp.Subscription." + id, value.ToString());
                PlayerPrefs.Save();
            }
        }
        
        /// <summary>
        /// Lifted nullable arithmetic: with no stored purchase date EndDate is null and so is this.
        /// </summary>
        public TimeSpan? RemainingTime => EndDate - DateTime.UtcNow;
        public DateTime? EndDate => PurchaseDate.HasValue ? PurchaseDate.Value + SubscriptionDuration.DurationAsTimeSpan : (DateTime?)null;
        /// <summary>
        /// Also null when there is no purchase date, because adding a null TimeSpan gives null.
        /// </summary>
        public DateTime? EndDateInLocalTime => DateTime.Now + RemainingTime;
        
        protected override ProductType GetItemType() => ProductType.Subscription;
        
        /// <summary>
        /// A stored purchase date decides alone: bought while the current UTC time is before the
        /// date plus the duration, for example seven days after purchase for a weekly plan.
        /// </summary>
        protected override Boolean GetBought()
        {
            if (PurchaseDate != null)
            {
                return DateTime.UtcNow < PurchaseDate.Value + SubscriptionDuration.DurationAsTimeSpan;
            }

            // Without a stored date and without receipt info the subscription is treated as not
            // owned.
            if (SubscriptionInfo == null)
                return false;
            
            // Counts as owned only when the receipt marks it auto-renewing and some time still
            // remains.
            if (SubscriptionInfo.isAutoRenewing() == Result.True)
            {
                if (SubscriptionInfo.getRemainingTime().TotalMilliseconds > 0) 
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Subscriptions cannot be marked bought directly; ProcessPurchase sets bought only on
        /// non-consumables, so this is not reached there.
        /// </summary>
        protected override void SetBought(Boolean val)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Besides attaching the Product, parses its receipt to refresh SubscriptionInfo and store
        /// the purchase date.
        /// </summary>
        public override void UpdateInfo(Product product)
        {
            base.UpdateInfo(product);
            
            // Without a receipt the previous SubscriptionInfo and stored date stay as they were.
            if (!product.hasReceipt)
                return;
            
            try 
            {
                // SubscriptionManager reads the receipt; the purchase date it reports becomes the
                // base for EndDate and bought.
                SubscriptionInfo = new SubscriptionManager(product, product.receipt).getSubscriptionInfo();
                PurchaseDate = SubscriptionInfo.getPurchaseDate();
            }
            catch (Exception e)
            {
                // Clears the stored date, logs the id, product and receipt, then rethrows to the
                // caller.
                PurchaseDate = null;
                Debug.LogError("[DDDSTORE]: exception handling id=" + id);
                Debug.LogError("[DDDSTORE]: product=" + product);
                Debug.LogError("[DDDSTORE]: reciept=" + product.receipt);
                Debug.LogException(e);
                throw e;
            }
        }
    }

    /// <summary>
    /// Serializable duration setting that converts a preset or a day count into a TimeSpan.
    /// </summary>
    [Serializable]
    public class SubscriptionDuration
    {
        public enum Duration
        {
            Weekly,
            Monthly,
            Yearly,
            CustomDays
        }

        /// <summary>
        /// Fixed lengths used outside debug mode: a month is 30 days and a year 365 days.
        /// </summary>
        public static readonly TimeSpan Weekly = TimeSpan.FromDays(7);
        public static readonly TimeSpan Monthly = TimeSpan.FromDays(30);
        public static readonly TimeSpan Yearly = TimeSpan.FromDays(365);
        
        [SerializeField]
        private Duration duration;
        [SerializeField]
        private Int32 days;
        
        /// <summary>
        /// In debug mode each day becomes one second, for example CustomDays with days set to 14
        /// gives 14 seconds instead of 14 days.
        /// </summary>
        public TimeSpan DurationAsTimeSpan
        {
            get
            {
                // The days field is read only for CustomDays; the presets ignore it.
                if (duration == Duration.CustomDays)
                    return PELLATORStoreManager.IsDebugMode 
                        ? TimeSpan.FromSeconds(days) 
                        : TimeSpan.FromDays(days);

                if (duration == Duration.Weekly)
                    return PELLATORStoreManager.IsDebugMode 
                        ? TimeSpan.FromSeconds(7) 
                        : Weekly;

                if (duration == Duration.Monthly)
                    return PELLATORStoreManager.IsDebugMode
                        ? TimeSpan.FromSeconds(30)
                        : Monthly;
                    
                if (duration == Duration.Yearly)
                    return PELLATORStoreManager.IsDebugMode
                        ? TimeSpan.FromSeconds(365)
                        : Yearly;
                
                throw new ArgumentException("Неизвестное значение Duration", "duration");
            }
        }

        /// <summary>
        /// Parameterless constructor leaves the defaults, which select Weekly.
        /// </summary>
        public SubscriptionDuration() { }
        public SubscriptionDuration(Duration duration, Int32 days)
        {
            this.duration = duration;
            this.days = days;
        }
    }

    /// <summary>
    /// Implements the Unity IAP listener: registers products, starts purchases, and turns purchase
    /// callbacks into item updates and events.
    /// </summary>
    public class PELLATORStoreUIAP : IStoreListener
    {
        /// <summary>
        /// Вызывается после завершения инициализации
        /// </summary>
        public event Action<Boolean> onInit = delegate { };
        /// <summary>
        /// Вызывается после окончания покупки
        /// </summary>
        public event Action<PELLATORItemBase> onItemPurchaseSuccess = delegate { };
        /// <summary>
        /// Вызывается при операциях восстановления покупок
        /// </summary>
        public static event Action<Boolean> onRestorePurchases = delegate { };

        /// <summary>
        /// Вызывается при провале покупки
        /// </summary>
        public static event Action<PELLATORItemBase> BuyError;
        
        /// <summary>
        /// Controller and extension provider are null until OnInitialized, so Buy, Restore and
        /// RefreshReciepts need initialization to have finished.
        /// </summary>
        private IStoreController m_StoreController;
        private IExtensionProvider m_StoreExtensionProvider; 
        private IAppleExtensions m_AppleExtensions;
        private ConfigurationBuilder builder;

        /// <summary>
        /// Guards against overlapping purchases; cleared when a purchase completes or fails, or
        /// when it could not be started.
        /// </summary>
        private Boolean isPurchasing;

        public Boolean inited { get; private set; }

        /// <summary>
        /// Per-purchase callbacks from the manager's BuyItem overloads; each is replaced by the
        /// next Buy call.
        /// </summary>
        private event Action<PELLATORItemBase> callback;
        private event Action<PELLATORItemBase> fail;
        
        /// <summary>
        /// Registers the catalogue only on the first call and reuses the same builder on retries,
        /// so products are never added twice.
        /// </summary>
        public void Init(PELLATORItemBase[] items)
        {
            if (builder == null)
            {
                builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
                
                foreach (PELLATORItemBase item in items)
                {
                    var ids = new IDs();
                    // The Mac App Store id is the application identifier joined directly to idOSX,
                    // with no separator added.
                    ids.Add(Application.identifier + item.idOSX, MacAppStore.Name);
                    ids.Add(item.idAmazon, "AmazonApps");
                    ids.Add(item.idGooglePlay, GooglePlay.Name);
                    ids.Add(item.idWindowsStore, WindowsStore.Name);
                    
                    // Products are registered under the app id, which is why later callbacks can
                    // look items up by the product definition id.
                    builder.AddProduct(item.id, item.ProductType, ids);
                }
            }

            Debug.Log("[DDDSTORE]: initialization");
            // Result arrives asynchronously through OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Starts at most one purchase at a time; a call made while one is running returns without
        /// any event or callback.
        /// </summary>
        public void Buy(PELLATORItemBase item, Action<PELLATORItemBase> success, Action<PELLATORItemBase> failure)
        {
            if (isPurchasing)
            {
                return;
            }

            isPurchasing = true;
            callback = success;
            fail = failure;

            try
            {
                // Lookup uses the app id registered in Init.
                Product product = m_StoreController.products.WithID(item.id);
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log("[DDDSTORE]: initiating purchase of " + product.definition.id);
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    // A missing or unavailable product only logs; neither BuyError nor the failure
                    // callback fires.
                    isPurchasing = false;
                    Debug.LogError("[DDDSTORE]: cant buy product");
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as using the controller before initialization, clear the guard
                // and raise the static failure event.
                isPurchasing = false;
                Debug.LogException(ex);
                BuyError?.Invoke(item);
            }
        }
        
    #region IStoreListener
            
        /// <summary>
        /// Logs a reason for the known failure kinds and reports false; the manager then retries
        /// initialization.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("[DDDSTORE]: Billing failed to initialize!");
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("[DDDSTORE]: Is your App correctly uploaded on the relevant publisher console?");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.Log("[DDDSTORE]: No products available for purchase!");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.Log("[DDDSTORE]: Billing disabled!");
                    break;
            }
            
            onInit(false);
        }

        /// <summary>
        /// Resolves the purchased product back to a catalogue item, refreshes its store data and
        /// ownership, runs the one-shot callback and raises the success event.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("Processing purchase of [" + e.purchasedProduct.definition.id + "]");

            PELLATORItemBase item = PELLATORStoreManager.Instance[e.purchasedProduct.definition.id];
            if (item != null) item.UpdateInfo(e.purchasedProduct);
            // Only non-consumables persist a bought flag here; subscriptions get their state from
            // UpdateInfo above.
            if (item is PELLATORItemNonconsumable nc) nc.bought = true;
            
            // The per-call success callback runs at most once and is cleared before the next
            // purchase.
            if (callback != null)
            {
                callback(item);
                callback = null;
            }

            // Cleared before the event so handlers can start another purchase.
            isPurchasing = false;

            Debug.Log("[DDDSTORE]: Purchased " + item.id);
            onItemPurchaseSuccess(item);

            // Complete tells Unity IAP the purchase has been handled and needs no further
            // processing.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Clears the purchase guard, then runs and clears the failure callback; the manager's
        /// failure event is not raised here.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            isPurchasing = false;
            // Looked up through the manager by the product definition id.
            PELLATORItemBase item = PELLATORStoreManager.Instance[product.definition.id];
            
            Debug.LogError("[DDDSTORE]: Can't buy item" + item.id);
            
            if (fail != null)
            {
                fail(item);
                fail = null;
            }
        }

        /// <summary>
        /// Keeps the controller and extensions for later purchases, restores and receipt refreshes,
        /// then attaches every store product to its catalogue item.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
            // Cached for RefreshReciepts; Restore fetches the extension again instead.
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

            Debug.Log("[DDDSTORE]: Available items:");
            
            foreach (var item in controller.products.all)
            {
                // Subscriptions parse their receipts here; an exception from that stops
                // initialization before inited is set.
                UpdateProduct(item);

                if (item.availableToPurchase)
                    Debug.Log(string.Join(" - ",
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString,
                        item.definition.type.ToString()));
            }

            // Set only after all products were updated, so Inited implies store metadata is
            // attached.
            inited = true;
            onInit(true);
            Debug.Log("[DDDSTORE]: inited store plug-in");
        }
        
        private void OnDeferred(Product item)
        {
            UpdateProduct(item);
            
            Debug.Log("[DDDSTORE]: Purchase deferred: " + item.definition.id);
        }

        public void Restore()
        {
            // The restore callback ignores its result argument and always reports true.
            m_StoreExtensionProvider.GetExtension<IAppleExtensions>()
                .RestoreTransactions((_) => { onRestorePurchases(true); });
        }

        /// <summary>
        /// After the Apple receipt refresh succeeds, each subscription re-runs UpdateInfo with its
        /// current Product so SubscriptionInfo and the stored date follow the new receipt; error is
        /// handed to the refresh directly.
        /// </summary>
        public void RefreshReciepts(Action success, Action error)
        {
            m_AppleExtensions.RefreshAppReceipt(result =>
            {
                // Uses the manager's subscriptions array.
                foreach (PELLATORItemSubscription product in PELLATORStoreManager.Instance.subscriptions)
                {
                    product.UpdateInfo(product.Product);
                }
                
                success();
            }, error);
        }

        /// <summary>
        /// Products with no matching catalogue item are skipped by the null-conditional call.
        /// </summary>
        private void UpdateProduct(Product item)
        {
            PELLATORStoreManager.Instance[item.definition.id]?.UpdateInfo(item);
        }
        
        #endregion

    }
}
