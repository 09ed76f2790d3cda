/*
 * Shows one of three groups of objects for an in-app purchase (bought, not bought, or no store)
 * together with its price, polling the store manager once a second from Start until destroyed.
 * Start chooses between a plain check of idInApp and a check that also counts the purchases in
 * dependentInApps; the latter is used only on Android with dependentAndroid set. TryBuyInApp
 * starts a purchase of an item not yet bought. On success it can raise an EventAgregator event
 * named by idHandler, and on failure it shows an alarm.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class ItemInApp : MonoBehaviour
{
	[SerializeField] private Text priceInApp;
	[SerializeField] [Header("Интернет есть, InApp куплен")] private GameObject[] buyedElements;
	[SerializeField] [Header("Интернет есть, InApp не куплен")] private GameObject[] nonBuyedElements;
	[SerializeField] [Header("Интернета нет")] private GameObject[] noConnectElements;
	[SerializeField] [Header("Выполняет ли класс отправку дополнительных событий при покупке:")] private bool needHandlerEvent = false;
	[SerializeField] private string idInApp = String.Empty;
	[SerializeField] [Header("Выполняет ли класс отправку дополнительных событий при покупке:")] private string idHandler = String.Empty;
	[SerializeField] [Header("Другие инапы от которых зависит данный InApp:")] private string[] dependentInApps;
	[SerializeField] private bool dependentAndroid = false;
	[SerializeField] private bool dependentIos = false;

	public virtual void Start ()
	{
		// With an empty id nothing is polled, so every group keeps the state it was given in the
		// inspector.
		if (!String.IsNullOrEmpty(idInApp))
		{
			if (dependentInApps.Length > 0 && IsDepentedInApp ())
			{
				InvokeRepeating("CheckDependentInApp", 0f, 1f);
			}
			else
			{
				InvokeRepeating("CheckStandartInApp", 0f, 1f);
			}
		}
		else
		{
			Debug.LogError("Заполни поле idInApp");
		}
	}

	private void OnDestroy()
	{
		CancelInvoke("CheckDependentInApp");
		CancelInvoke("CheckStandartInApp");
	}

	private void CheckStandartInApp ()
	{
		if (PELLATORStoreManager.Instance)
		{
			ConnectionResolve(PELLATORStoreManager.Instance.inited, PELLATORStoreManager.Instance.FindItemByID(idInApp).bought);
		}
		else
		{
			// Without a store manager only the no-connection group is shown.
			ConnectionResolve(false, false);
		}
	}
	
	/// <summary>
	/// connect means the store reports itself initialised. For example, connect true with buyed
	/// false shows only nonBuyedElements plus the price, while connect false shows only
	/// noConnectElements whatever buyed is.
	/// </summary>
	public void ConnectionResolve (bool connect, bool buyed)
	{
		foreach (GameObject t in buyedElements)
		{
			if (t)
			{
				t.SetActive(connect && buyed);
			}
		}
		foreach (GameObject t in nonBuyedElements)
		{
			if (t)
			{
				t.SetActive(connect && !buyed);
			}
		}
		foreach (GameObject t in noConnectElements)
		{
			if (t)
			{
				t.SetActive(!connect);
			}
		}
		if (connect && priceInApp)
		{
			priceInApp.text = PELLATORStoreManager.Instance.FindItemByID(idInApp).price;
		}
	}

	public void TryBuyInApp ()
	{
		if (PELLATORStoreManager.Instance && PELLATORStoreManager.Instance.inited && !PELLATORStoreManager.Instance.FindItemByID(idInApp).bought)
		{
			PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID(idInApp), Success, FailBuy);
		}
	}

	private void Success (PELLATORItemBase item)
	{
		if (needHandlerEvent && !String.IsNullOrEmpty(idHandler))
		{
			EventAgregator.Invoke(idHandler);
		}
	}
	private void FailBuy (PELLATORItemBase item)
	{
		if (HelperAlarm.Instance) HelperAlarm.Instance.CrossAlarm();
	}
	
	private void CheckDependentInApp ()
	{
		string[] inAppNameArray = dependentInApps;
		bool _haveOtherInApps = false;
		foreach (string t in inAppNameArray)
		{
			_haveOtherInApps = PELLATORStoreManager.Instance && PELLATORStoreManager.Instance.FindItemByID(t).bought;
		}

		// When the dependent check found no purchase, the item's own bought flag decides.
		if (!_haveOtherInApps)
		{
			_haveOtherInApps = PELLATORStoreManager.Instance && PELLATORStoreManager.Instance.FindItemByID(idInApp).bought;
		}

		ConnectionResolve(PELLATORStoreManager.Instance.inited, _haveOtherInApps);
	}

	private bool IsDepentedInApp ()
	{
		if (Application.platform == RuntimePlatform.Android && dependentAndroid)
		{
			return true;
		}
		return false;
	}
}
