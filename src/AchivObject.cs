/*
 * Builds achievement list entries by cloning this prefab, either unparented or under a given
 * transform. Each clone is filled from an Achivement: localized name and description, the open or
 * closed icon, and a progress bar with a current/max label.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivObject : MonoBehaviour {
    public Text achivName;
    public Image achivIcon;
    public Text achivDescription;
    public Image achivProgressBar;
    public Text achivProgressText;

    public AchivObject Spawn(Achivement achivData) {
        AchivObject spawned = Instantiate(this);
        Debug.Log(spawned.achivName.text);
        spawned.achivName.text = Localizator.Localize("[" + achivData.localizeName + "]");
        // A finished achievement, with progress at or past max, gets the open icon and no bar;
        // otherwise it gets the closed icon and keeps its bar.
        if (achivData.current_progress>= achivData.max_progress) {
            spawned.achivIcon.sprite = achivData.openIcon;
            spawned.achivProgressBar.gameObject.SetActive(false); 
        } else
        {
            spawned.achivIcon.sprite = achivData.closeIcon;
        }
        spawned.achivDescription.text = Localizator.Localize("[" + achivData.localizeDecription + "]");
        // Single-step achievements never show a bar, whatever their progress.
        if (achivData.max_progress == 1)
        {
            spawned.achivProgressBar.gameObject.SetActive(false);
        } 
        // InverseLerp clamps to 0..1, so 3 of 10 gives 0.3, 12 of 10 gives 1, and a max of 0 gives
        // 0.
        spawned.achivProgressBar.fillAmount =  Mathf.InverseLerp(0f, achivData.max_progress, achivData.current_progress);
        // The label is set even when the bar is hidden, so it can read more than the max, such as
        // 12/10.
        spawned.achivProgressText.text = achivData.current_progress + "/" + achivData.max_progress;
        return spawned;
    }

    
    /// <summary>
    /// Fills the clone the same way as the other overload, but creates it as a child of parent.
    /// </summary>
    public AchivObject Spawn(Achivement achivData, Transform parent) {
        AchivObject spawned = Instantiate(this, parent);
        spawned.achivName.text = Localizator.Localize("[" + achivData.localizeName + "]");
        if (achivData.current_progress >= achivData.max_progress) {
            spawned.achivIcon.sprite = achivData.openIcon;
            spawned.achivProgressBar.gameObject.SetActive(false);
        } else {
            spawned.achivIcon.sprite = achivData.closeIcon;
        }
        spawned.achivDescription.text = Localizator.Localize("[" + achivData.localizeDecription + "]");
        if (achivData.max_progress == 1) {
            spawned.achivProgressBar.gameObject.SetActive(false);
        }
        spawned.achivProgressBar.fillAmount = Mathf.InverseLerp(0f, achivData.max_progress, achivData.current_progress);
        spawned.achivProgressText.text = achivData.current_progress + "/" + achivData.max_progress;
        return spawned;
    }
}
