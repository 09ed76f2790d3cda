using System;
using System.Collections.Generic;

/// <summary>
/// A metro line on the map: the scene that plays it, its stations' text keys and the level it opens at.
/// </summary>
[Serializable]
public class LineData
{
    public string IdScene;
    public List<string> KeysStations = new List<string>();
    public int TargetLevel;
}
