/*
 * Drives the player's TrainEngine from an on-screen slider loaded from Resources and placed on the
 * game canvas. Each physics step passes the slider value to ChangeSpeed. A BrakeSpeed event snaps
 * the slider to 0. On a non-player engine the object destroys itself instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSliderControls : MonoBehaviour {
    TrainEngine engine;
    TrainSliderView view;

    void Awake() {
        engine = GetComponent<TrainEngine>();

            
        if(Train.player.trainController == engine)
        {
            view = Resources.Load<TrainSliderView>(@"InterfacePrefabs/StandartControls");
            view = Instantiate(view);
            
            view.transform.SetParent(EndGameNextButton.Instance.GameCanvas.transform, false);
        }
        else
        {
            Destroy(gameObject);
            Debug.LogError("Train"+gameObject.name+"can't use TrainSliderControls becose is not a player");
        }
        
    }

    void FixedUpdate() {
        // Below 0.15 the engine responds five times faster: acceleration 0.25 instead of 0.05.
        if (view.slider.value < 0.15f) {
            engine.acceleration = 0.25f;
        } else {
            engine.acceleration = 0.05f;
        }
        engine.ChangeSpeed(view.slider.value);
    }

    void OnEnable() {
        if (view) {
            view.Activate();
            EventAgregator.AddListener("BrakeSpeed", StopSpeed);
        }
    }

    void OnDisable() {
        if (view) {
            view.Deactivate();
            EventAgregator.RemoveListener("BrakeSpeed", StopSpeed);
        }
    }

    void StopSpeed()
    {
        view.slider.value = 0; 
    }
}
