using UnityEngine;

/// <summary>
/// The crash of a train: it shows crashEffect. When the player's train crashes, Crash (with the
/// speed) and CrashDamage are raised and the game is lost.
/// </summary>
public class CrashTrain : MonoBehaviour
{
    public GameObject crashEffect;

    public void Crash(float speed)
    {
        crashEffect.SetActive(true);
        if (GetComponentInParent<Train>().isPlayer)
        {
            EventAgregator.Invoke("Crash", speed);
            EventAgregator.Invoke("CrashDamage");
            NGameMenu.Instance.OnLost();
        }
    }
}
