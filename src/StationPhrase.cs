using UnityEngine;

/// <summary>
/// One entry in the station list. NextStation and PrevStation link entries so the informator can
/// walk the line in either direction.
/// </summary>
public class StationPhrase : MonoBehaviour
{
    // Идентификатор станции
    public string idStation;
    // Платформа слева - true , справа - false
    public bool LeftPlatform;
    // если конечная по ходу цикла станция ( тру)
    public bool ForwardEnd;
    // если конечная Относительно предыдущей станции ( тру)
    public bool BackwardEnd;
    /// <summary>
    /// The announced name of this station, voiced through the selected informator voice.
    /// </summary>
    public InformatorPhrase NameStation;
    // Следующая станция
    public StationPhrase NextStation;
    // Предыдущая станция
    public StationPhrase PrevStation;
}
