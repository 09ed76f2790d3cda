using UnityEngine;

public static class Utils
{
    /// <summary>
    /// A new empty object, made a child of parent at its origin when one is given.
    /// </summary>
    public static Transform CreateEmpty(Transform parent = null)
    {
        Transform empty = new GameObject("Empty").transform;
        if (parent != null)
        {
            empty.SetParent(parent, false);
            empty.localPosition = Vector3.zero;
            empty.localRotation = Quaternion.identity;
        }
        return empty;
    }

    /// <summary>
    /// A random point inside the collider's bounds, at the height of the bounds' bottom.
    /// </summary>
    public static Vector3 GetRandomPositionInsideCollider(Collider collider)
    {
        Bounds bounds = collider.bounds;
        return new Vector3(Random.Range(bounds.min.x, bounds.max.x), bounds.min.y, Random.Range(bounds.min.z, bounds.max.z));
    }
}
