/// <summary>
/// The NGUI label of the old depot screen's buy button, which DepoInterface writes the price into.
/// </summary>
public class LocalizedUILabel : UILabel
{
}
