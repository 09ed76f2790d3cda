/*
 * Builds the box's eight corners from an index's bits, rotates them by orientation around origin,
 * then joins each pair of corners differing in one bit.
 */
using UnityEngine;

/// <summary>
/// Debug drawing: a box as its twelve edges.
/// </summary>
public static class ExtDebug
{
    public static void DrawBox(Vector3 origin, Vector3 halfExtents, Quaternion orientation, Color color)
    {
        Vector3[] corners = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            // Bit 1 picks the x sign, bit 2 y, bit 4 z: index 5 is (+x, -y, +z).
            Vector3 corner = new Vector3((i & 1) == 0 ? -halfExtents.x : halfExtents.x, (i & 2) == 0 ? -halfExtents.y : halfExtents.y, (i & 4) == 0 ? -halfExtents.z : halfExtents.z);
            corners[i] = origin + orientation * corner;
        }
        // Drawing only from the corner whose bit is clear gives each of the edges once.
        for (int i = 0; i < 8; i++)
            for (int bit = 1; bit < 8; bit <<= 1)
                if ((i & bit) == 0)
                    Debug.DrawLine(corners[i], corners[i | bit], color);
    }
}
