/*
 * Cycles through the language names in Langs with next and previous buttons, shows the current one
 * in CurrentLang and stores its code under the CurLang preference. Start loads the saved code and
 * maps it to an index, and every change writes the code for the new index back. Both switches tie
 * indexes 0–9 to fixed codes, so Langs must list its names in that same order.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelector : MonoBehaviour {

    public string[] Langs;

    public Text CurrentLang;

    public int indexLang;

    /// <summary>
    /// Steps forward and wraps past the last entry to 0; with 10 entries, index 9 goes to 0.
    /// </summary>
    public void NextLang() {
        
        indexLang++;

        if (indexLang < Langs.Length)
        {
            CurrentLang.text = Langs[indexLang];
            SetLang();

        }
        else
        {
            indexLang = 0;
            CurrentLang.text = Langs[indexLang];
            SetLang();
        }
        
    }

    /// <summary>
    /// Steps back and wraps below 0 to the last entry; with 10 entries, 0 goes to 9.
    /// </summary>
    public void PrevLang()
    {

        indexLang--;

        if (indexLang >= 0 )
        {
            CurrentLang.text = Langs[indexLang];
            SetLang();

        }
        else
        {
            indexLang = Langs.Length-1;
            CurrentLang.text = Langs[indexLang];
            SetLang();
        }

    }

    void OnEnable()
    {
    }

    void Start()
    {
        LoadLang();
    }

    void LoadLang()
    {
        // The saved code defaults to EN when absent, and any unknown code maps to index 0.
        switch (PlayerPrefsHelper.GetString("CurLang","EN"))
        {
            case "EN":
                indexLang = 0;
                break;
            case "RU":
                indexLang = 1;
                break;
            case "FR":
                indexLang = 2;
                break;
            case "DE":
                indexLang = 3;
                break;
            case "IT":
                indexLang = 4;
                break;
            case "ES":
                indexLang = 5;
                break;
            case "PT":
                indexLang = 6;
                break;
            case "ZH":
                indexLang = 7;
                break;
            case "KO":
                indexLang = 8;
                break;
            case "JP":
                indexLang = 9;
                break;
            default:
                indexLang = 0;
                break;
        }

        // Loading only shows the name; nothing is written back.
        CurrentLang.text = Langs[indexLang];
    }

    void SetLang()
    {
        switch (indexLang)
        {
            case 0:
                PlayerPrefsHelper.SetString("CurLang", "EN");
                break;
            case 1:
                PlayerPrefsHelper.SetString("CurLang", "RU");
                break;
            case 2:
                PlayerPrefsHelper.SetString("CurLang", "FR");
                break;
            case 3:
                PlayerPrefsHelper.SetString("CurLang", "DE");
                break;
            case 4:
                PlayerPrefsHelper.SetString("CurLang", "IT");
                break;
            case 5:
                PlayerPrefsHelper.SetString("CurLang", "ES");
                break;
            case 6:
                PlayerPrefsHelper.SetString("CurLang", "PT");
                break;
            case 7:
                PlayerPrefsHelper.SetString("CurLang", "ZH");
                break;
            case 8:
                PlayerPrefsHelper.SetString("CurLang", "KO");
                break;
            case 9:
                PlayerPrefsHelper.SetString("CurLang", "JP");
                break;
            // Any index past 9, for example when Langs holds more names, is stored as EN.
            default:
                PlayerPrefsHelper.SetString("CurLang", "EN");
                break;
        }
 
    }



}
