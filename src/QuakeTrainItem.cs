/*
 * Rocks the car about its z axis through a rotation tween each physics step; the angle grows with
 * speed up to amplWaveTrain, and the period shortens from 1.5 toward rateWaveTrain as speed nears
 * maxSpeed.
 */
using UnityEngine;


public class QuakeTrainItem : MonoBehaviour
{
    public TweenRotation tR;
    [Header("Max амплитуда колебания поезда:")]
    public float         amplWaveTrain  = 0.45f;
    [Header("Max частота колебания поезда:")]
    public float         rateWaveTrain = 0.2f;
    public float        koefTrain;

    void FixedUpdate()
    {
        // Speed 5 gives 0.35; from about 6.43 upward the default cap of 0.45 applies.
        koefTrain = 0.7f*(0.1f * TrainEngine.Instance.speed);
        if (koefTrain > amplWaveTrain)
            koefTrain = amplWaveTrain;
        tR.from = new Vector3(0, 0, -koefTrain);
        tR.to = new Vector3(0, 0, koefTrain);

        tR.duration = Mathf.Lerp(1.5f, rateWaveTrain, TrainEngine.Instance.speed/TrainEngine.Instance.maxSpeed);
    }

}
