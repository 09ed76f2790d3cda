using UnityEngine;
using UnityEngine.UI;

public class AchivObject : MonoBehaviour {
    public Text achivName;
    public Image achivIcon;
    public Text achivDescription;
    public Image achivProgressBar;
    public Text achivProgressText;

    public AchivObject Spawn(Achivement achivData) {
        AchivObject obj = Instantiate(this);
        Debug.Log(obj.achivName.text);
        obj.achivName.text = Localizator.Localize("[" + achivData.localizeName + "]");
        // Reaching max_progress or going past it counts as unlocked; only then is the open icon
        // shown and the bar hidden.
        if (achivData.current_progress>= achivData.max_progress) {
            obj.achivIcon.sprite = achivData.openIcon;
            obj.achivProgressBar.gameObject.SetActive(false); 
        } else
        {
            obj.achivIcon.sprite = achivData.closeIcon;
        }
        obj.achivDescription.text = Localizator.Localize("[" + achivData.localizeDecription + "]");
        // Single-step achievements never show a bar, whatever their progress.
        if (achivData.max_progress == 1)
        {
            obj.achivProgressBar.gameObject.SetActive(false);
        } 
        // InverseLerp clamps to 0..1, so progress past the maximum still fills the bar exactly
        // once; for example, 3 of 10 gives 0.3.
        obj.achivProgressBar.fillAmount =  Mathf.InverseLerp(0f, achivData.max_progress, achivData.current_progress);
        // The text shows the raw stored value, so it can read past the maximum, for example
        // "12/10".
        obj.achivProgressText.text = achivData.current_progress + "/" + achivData.max_progress;
        return obj;
    }

    
    public AchivObject Spawn(Achivement achivData, Transform parent) {
        // Same setup as the overload above, but the copy is created under the given parent.
        AchivObject obj = Instantiate(this, parent);
        obj.achivName.text = Localizator.Localize("[" + achivData.localizeName + "]");
        if (achivData.current_progress >= achivData.max_progress) {
            obj.achivIcon.sprite = achivData.openIcon;
            obj.achivProgressBar.gameObject.SetActive(false);
        } else {
            obj.achivIcon.sprite = achivData.closeIcon;
        }
        obj.achivDescription.text = Localizator.Localize("[" + achivData.localizeDecription + "]");
        if (achivData.max_progress == 1) {
            obj.achivProgressBar.gameObject.SetActive(false);
        }
        obj.achivProgressBar.fillAmount = Mathf.InverseLerp(0f, achivData.max_progress, achivData.current_progress);
        obj.achivProgressText.text = achivData.current_progress + "/" + achivData.max_progress;
        return obj;
    }
}
