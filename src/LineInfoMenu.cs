/*
 * Inspector-filled data for one metro line's menu entry: name key, stats, station photos and
 * names, an access flag and a target level.
 */
using UnityEngine;

public class LineInfoMenu : MonoBehaviour
{
    public Sprite[] PhotosStation;

    public string NameLineKey;

    public int LenghtLine;

    public int PassangersTraffic;

    public bool VipStations;

    public int NumStations;

    public StationInfoMenu[] Stations;

    public string[] NameStations;

    public bool AccessRoute;

    public int TargetLevel;
}
