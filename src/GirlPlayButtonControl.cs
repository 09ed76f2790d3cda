/*
 * PlayGirl swaps the idle button for the action button and hides the action button 3 seconds
 * later, restarting that timer on each press; Replay brings the idle button back.
 */
using UnityEngine;

public class GirlPlayButtonControl : MonoBehaviour
{
    public GameObject GirlIdleBtn;
    public GameObject GirlActionBtn;
    private bool moveGirl;
    public void PlayGirl()
    {
        GirlIdleBtn.SetActive(false);
        GirlActionBtn.SetActive(true);
        CancelInvoke("DelayOff");
        Invoke("DelayOff",3f);
    }
    public void Replay()
    {
        GirlIdleBtn.SetActive(true);
        GirlActionBtn.SetActive(false);
    }

    void DelayOff()
    {
        GirlActionBtn.SetActive(false);
    }
}
