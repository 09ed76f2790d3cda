using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The limited-time sale: it starts with the first launch and lasts SaleHours. While it runs the
/// sale items show the time left; when it ends "StopLimited" is sent and they lock again.
/// </summary>
public class SalesManager : MonoBehaviour
{
    private const string SALEEND = "SaleEnd";

    public static SalesManager Instance;
    public int SaleHours = 48;
    public bool showSales;

    private DateTime endSale;

    void Awake()
    {
        Instance = this;
        if (!PlayerPrefsHelper.HasKey(SALEEND))
        {
            PlayerPrefsHelper.SetString(SALEEND, DateTime.UtcNow.AddHours(SaleHours).ToString("o", CultureInfo.InvariantCulture));
        }
        endSale = DateTime.Parse(PlayerPrefsHelper.GetString(SALEEND, string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        showSales = DateTime.UtcNow < endSale;
    }

    void Update()
    {
        if (showSales && DateTime.UtcNow >= endSale)
        {
            showSales = false;
            EventAgregator.Invoke("StopLimited");
        }
    }

    /// <summary>
    /// Time left as hours:minutes:seconds, e.g. "47:59:30".
    /// </summary>
    public string GetTime()
    {
        TimeSpan left = endSale - DateTime.UtcNow;
        if (left < TimeSpan.Zero)
            left = TimeSpan.Zero;
        return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }
}
