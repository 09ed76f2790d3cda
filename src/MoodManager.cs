using UnityEngine;

/// <summary>
/// The riders' mood in percent. It starts at 100 with the scene; while passengers ride, it falls by
/// overSpeedLoss a second as long as the player's train is over its speed limit. Each whole percent
/// lost is saved as Stats.MainPassMood for the end of the trip.
/// </summary>
public class MoodManager : MonoBehaviour
{
    public static MoodManager Instance;

    public float overSpeedLoss = 2f;

    float mood = 100;
    bool riding;

    void Awake()
    {
        Instance = this;
        Stats.MainPassMood = mood;
    }

    /// <summary>
    /// true when the first passenger boards, false when the last one has left.
    /// </summary>
    public void SetMood(bool riding)
    {
        this.riding = riding;
    }

    void Update()
    {
        if (riding && Train.player && Train.player.trainSpeedLimits.isOverSpeed)
        {
            mood = Mathf.Max(0, mood - overSpeedLoss * Time.deltaTime);
            if ((int)mood < (int)Stats.MainPassMood)
            {
                Stats.MainPassMood = (int)mood;
            }
        }
    }
}
