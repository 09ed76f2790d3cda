using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class AutopilotView : MonoBehaviour
{
    [SerializeField]
    GameObject PilotController;
    [SerializeField]
    GameObject CommandText;
    [SerializeField]
    TweenAlphaCanvas Lamp;

    Text MainTextConsole;

    /// <summary>
    /// Playing the tween in reverse and then forward restarts the slide-in, and stopping coroutines
    /// cuts off any text still being typed.
    /// </summary>
    public void Activate()
    {
        MainTextConsole = CommandText.GetComponent<Text>();
        PilotController.GetComponent<TweenTransform>().PlayReverse();
        PilotController.GetComponent<TweenTransform>().PlayForward();
        StopAllCoroutines();

    }

    public void Deactivate()
    {
        PilotController.GetComponent<TweenTransform>().PlayReverse();
        PilotController.GetComponent<TweenTransform>().enabled = true;
    }

    /// <summary>
    /// Flashes the text and lamp each time. When the object is active the text types in one letter
    /// per 0.05 s, cutting off any message still being typed; when inactive it is set at once,
    /// since coroutines cannot start on an inactive object.
    /// </summary>
    public void SetTextConsole(string inputText)
    {

        CommandText.GetComponent<TweenColorCanvas>().ResetToBeginning();
        CommandText.GetComponent<TweenColorCanvas>().PlayForward();
        Lamp.ResetToBeginning();
        Lamp.PlayForward();

        if (gameObject.activeInHierarchy)
        {
            MainTextConsole.text = ">_";
            StopAllCoroutines();
            StartCoroutine(TextCoroutine(inputText));
        }

        else
        {
            MainTextConsole.text = ">_" + inputText;
        }

    
        
    }

    IEnumerator TextCoroutine(string text)
    {
        foreach (var letter in text)
        {
            MainTextConsole.text += letter;
            yield return new WaitForSeconds(0.05f);
        }
        
       
    }

}
