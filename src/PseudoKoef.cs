/*
 * On enable, shows a random x1, x2 or x3 label with its color; each later check overwrites the
 * earlier ones.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PseudoKoef : MonoBehaviour
{
    public Text Description;
    public Color32 GreatKoef;
    public Color32 NormKoef;
    public Color32 BadKoef;

    void OnEnable()
    {
        // Draws 0..149: 1–50 gives x1, 51–100 gives x2, 101–149 gives x3, and a 0 leaves the label
        // as it was.
        float rnd = UnityEngine.Random.Range(0,150);

        if(rnd > 0)
        {
            Description.text = "x1";
            Description.color = BadKoef;
        }

        if(rnd > 50)
        {
            Description.text = "x2";
            Description.color = NormKoef;
        }

        if (rnd > 100)
        {
            Description.text = "x3";
            Description.color = GreatKoef;
        }
    }
}
