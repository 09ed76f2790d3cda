/*
 * Drives the train colour picker UI as a scene singleton. The "ColoredActive" and "NoneColored"
 * events show or hide ColorContainer, and SetColorsInterface paints the buttons with a train's
 * palette and marks its saved choice. A button calling SelectColor raises EventColor, which
 * ColorParams handles by calling back into SetEffect, and then SelectColor moves the current
 * marker.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColorManager : MonoBehaviour
{
    [System.Serializable]
    public class ColorSelect : UnityEvent<int> { }

    public ColorSelect EventColor;

    public static ColorManager Instance;
    public UnityEngine.UI.Image[] ColorButtons;
    public UnityEngine.UI.Image[] CurrentColor;

    public GameObject ColorContainer;
    public GameObject ColorParticle;

    private ParticleSystem ColorDust;

    void Awake()
    {
        Instance = this;
        EventAgregator.AddListener("ColoredActive", On);
        EventAgregator.AddListener("NoneColored", Off);
        ColorDust = ColorParticle.GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Listeners are added in Awake and removed when the object is destroyed, so a hidden panel
    /// still follows the events.
    /// </summary>
    void OnDestroy()
    {
        EventAgregator.RemoveListener("ColoredActive", On);
        EventAgregator.RemoveListener("NoneColored", Off);
    }

    public void SelectColor(int i)
    {
        EventColor.Invoke(i);
        SetCurrent(i);
    }

    public void On()
    {
        ColorContainer.SetActive(true);
    }

    public void Off()
    {
        ColorContainer.SetActive(false);
    }

    /// <summary>
    /// ColorsTrain needs at least as many entries as ColorButtons; any extra entries are ignored.
    /// </summary>
    public void SetColorsInterface(Color32[] ColorsTrain, int LastColorTrain)
    {
        for (int i = 0; i < ColorButtons.Length; i++)
        {
            ColorButtons[i].color = ColorsTrain[i];
        }
        SetCurrent(LastColorTrain);
    }

    public void LoadColor(int i)
    {
        foreach (var item in CurrentColor)
        {
            item.enabled = false;
        }
        CurrentColor[i].enabled = true;
    }

    /// <summary>
    /// Exactly one CurrentColor image is left enabled, and LastColorTrain must be a valid index
    /// into it.
    /// </summary>
    public void SetCurrent(int LastColorTrain)
    {
        foreach (var item in CurrentColor)
        {
            item.enabled = false;
        }
        CurrentColor[LastColorTrain].enabled = true;
    }

    /// <summary>
    /// Activates the particle object, sets its start colour to the chosen one, restarts it and
    /// plays the "colorSelect" sound.
    /// </summary>
    public void SetEffect(Color32 CurColor)
    {
        ColorParticle.SetActive(true);
        var main = ColorDust.main;
        main.startColor = (Color)CurColor;
        ColorDust.Play();
        SoundPlayer.Instance.Play("colorSelect", 1.5f);
    }
}
