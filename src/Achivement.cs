/*
 * Describes one achievement as an asset. Its progress is not kept in the asset but read and
 * written through PlayerPrefsHelper under id + "_AchivProgress", so assets with the same id share
 * progress.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Achivemennt", menuName = "ScriptableObject/Achivement", order = 1)]
public class Achivement : ScriptableObject{
    public string id;
    public string localizeName;
    public string localizeDecription;
    public Sprite openIcon;
    public Sprite closeIcon;
    public int max_progress;    

    public int current_progress
    {
        get { return PlayerPrefsHelper.GetInt(id + "_AchivProgress"); }
        set { PlayerPrefsHelper.SetInt(id + "_AchivProgress", value);  }
    }
}
