using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the daily missions list: the task's text, its gold and whether it is done.
/// </summary>
public class itemInterfaceTask : MonoBehaviour
{
    public Text Description;
    public Text Gold;
    public GameObject DoneMark;

    /// <summary>
    /// index is the line's place in the list; the object is named after it.
    /// </summary>
    public void SetInformation(BaseTask task, int index)
    {
        name = "Task" + index;
        Description.text = task.Description;
        Gold.text = "+" + task.Gold;
        DoneMark.SetActive(task.Done);
    }
}
