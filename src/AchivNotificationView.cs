/*
 * Shows an achievement pop-up. When given an Achivement it first fills in the name and icon, then
 * activates the object, replays the tween from its start with a sound, and hides itself when the
 * tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivNotificationView : MonoBehaviour {
    public Text achivName;

    public Image achivIcon;
    public UITweener tween;


    public void ShowNotification() {
        gameObject.SetActive(true);
        tween.ResetToBeginning();
        tween.PlayForward();
        SoundPlayer.Instance.Play("DailyBonus", 1f);
        // The finish handler is added after playback starts. OnFinishNotificationTween clears
        // every onFinished handler, so handlers from earlier shows do not pile up.
        tween.AddOnFinished(OnFinishNotificationTween);
    }

    public void ShowNotification(Achivement achivData) {
        achivName.text = Localizator.Localize("[" + achivData.localizeName + "]");
        achivIcon.sprite = achivData.openIcon;
        gameObject.SetActive(true);
        tween.ResetToBeginning();
        tween.PlayForward();
        SoundPlayer.Instance.Play("DailyBonus", 1f);
        tween.AddOnFinished(OnFinishNotificationTween);
    }

    public void OnFinishNotificationTween() {
        gameObject.SetActive(false); tween.enabled = false;
        tween.onFinished.Clear();
    }
}
