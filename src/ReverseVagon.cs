/*
 * On the ReverseVagon event, turns the car's model 180° about its own up axis if the Train's
 * ReverseVagon flag is set. When NeedTranslate is set, it also shifts the model by Koef along its
 * new forward axis.
 */
using UnityEngine;

public class ReverseVagon : MonoBehaviour {

    public GameObject Model;
    public bool NeedTranslate;
    public float Koef;
    void OnEnable()
    {
        EventAgregator.AddListener("ReverseVagon", Reverse);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("ReverseVagon", Reverse);
    }

    private void Reverse()
    {
        if (gameObject.GetComponent<Train>().ReverseVagon)
        {
            Model.transform.Rotate(0.0f, 180.0f, 0.0f, Space.Self);
            if (NeedTranslate)
                Model.transform.Translate(0.0f, 0.0f, Koef, Space.Self);
        }
    }
}
