/*
 * Tints the object's Graphic by lerping between from and to with the factor UITweener passes to
 * OnUpdate; without a Graphic, reads give white and writes are dropped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens the colour of the object's uGUI graphic.
/// </summary>
public class TweenColorCanvas : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get
        {
            Graphic graphic = GetComponent<Graphic>();
            return graphic != null ? graphic.color : Color.white;
        }
        set
        {
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
                graphic.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Color.Lerp clamps factor to 0..1 and blends each channel.
        value = Color.Lerp(from, to, factor);
    }
}
