using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the timetable: the stretch's name, its planned and actual arrival times, and the
/// planned and actual stop at its station.
/// </summary>
public class ItemInterfaceInterval : MonoBehaviour
{
    public Text NameZone;
    public Text GraphicTimeZone;
    public Text ActualTimeZone;
    public Text GraphicTimeStation;
    public Text ActualTimeStation;
}
