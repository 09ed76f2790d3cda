using System;
using System.Globalization;

/// <summary>
/// The player's saved progress and options. Every value lives in PlayerPrefs, so it survives a
/// restart; per-train values are kept under the train's name.
/// </summary>
public static class Stats
{
    /// <summary>Experience points a level takes.</summary>
    public const int ExpPerLevel = 1000;
    const float KphFactor = 1f;
    public const float MphFactor = 1.65f;

    public static int Gold
    {
        get { return PlayerPrefsHelper.GetInt("Gold", 0); }
        set { PlayerPrefsHelper.SetInt("Gold", value); }
    }

    public static int Silver
    {
        get { return PlayerPrefsHelper.GetInt("Silver", 0); }
        set { PlayerPrefsHelper.SetInt("Silver", value); }
    }

    public static int Exp
    {
        get { return PlayerPrefsHelper.GetInt("Exp", 0); }
        set { PlayerPrefsHelper.SetInt("Exp", value); }
    }

    /// <summary>The player's level, starting at 1 and rising every ExpPerLevel experience points.</summary>
    public static int Level
    {
        get { return 1 + Math.Max(0, Exp) / ExpPerLevel; }
    }

    public static int Tickets
    {
        get { return PlayerPrefsHelper.GetInt("Tickets", 0); }
        set { PlayerPrefsHelper.SetInt("Tickets", value); }
    }

    public static int Trips
    {
        get { return PlayerPrefsHelper.GetInt("Trips", 0); }
        set { PlayerPrefsHelper.SetInt("Trips", value); }
    }

    public static int Passangers
    {
        get { return PlayerPrefsHelper.GetInt("Passangers", 0); }
        set { PlayerPrefsHelper.SetInt("Passangers", value); }
    }

    /// <summary>0 drives the train, 1 plays as a passenger.</summary>
    public static int CharacterMode
    {
        get { return PlayerPrefsHelper.GetInt("CharacterMode", 0); }
        set { PlayerPrefsHelper.SetInt("CharacterMode", value); }
    }

    /// <summary>The passengers' mood at the end of the last trip, in percent.</summary>
    public static float MainPassMood
    {
        get { return PlayerPrefsHelper.GetFloat("MainPassMood", 0f); }
        set { PlayerPrefsHelper.SetFloat("MainPassMood", value); }
    }

    /// <summary>The scene of the line chosen to play.</summary>
    public static string LevelAsset
    {
        get { return PlayerPrefsHelper.GetString("LevelAsset", ""); }
        set { PlayerPrefsHelper.SetString("LevelAsset", value); }
    }

    /// <summary>The weather chosen in the menu, as saved under CurrentWeather.</summary>
    public static int WeatherType
    {
        get { return PlayerPrefsHelper.GetInt("CurrentWeather", 0); }
    }

    public static string NamePlayer
    {
        get { return PlayerPrefsHelper.GetString("namePlayer", ""); }
        set { PlayerPrefsHelper.SetString("namePlayer", value); }
    }

    public static string BaseGoodsCabine
    {
        get { return PlayerPrefsHelper.GetString("BaseGoodsCabine", ""); }
        set { PlayerPrefsHelper.SetString("BaseGoodsCabine", value); }
    }

    /// <summary>"StandartSpeed" for the plain throttle, "GradSpeed" for the notched one.</summary>
    public static string GetTypeSpeed()
    {
        return PlayerPrefsHelper.GetString("TypeSpeed", "StandartSpeed");
    }

    public static void SetTypeSpeed(string type)
    {
        PlayerPrefsHelper.SetString("TypeSpeed", type);
    }

    /// <summary>What km/h are divided by for the speedometer: 1 for km/h, 1.65 for mph.</summary>
    public static float GetMetric()
    {
        return PlayerPrefsHelper.GetFloat("Metric", KphFactor);
    }

    public static void SetMetric(bool kph)
    {
        PlayerPrefsHelper.SetFloat("Metric", kph ? KphFactor : MphFactor);
    }

    public static bool GetIntervals()
    {
        return PlayerPrefsHelper.GetBool("Intervals");
    }

    public static void SetInterfals(bool intervals)
    {
        PlayerPrefsHelper.SetBool("Intervals", intervals);
    }

    public static int GetTraffic()
    {
        return PlayerPrefsHelper.GetInt("Traffic", 0);
    }

    public static void SetTraffic(int traffic)
    {
        PlayerPrefsHelper.SetInt("Traffic", traffic);
    }

    public static int GetColorTrain(string trainName)
    {
        return PlayerPrefsHelper.GetInt("ColorTrain_" + trainName, 0);
    }

    public static void SetColorTrain(string trainName, int color)
    {
        PlayerPrefsHelper.SetInt("ColorTrain_" + trainName, color);
    }

    /// <summary>Writes the day's value in the week's chart.</summary>
    public static void SetDayGraph(string key, int day, float value)
    {
        ResetDayGraph(key, day, value);
    }

    /// <summary>Replaces the day's value in the week's chart.</summary>
    public static void ResetDayGraph(string key, int day, float value)
    {
        PlayerPrefsHelper.SetFloat(key + "_" + day, value);
    }

    public static float GetDayGraph(string key, int day)
    {
        return PlayerPrefsHelper.GetFloat(key + "_" + day, 0f);
    }

    /// <summary>The week's largest day value of a chart: 0 mood, 1 trips, 2 tickets.</summary>
    public static float MaxWeek(int type)
    {
        string key = type == 0 ? "DayMood" : type == 1 ? "DayTrips" : "DayTickets";
        float max = 0f;
        for (int day = 0; day < 7; day++)
            max = Math.Max(max, GetDayGraph(key, day));
        return max;
    }

    /// <summary>The first train is always available.</summary>
    public static bool IsTrainAvailable(int train)
    {
        return train == 0 || PlayerPrefsHelper.GetBool("TrainAvailable_" + train);
    }

    public static void MakeTrainAvailable(int train)
    {
        PlayerPrefsHelper.SetBool("TrainAvailable_" + train, true);
    }

    /// <summary>The first level is always available.</summary>
    public static bool IsLevelAvailable(int level)
    {
        return level == 0 || PlayerPrefsHelper.GetBool("LevelAvailable_" + level);
    }

    public static void MakeLevelAvailable(int level)
    {
        PlayerPrefsHelper.SetBool("LevelAvailable_" + level, true);
    }

    /// <summary>The km/h of top speed the train has lost to wear.</summary>
    public static float GetDamageTrain(string trainName)
    {
        return PlayerPrefsHelper.GetInt("DamageTrain_" + trainName, 0);
    }

    /// <summary>Adds wear, in km/h of top speed.</summary>
    public static void SetDamageTrain(string trainName, int damage)
    {
        PlayerPrefsHelper.SetInt("DamageTrain_" + trainName, (int)GetDamageTrain(trainName) + damage);
    }

    public static void SetDamaged(string trainName, bool damaged)
    {
        PlayerPrefsHelper.SetBool("Damaged_" + trainName, damaged);
    }

    /// <summary>True while a repair of the train runs: its end time, saved under RepairTrain_, lies ahead.</summary>
    public static bool RepairProccess(string trainName)
    {
        DateTime end;
        string saved = PlayerPrefsHelper.GetString("RepairTrain_" + trainName, "");
        return DateTime.TryParse(saved, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out end) && end > DateTime.UtcNow;
    }

    /// <summary>The train's power factor, lowered by each wear.</summary>
    public static float GetSpeedTrain(string trainName)
    {
        return PlayerPrefsHelper.GetFloat("SpeedTrain_" + trainName, 1.5f);
    }

    public static void SetSpeedTrain(string trainName)
    {
        PlayerPrefsHelper.SetFloat("SpeedTrain_" + trainName, Math.Max(0.5f, GetSpeedTrain(trainName) - 0.25f));
    }

    public static string GetGameTrain()
    {
        return PlayerPrefsHelper.GetString("GameTrain", "");
    }

    public static void SetGameTrain(string trainName)
    {
        PlayerPrefsHelper.SetString("GameTrain", trainName);
    }

    public static void BuyTrain(string trainName)
    {
        PlayerPrefsHelper.SetBool("BuyedTrain_" + trainName, true);
    }

    public static bool IsTrainBuyed(string trainName)
    {
        return PlayerPrefsHelper.GetBool("BuyedTrain_" + trainName);
    }

    /// <summary>"male" or "female": the voice of the station announcements.</summary>
    public static string GetInformatorVoice()
    {
        return PlayerPrefsHelper.GetString("InformatorVoice", "male");
    }
}
