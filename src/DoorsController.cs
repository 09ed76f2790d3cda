using UnityEngine;

/// <summary>
/// The doors of a train. Opening them puts the train in onStationStay and closing them in
/// onStationExit. On the player's train the global OpenDoors and CloseDoors events tell the
/// station and the passengers, DoorsSound plays them, and the door buttons are shown while the
/// train stands at a station. Instance is the player's.
/// </summary>
public class DoorsController : MonoBehaviour
{
    public static DoorsController Instance;

    MainTrain train;
    DoorsBtnView view;
    bool opened;

    void Awake()
    {
        train = GetComponent<MainTrain>();
        if (train.isPlayer)
        {
            Instance = this;
        }
    }

    void Start()
    {
        if (train.isPlayer)
        {
            view = Instantiate(Resources.Load<DoorsBtnView>("InterfacePrefabs/DoorsBtnView"));
            view.transform.SetParent(EndGameNextButton.Instance.GameCanvas.transform, false);
            view.openDoorsClick += OpenDoors;
            view.closeDoorsClick += CloseDoors;
            train.trainController.trainStoped += ShowButtons;
            train.trainController.trainStarted += view.Hide;
        }
    }

    void ShowButtons()
    {
        if (train.currentStation)
        {
            view.Show();
        }
    }

    public bool isOpenDoors()
    {
        return opened;
    }

    public void OpenDoors()
    {
        opened = true;
        if (view)
        {
            view.ChangeOpened(true);
        }
        train.trainState.SetState(TrainState.State.onStationStay);
        if (train.isPlayer)
        {
            EventAgregator.Invoke("OpenDoors");
            DoorsSound.Instance.PlayOpen();
        }
    }

    public void CloseDoors()
    {
        opened = false;
        if (view)
        {
            view.ChangeOpened(false);
        }
        train.trainState.SetState(TrainState.State.onStationExit);
        if (train.isPlayer)
        {
            EventAgregator.Invoke("CloseDoors");
            DoorsSound.Instance.PlayClose();
        }
    }
}
