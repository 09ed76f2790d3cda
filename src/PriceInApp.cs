/*
 * While enabled, shows the store price of idInApp every half second, hiding the text until the
 * store manager exists and reports itself initialised.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceInApp : MonoBehaviour
{
	[SerializeField] private Text price;
	[SerializeField] private string idInApp;

	private void OnEnable ()
	{
		InvokeRepeating("SetPrice", 0f, 0.5f);
	}
	
	private void OnDisable ()
	{
		CancelInvoke("SetPrice");
	}
	
	private void SetPrice ()
	{
		if (PELLATORStoreManager.Instance && PELLATORStoreManager.Instance.inited)
		{
			price.text = string.Empty + PELLATORStoreManager.Instance.FindItemByID(idInApp).price;
			price.enabled = true;
		}
		else
		{
			price.enabled = false;
		}
	}
}
