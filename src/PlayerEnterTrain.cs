/*
 * Parents the player to a train car when the CharacterMode collider enters this trigger and
 * unparents it on exit. It keeps the FPSController, the main train and the station's player
 * reference in step. Both handlers act only while a live PlayerPassanger instance exists. On
 * entry, the exit popup is raised when the train's informator is in the ToDepo or LastStation
 * state.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
public class PlayerEnterTrain : MonoBehaviour
{
    /// <summary>
    /// The car this trigger belongs to, looked up among the parents at Start.
    /// </summary>
    Train train;

    void Start()
    {
        train = GetComponentInParent<Train>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("CharacterMode") && PlayerPassanger.Instance != null && !PlayerPassanger.Instance.isDead)
        {
            // Counts entries in saved prefs. Starting from 0, entries one to three raise the count
            // to 3. The fourth entry shows an interstitial, resets the count to 0 and calls the
            // menu's pause button handler.
            if (PlayerPrefsHelper.GetInt("PlayerPassangerAds", 0) >= 3)
            {
                AMEvents.Ad.Interstitial.Show();
                PlayerPrefsHelper.SetInt("PlayerPassangerAds", 0);
                NGameMenu.Instance.OnPauseButton_Click();
            }
            else
            {
                int adsCounter = PlayerPrefsHelper.GetInt("PlayerPassangerAds", 0);
                PlayerPrefsHelper.SetInt("PlayerPassangerAds", adsCounter + 1);
            }
            col.gameObject.transform.SetParent(this.gameObject.transform);
            // Angle between the player's local and world rotation after parenting. stunX shifts by
            // it, with the sign set by whether the car's yaw exceeds 180 degrees. Exit applies the
            // opposite sign.
            float angle = Quaternion.Angle(col.transform.localRotation, col.transform.rotation);
            var fps = col.gameObject.GetComponent<FPSController>();
            if (this.transform.rotation.eulerAngles.y > 180)
            {
                fps.stunX += angle;
            }
            else
            {
                fps.stunX -= angle;
            }
            fps.currentTrain = train;
            train.mainTrain.PlayerPassanger = fps;
            train.mainTrain.currentStation.playerPassanger = null;
            if (train.mainTrain.InformatorTrain != null)
            {
                train.mainTrain.InformatorTrain.AutoPlay = true;
                if (train.mainTrain.InformatorTrain.State == AutoInformator.StatusInfo.ToDepo)
                {
                    EventAgregator.Invoke("PopUpExitTrain");
                }
                if (train.mainTrain.InformatorTrain.State == AutoInformator.StatusInfo.LastStation)
                {
                    EventAgregator.Invoke("PopUpExitTrain");
                }
            }
            fps.parentRigidbody = GetComponentInParent<Rigidbody>();
            col.gameObject.GetComponentInChildren<HeadBob>().enabled = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("CharacterMode") && PlayerPassanger.Instance != null && !PlayerPassanger.Instance.isDead)
        {
            // Measured before unparenting, because once the parent is cleared the local and world
            // rotations match and the angle would be 0.
            float angle = Quaternion.Angle(col.transform.localRotation, col.transform.rotation);
            col.gameObject.transform.SetParent(null);
            var fps = col.gameObject.GetComponent<FPSController>();
            train.mainTrain.currentStation.playerPassanger = fps;
            if (train.mainTrain.InformatorTrain != null)
            {
                train.mainTrain.InformatorTrain.AutoPlay = false;
            }
            train.mainTrain.PlayerPassanger = null;
            fps.currentTrain = null;
            col.gameObject.GetComponentInChildren<HeadBob>().enabled = true;
            EventAgregator.Invoke("PopUpExitTrainClose");
            if (this.transform.rotation.eulerAngles.y > 180)
            {
                fps.stunX -= angle;
            }
            else
            {
                fps.stunX += angle;
            }
            fps.parentRigidbody = null;
        }
    }


}
