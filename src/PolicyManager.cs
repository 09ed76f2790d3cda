/*
 * While enabled, polls Policy.IsReady once per second and shows the policy button only when it
 * returns true. Polling starts at once on enable and is cancelled on disable. OpenPolicy opens the
 * URL from Policy.GetPrivacyUrl.
 */
using UnityEngine;
using UnityEngine.UI;
using AMEvents;

public class PolicyManager : MonoBehaviour
{
    public GameObject PolicyBtn;

    void OnEnable()
    {
        InvokeRepeating("CheckPolicy", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckPolicy");
    }

    void CheckPolicy()
    {
        PolicyBtn.SetActive(Policy.IsReady());
    }

    public void OpenPolicy()
    {
        Application.OpenURL(Policy.GetPrivacyUrl());
    }
}
