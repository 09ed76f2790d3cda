using UnityEngine;

/// <summary>
/// Grants experience in whole levels (Stats.ExpPerLevel points each), as a purchase reward.
/// </summary>
public class UtilSkill : MonoBehaviour
{
    public static UtilSkill Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// add true raises the level by levels; false sets the level to levels when it is below.
    /// </summary>
    public void SetNewExp(int levels, bool add)
    {
        if (add)
        {
            Stats.Exp += levels * Stats.ExpPerLevel;
        }
        else if (Stats.Level < levels)
        {
            Stats.Exp = (levels - 1) * Stats.ExpPerLevel;
        }
    }
}
