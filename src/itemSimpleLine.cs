/*
 * Passes the stations and scene id of itemsMap[currentLine], plus the current train name, to the
 * pre-game window, and does nothing when no window exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class itemSimpleLine : MonoBehaviour
{
    public List<itemLineInterface> itemsMap = new List<itemLineInterface>();

    [SerializeField]
    private int currentLine;

    public void LaunchSelectedLine()
    {
        if (PreGameWindow.Instance)
        {
            PreGameWindow.Instance.SetGamePlaySettings(itemsMap[currentLine].DataLine.KeysStations, TrainsManagerInterface.Instance.NameTrain, itemsMap[currentLine].DataLine.IdScene);  
        }
    }
}
