/*
 * Each physics step scales a vertical shake tween with train speed; speed 10 makes it swing
 * between -0.005 and 0.005.
 */
using UnityEngine;


public class QuakeSpeed : MonoBehaviour
{
    public TweenPosition     tP;
    public float            koefCam;

    void FixedUpdate()
    {
        koefCam = 0.001f * TrainEngine.Instance.speed; ;
        tP.from = new Vector3(0, 0.5f * -koefCam, 0);
        tP.to = new Vector3(0, 0.5f * koefCam, 0);
    }

}
