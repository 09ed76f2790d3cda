using UnityEngine;

/// <summary>
/// A pooled block of track for the endless way. ChangePosition puts it at WayController's EndBuild
/// and moves EndBuild to the block's endPoint; when the player's train leaves the block, the oldest
/// block goes back to its pool and the next one is built.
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

    public void ChangePosition()
    {
        transform.position = WayController.Instance.EndBuild.position;
        transform.rotation = WayController.Instance.EndBuild.rotation;
        WayController.Instance.BuildWay(endPoint.position, endPoint.eulerAngles.y);
    }

    void OnTriggerExit(Collider col)
    {
        if (Train.player && col.GetComponentInParent<Train>() == Train.player)
        {
            WayController.Instance.ReturnBlock(type);
            WayController.Instance.GenerateWay();
        }
    }
}
