using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The game's texts in English and Russian, read from the data file Resources/Localization.txt:
/// one key a line, then the English and the Russian text, separated by tabs. The language is the
/// one saved under CurLang, or else the device's; languages without their own texts use English.
/// </summary>
public static class Localizator
{
    static Dictionary<string, string[]> texts;

    static string Language
    {
        get { return PlayerPrefsHelper.GetString("CurLang", Application.systemLanguage == SystemLanguage.Russian ? "RU" : "EN"); }
    }

    public static SystemLanguage defaultLanguage
    {
        get { return Language == "RU" ? SystemLanguage.Russian : SystemLanguage.English; }
    }

    /// <summary>
    /// The text for the key in the current language, or null for an unknown key.
    /// </summary>
    public static string GetString(string key)
    {
        Load();
        string[] translations;
        if (key == null || !texts.TryGetValue(key, out translations))
            return null;
        if (defaultLanguage == SystemLanguage.Russian && !string.IsNullOrEmpty(translations[1]))
            return translations[1];
        return translations[0];
    }

    /// <summary>
    /// Replaces every [key] in the text with its translation; unknown keys are left as they are.
    /// </summary>
    public static string Localize(string text)
    {
        if (text == null)
            return null;
        return Regex.Replace(text, @"\[([^\[\]]+)\]", m => GetString(m.Groups[1].Value) ?? m.Value);
    }

    static void Load()
    {
        if (texts != null)
            return;
        texts = new Dictionary<string, string[]>();
        TextAsset data = Resources.Load<TextAsset>("Localization");
        if (data == null)
        {
            Debug.LogError("Localization data not found");
            return;
        }
        foreach (string line in data.text.Split('\n'))
        {
            string entry = line.TrimEnd('\r');
            if (entry.Length == 0 || entry.StartsWith("#"))
                continue;
            string[] parts = entry.Split('\t');
            texts[parts[0]] = new[] { parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : "" };
        }
    }
}
