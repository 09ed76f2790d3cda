/*
 * Each physics step shows the player's speed times 3.6, cut to a whole number and divided by
 * KoefSpeed, with one decimal.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedometerCanvas : MonoBehaviour
{
    Text text;
    
    void Awake()
    {
        text = GetComponent<Text>();
    }

    void FixedUpdate()
    {
        text.text = string.Empty + ((int)(Train.player.trainController.speed*3.6f) / UISpeedometer.Instance.KoefSpeed).ToString("N1");
    }

}
