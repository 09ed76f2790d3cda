using UnityEngine;

/// <summary>
/// A pooled block of track for the endless way. ChangePosition puts it at WayController's EndBuild,
/// moves EndBuild to the block's endPoint and lays the block's route points at the end of the route
/// it belongs to; when the player's train leaves the block past its end, the oldest block goes back
/// to its pool (staying where it is until it is laid again) and the next one is built.
/// </summary>
public class TileBlock : MonoBehaviour
{
    public enum TypeBlock
    {
        Linear,
        Turn,
        Station
    }

    public TypeBlock type;
    public Transform endPoint;
    bool left;

    public void ChangePosition()
    {
        transform.position = WayController.Instance.EndBuild.position;
        transform.rotation = WayController.Instance.EndBuild.rotation;
        left = false;
        WayController.Instance.BuildWay(endPoint.position, endPoint.eulerAngles.y);
        Route route = GetComponentInParent<Route>();
        foreach (itemRoute point in GetComponentsInChildren<itemRoute>())
        {
            route.points.Remove(point);
            route.points.Add(point);
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Counted once a placement, for the first part of the lead car to pass the end.
        if (!left && Train.player && col.GetComponentInParent<Train>() == Train.player && Vector3.Dot(col.transform.position - endPoint.position, endPoint.forward) > 0)
        {
            left = true;
            WayController.Instance.ReturnBlock(type);
            WayController.Instance.GenerateWay();
        }
    }
}
