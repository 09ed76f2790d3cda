/// <summary>
/// The game's analytics events. There is no analytics service: each call is logged.
/// </summary>
public static class AnalyticsGame
{
    /// <summary>
    /// Writes one log line: the name alone, or the name, a space and the arguments joined by ", ".
    /// OfferShow(2, 5) logs "Analytics: OfferShow 2, 5"; OpenShelude() logs "Analytics:
    /// OpenShelude".
    /// </summary>
    static void Send(string name, params object[] args)
    {
        CDebug.Log("Analytics: " + name + (args.Length > 0 ? " " + string.Join(", ", args) : ""));
    }

    /// <summary>
    /// The station number and the reason are logged in that order after the event name.
    /// </summary>
    public static void SessionPassangerLevelFail(int station, string reason) { Send("SessionPassangerLevelFail", station, reason); }
    public static void StartPassangerLevel(string line) { Send("StartPassangerLevel", line); }
    public static void SelectTrain(int train) { Send("SelectTrain", train); }
    public static void SelectViewMenu(int view) { Send("SelectViewMenu", view); }
    /// <summary>
    /// Both numbers go to the log unchanged, offer first and then session.
    /// </summary>
    public static void OfferShow(int offer, int session) { Send("OfferShow", offer, session); }
    public static void SetQuality(string quality) { Send("SetQuality", quality); }
    public static void SetPassDensity(string density) { Send("SetPassDensity", density); }
    public static void OpenShelude() { Send("OpenShelude"); }
    public static void OpenStatistic() { Send("OpenStatistic"); }
    public static void ControlHorn() { Send("ControlHorn"); }
    public static void ProfileNameSet() { Send("ProfileNameSet"); }
    public static void FailInAppBuy() { Send("FailInAppBuy"); }
    public static void LoadScene() { Send("LoadScene"); }
    public static void ShowADS() { Send("ShowADS"); }
    public static void Depo() { Send("Depo"); }
    public static void TicketSpeed() { Send("TicketSpeed"); }
    public static void TaskHorn() { Send("TaskHorn"); }
    public static void TaskSayStation() { Send("TaskSayStation"); }
    public static void TaskTrip() { Send("TaskTrip"); }
    public static void TaskNoTicket() { Send("TaskNoTicket"); }
    public static void TaskPassengersDone() { Send("TaskPassengersDone"); }
    public static void TaskLine() { Send("TaskLine"); }
    public static void TaskTrain() { Send("TaskTrain"); }
    /// <summary>
    /// The reward-video events carry no data, so each logs only its name.
    /// </summary>
    public static void Reward_video_BuyTrain_Buy() { Send("Reward_video_BuyTrain_Buy"); }
    public static void Reward_video_BuyTrain_Show() { Send("Reward_video_BuyTrain_Show"); }
    public static void Reward_video_Success() { Send("Reward_video_Success"); }
}
