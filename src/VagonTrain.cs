/*
 * Car of a train that takes its shared parts from the lead car. Init waits frame by frame until
 * MainTrain sets mainTrain, then copies the lead's engine, controls, state, limits, crash, doors,
 * mood and route references, and fires onInit. currentStation reads straight through to the lead
 * car.
 */
using UnityEngine;
using System;
using System.Collections;
public class VagonTrain : Train
{
    [HideInInspector]
    public VagonEngine vagonController;
    public Action onInit = delegate { };

    public Station currentStation
    {
        get { return mainTrain.currentStation; }
    }
    
    void Awake()
    {
        StartCoroutine(Init());
    }
    
    IEnumerator Init()
    {
        while (!mainTrain)
        {
            yield return null;
        }

        vagonController = GetComponent<VagonEngine>();
        trainController = mainTrain.GetComponent<TrainEngine>();
        controlManager = mainTrain.controlManager;
        trainState = mainTrain.trainState;
        trainSpeedLimits = mainTrain.trainSpeedLimits;
        crashTrain = mainTrain.crashTrain;
        doorsController = mainTrain.doorsController;
        mood = mainTrain.mood;
        routeFollower = mainTrain.routeFollower;
        onInit();
    }
}
