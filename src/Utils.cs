using UnityEngine;

public static class Utils
{
    /// <summary>
    /// A new empty object, made a child of parent at its origin when one is given.
    /// </summary>
    public static Transform CreateEmpty(Transform parent = null)
    {
        Transform t = new GameObject("Empty").transform;
        if (parent != null)
        {
            t.SetParent(parent, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
        }
        return t;
    }

    /// <summary>
    /// A random point inside the collider's bounds, at the height of the bounds' bottom.
    /// </summary>
    public static Vector3 GetRandomPositionInsideCollider(Collider collider)
    {
        Bounds b = collider.bounds;
        return new Vector3(Random.Range(b.min.x, b.max.x), b.min.y, Random.Range(b.min.z, b.max.z));
    }
}
