using System;
using UnityEngine;

/// <summary>
/// One tutorial step. Activate turns its object on; Deactivate turns it off and tells the
/// controller, through onDeactivated, to go on to the next step.
/// </summary>
public abstract class baseTutorial : MonoBehaviour
{
    public Action onDeactivated = delegate { };

    public virtual void Activate()
    {
        gameObject.SetActive(true);
    }

    public virtual void Deactivate()
    {
        gameObject.SetActive(false);
        onDeactivated();
    }
}
