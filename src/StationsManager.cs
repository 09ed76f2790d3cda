/*
 * Singleton list of stations in route order, with helpers that return the stations ahead of or
 * behind a given one. The forward choice follows the player's route direction from
 * playerLastStation, or returns the whole list if that is unset. GetCharacterModeSpawnStations
 * returns the station holding the passenger player and its neighbours.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StationsManager : MonoBehaviour {

    public static StationsManager Instance;

    public List<Station> stations = new List<Station>();
    public Station playerLastStation;

    private void Awake()
    {
        Instance = this;
    }

    public List<Station> GetNextStations(Station curentStation)
    {
        var curIndex = stations.FindIndex(station => station == curentStation);
        // For 5 stations and index 1, this returns indices 2 to 4. A station not in the list gives
        // index -1, and so the whole list.
        return stations.GetRange(curIndex+1, stations.Count - 1 - curIndex);
    }

    public List<Station> GetPreviosStations(Station curentStation)
    {
        List<Station> reversed = new List<Station>();
        reversed.AddRange(stations);
        reversed.Reverse();
        var curIndex = reversed.FindIndex(station => station == curentStation);
        // For 5 stations, original index 3 is index 1 in the reversed list, so this returns
        // original stations 2, 1, 0.
        return reversed.GetRange(curIndex + 1, stations.Count - 1 - curIndex);
    }

    public List<Station> GetPlayerForwardStations()
    {
        if (playerLastStation == null)
        {
            return stations;
        }

        if (Train.player.routeFollower.forward)
        {
            return GetNextStations(playerLastStation);
        }
        else
        {
            return GetPreviosStations(playerLastStation);
        }
    }

    List<Station> temp = new List<Station>();
	
    public List<Station> GetCharacterModeSpawnStations()
    {
        var curIndex = stations.FindIndex(station => station.playerPassanger!=null);
        if (curIndex != -1)
        {
            // The player's station with one neighbour on each side, or two stations at either end.
            // Returns null when no station holds the player.
            if (curIndex > 0 && curIndex < stations.Count - 1)
            {
                return stations.GetRange(curIndex - 1, 3);
            }
            else if (curIndex == 0)
            {
                return stations.GetRange(curIndex, 2);
            }
            else
            {
                return stations.GetRange(curIndex - 1, 2);
            }
        }
        else
        {
            return null;
        }
    }
}
