/*
 * Base for route-point components that act on a train: Activate must be implemented, and
 * Deactivate does nothing unless overridden. In the editor, Reset adds the component to the
 * itemRoute on the same object unless it is already listed, so that itemRoute must be present.
 */
using UnityEngine;

public abstract class IRouteActivate : MonoBehaviour
{
    public abstract void Activate(MainTrain mainTrain);
    public virtual void Deactivate(MainTrain mainTrain) { }

    void Reset()
    {
        Debug.LogError("onValidate" + GetType());
        itemRoute route = GetComponent<itemRoute>();
        if(route.components.Find(item=> { if (item == this) return true; return false; })==null)
        {
            route.components.Add(this);
        }
    }
}
