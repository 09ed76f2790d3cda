/*
 * Publishes the instance that woke last through the static Instance field and has no other
 * members.
 */
using UnityEngine;

public class TrainSemaphor : MonoBehaviour
{
    public static TrainSemaphor Instance;

    private void Awake()
    {
        Instance = this;
    }
}
