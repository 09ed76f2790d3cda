/*
 * Holds a train's current state and notifies onStateChange subscribers on every SetState call,
 * even when the state is unchanged.
 */
using System;
using UnityEngine;

public class TrainState : MonoBehaviour
{

    public enum State { inTunnel, onStationEnter, onStationStay, onStationExit, onDepoEnter, empty }
    [SerializeField]
    private State curentState;
    public Action<State> onStateChange = delegate { };

    public State GetCurentState()
    {
        return curentState;
    }

    public void SetState(State state)
    {
        curentState = state;
        onStateChange(curentState);
    }
}
