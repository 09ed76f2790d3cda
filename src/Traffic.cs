/// <summary>
/// Four values, RU, EU, US and ASIA, numbered 0 to 3 in order.
/// </summary>
public enum Traffic
{
    RU,
    EU,
    US,
    ASIA
}
