/*
 * Fades by lerping between from and to with the factor UITweener passes to OnUpdate, writing
 * through value, which uses a CanvasGroup when present and otherwise a Graphic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens the alpha of the object's CanvasGroup, or of its uGUI graphic when it has no group.
/// </summary>
public class TweenAlphaCanvas : UITweener
{
    [Range(0f, 1f)] public float from = 1f;
    [Range(0f, 1f)] public float to = 1f;

    public float value
    {
        get
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group != null)
                return group.alpha;
            Graphic graphic = GetComponent<Graphic>();
            // With neither component on the object, a read gives 1.
            return graphic != null ? graphic.color.a : 1f;
        }
        set
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.alpha = value;
                return;
            }
            Graphic graphic = GetComponent<Graphic>();
            if (graphic != null)
            {
                // Color is a struct, so a copy is changed and assigned back.
                Color c = graphic.color;
                c.a = value;
                graphic.color = c;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Mathf.Lerp clamps factor to 0..1, so with from 1 and to 0 a factor of 0.25 gives 0.75.
        value = Mathf.Lerp(from, to, factor);
    }
}
