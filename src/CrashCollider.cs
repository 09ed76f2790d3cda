/*
 * Crashes two trains when their crash triggers touch. Start waits until the parent Train and its
 * mainTrain are set, and contacts before that are ignored.
 */
using System.Collections;
using UnityEngine;

public class CrashCollider : MonoBehaviour
{
    Train thisTrain;
    bool init;

    IEnumerator Start()
    {
        thisTrain = GetComponentInParent<Train>();
        while (thisTrain == null) { yield return null; }
        while (thisTrain.mainTrain == null) { yield return null; }
        init = true;
    }

    void OnTriggerEnter(Collider coll) {
        if (!init) {
            return;
        }
        
        if (coll.gameObject.tag == "CrashCollider")
        {
            Train otherTrain = coll.GetComponentInParent<Train>();

            // Acts only when the other train belongs to the player's consist and not to this one,
            // so two cars of the same train never crash each other.
            if (otherTrain && otherTrain.mainTrain.isPlayer && otherTrain.mainTrain != thisTrain.mainTrain)
            {
                // Each Crash gets that train's speed before its engine and all its cars'
                // controllers are disabled.
                otherTrain.crashTrain.Crash(otherTrain.trainController.speed);

                otherTrain.trainController.enabled = false;
                foreach (VagonTrain vagonTrain in otherTrain.mainTrain.vagons)
                {
                    vagonTrain.vagonController.enabled = false;
                }

                thisTrain.crashTrain.Crash(thisTrain.trainController.speed);

                thisTrain.trainController.enabled = false;
                foreach (VagonTrain vagonTrain in thisTrain.mainTrain.vagons)
                {
                    vagonTrain.vagonController.enabled = false;
                }
            }
        }
    }
}
