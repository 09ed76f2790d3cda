using System;
using UnityEngine;
using UnityEngine.SceneManagement;

//Вспомогательный класс.
//Хранит информацию о днях, когда заходил игрок. Нужно для того, чтобы на графике можно было сопоставить текущую дату, с данными
public class DataGraphManager : MonoBehaviour
{
	private const string LastDayGraph = "LASTGRAPHDAY";
	private const string FirstDayGraph = "FIRSTGRAPHDAY";

	public static DataGraphManager Instance;
	public float DebugInputTrips;
	public bool Debug;
	double diff;
	DateTime timenow = DateTime.Now;

	private void OnEnable ()
	{
		// The first instance survives scene loads; later copies destroy themselves.
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (gameObject);
		}
	}

	void Start ()
	{
		if (PlayerPrefsHelper.HasKey (LastDayGraph)) {
			// A saved day later than today (clock moved back) wipes all charts.
			double diff = (int)Now ().Subtract (DateTime.Parse (PlayerPrefsHelper.GetString (LastDayGraph, string.Empty))).TotalDays;
			if (diff < 0) { Reset ("all", 0f); }
		}
	}

	/// <summary>
	/// Date with the time of day dropped, so day differences count whole calendar days.
	/// </summary>
	DateTime Now ()
	{
		return new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
	}

	public void SaveGameData ()
	{
		SetToday ("DayTickets", GameController.Instance.tickets);
		SetToday ("DayTrips", GameController.Instance.tripsNow);
		SetToday ("DayMood", Stats.MainPassMood);
	}

	public void SetToday (string Type, float value)
	{
		//Если игрок заходил первый раз в игру
		if (!PlayerPrefsHelper.HasKey (LastDayGraph)) {
			//Сохраняем первый день захода, как текущий
			PlayerPrefsHelper.SetString (LastDayGraph, Now ().ToString ());
			//Сохраняем первый день, как первый день графика
			Stats.SetDayGraph (Type, 0, value);
			PlayerPrefsHelper.SetInt ("GraphCount", 0);
			SetDates (true);
			//Если зашел тот же день или с последнего раза прошло меньше суток
		} else {
			diff = (int)Now ().Subtract (
                DateTime.Parse (PlayerPrefsHelper.GetString (LastDayGraph, string.Empty))).TotalDays;

			CDebug.Log ("Start Diff = " + diff);

			// Same day: overwrite the current slot.
			if (diff < 1 && diff >= 0) {
				Stats.SetDayGraph (Type, PlayerPrefsHelper.GetInt ("GraphCount", 0), value);
				SetDates (false);
			}

			//С последнего раза прошло меньше 7 дней, но больше одного, графический обновленный день инкрементируем на то, сколько дней прошло
			if (diff >= 1 && diff < 7) {
				PlayerPrefsHelper.SetString (LastDayGraph, Now ().ToString ());
				int Graphday = PlayerPrefsHelper.GetInt ("GraphCount", 0);
				// Example: slot 4, three days away gives 7, which triggers a shift; 4+8=12 would
				// reset everything.
				Graphday += (int)diff;

				if (Graphday < 7) {
					PlayerPrefsHelper.SetInt ("GraphCount", Graphday);
					Stats.SetDayGraph (Type, PlayerPrefsHelper.GetInt ("GraphCount", 0), value);
					SetDates (false);
				} else if (Graphday < 12) {
					Resort (Graphday, value, Type);
				} else {
					Reset (Type, value);
				}
			}

			//Если с последнего раза прошло больше 7 дней, нужно будет обнулить все дни и начать запись всех данных графиков сначала
			//Если дата пришла из будущего
			if (diff < 0 || diff >= 7) {
				Reset (Type, value);
			}
		}
	}

	//Обнуляем все данные всех графиков
	public void Reset (string input, float value)
	{
		SetDates (true);

		CDebug.Log ("Обнуляем все данные всех дней");
		for (int i = 0; i < 7; i++) {
			Stats.ResetDayGraph ("DayMood", i, 0);
			Stats.ResetDayGraph ("DayTrips", i, 0);
			Stats.ResetDayGraph ("DayTickets", i, 0);
		}
		PlayerPrefsHelper.SetString (LastDayGraph, Now ().ToString ());
		Stats.SetDayGraph (input, 0, value);
		PlayerPrefsHelper.SetInt ("GraphCount", 0);
	}

	//Ресортирует дни, если игрок не играл достаточно - два и больше дня 
	public void Resort (int Graphday, float value, string typeName)
	{
		//Количество дней, в которые игрок не заходил
		int LostDays = Graphday - 6;
		//Количество уже записанных дней-кроме первого
		int Days = 6 - LostDays;
		ResortDate (LostDays);
		//Сдвигаем все дни на столько значений, сколько дней прошло с момента последнего захода
		for (int i = 0; i <= Days; i++) {
			float tempValue = Stats.GetDayGraph ("DayMood", i + LostDays);
			Stats.ResetDayGraph ("DayMood", i, tempValue);

			tempValue = Stats.GetDayGraph ("DayTrips", i + LostDays);
			Stats.ResetDayGraph ("DayTrips", i, tempValue);

			tempValue = Stats.GetDayGraph ("DayTickets", i + LostDays);
			Stats.ResetDayGraph ("DayTickets", i, tempValue);
		}
		//Записывает новые данные прошедшего дня в последний день
		Stats.ResetDayGraph ("DayTrips", 6, 0);
		Stats.ResetDayGraph ("DayMood", 6, 0);
		Stats.ResetDayGraph ("DayTickets", 6, 0);
		Stats.ResetDayGraph (typeName, 6, value); 
		PlayerPrefsHelper.SetInt ("GraphCount", 6);

		//Опусташим дни, которых уже не будет на графике и в которые игрок не заходил
		if (diff > 1) {
			Stats.ResetDayGraph ("DayTrips", 5, 0);
			Stats.ResetDayGraph ("DayMood", 5, 0);
			Stats.ResetDayGraph ("DayTickets", 5, 0);
		}
			
		if (diff > 2) {
			for (int i = 5; i > 6 - diff; i--) {
				Stats.ResetDayGraph ("DayTrips", i, 0);
				Stats.ResetDayGraph ("DayMood", i, 0);
				Stats.ResetDayGraph ("DayTickets", i, 0);
			}
		}
	}

	/// <summary>
	/// first=true starts the date row at today; otherwise from the stored first day, falling back
	/// to today if none is stored.
	/// </summary>
	public void SetDates (bool first)
	{
		if (first) {
			PlayerPrefsHelper.SetString (FirstDayGraph, Now ().ToString ());
			SetTextDates (Now ());
		} else {
			if (PlayerPrefsHelper.HasKey (FirstDayGraph)) {
				SetTextDates (DateTime.Parse (PlayerPrefsHelper.GetString (FirstDayGraph, string.Empty)));
			} else { SetDates (true); }
		}
	}

	public void ResortDate (int AddNumDays)
	{
		CDebug.Log ("ResortTime");
		DateTime PracticalFirstDay = DateTime.Parse (PlayerPrefsHelper.GetString (FirstDayGraph, string.Empty));
		PracticalFirstDay = PracticalFirstDay.AddDays (AddNumDays);
		PlayerPrefsHelper.SetString (FirstDayGraph, PracticalFirstDay.ToString ());
		SetTextDates (PracticalFirstDay);
	}

	void SetTextDates (DateTime inputDate)
	{
		// Date labels exist only in the menu scene; elsewhere only the data is updated.
		if (SceneManager.GetActiveScene ().name == "menu") {
			//Записываем даты
			foreach (UnityEngine.UI.Text item in GraphsManager.Instance.Dates) {
				// Labels read "dd.MM", one day per slot starting at the first day.
				item.text = string.Empty + inputDate.Day.ToString ("00") +
				"." + inputDate.Month.ToString ("00");
				inputDate = inputDate.AddDays (1);
			}
		}
	}
}
