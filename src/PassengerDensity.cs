/// <summary>
/// Three named levels, stored as 0 for Low, 1 for Normal, 2 for High.
/// </summary>
public enum PassengerDensity
{
    Low,
    Normal,
    High
}
