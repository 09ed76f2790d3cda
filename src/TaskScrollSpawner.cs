/*
 * Builds the task list UI. Each SpawnItem call instantiates TaskPrefab under Target and hands the
 * task and its index to the item's itemInterfaceTask.
 */
using UnityEngine;

public class TaskScrollSpawner : MonoBehaviour
{
    public static TaskScrollSpawner Instance;
    [Header("Что спауним:")]
    public GameObject TaskPrefab;
    [Header("Тестовый спаун:")]
    public int TestNum;
    [Header("Где спауним:")]
    public GameObject Target;

    void Awake() {
        Instance = this;
    }
    void Start()
    {
       
    }

    public void SpawnItem(BaseTask inputItem, int i)
    {
        GameObject temptItem = Instantiate(TaskPrefab);
        // Passing false keeps the prefab's local layout instead of its world position.
        temptItem.transform.SetParent(Target.transform, false);
        temptItem.GetComponent<itemInterfaceTask>().SetInformation(inputItem,i);
    }
}
