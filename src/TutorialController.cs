/*
 * Runs tutorial steps in list order from curentState. Each step is activated and given NextState
 * as its deactivation callback, and NextState advances until the list runs out, then logs an
 * error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public int curentState;

    public static TutorialController Instance;
    public List<baseTutorial> states = new List<baseTutorial>();

    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        states[curentState].Activate();
        states[curentState].onDeactivated = NextState;
    }

    public void NextState()
    {
        curentState++;
        if (curentState != states.Count)
        {
            states[curentState].Activate();
            states[curentState].onDeactivated = NextState;
        }
        else
        {
            Debug.LogError("Кончились стэйты");
        }
    }
}
