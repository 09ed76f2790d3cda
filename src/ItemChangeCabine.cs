/*
 * At a depot route point, waits for the train to stop and then respawns it through the spawner,
 * either from a button under manual control or at once on autopilot. Activate subscribes to the
 * train's stop and start events and remembers the train. ChangeCabine respawns the train and may
 * open end-game selection for the player; Deactivate then unsubscribes and forgets the train.
 */
using UnityEngine;
using UnityEngine.UI;


public class ItemChangeCabine : IRouteActivate
{
	public TrainSpawner spawner;

	[Header("Кнопка смены кабины:")]
	public Button btnChangeCabine;

	[Header("Отметить если в данной точке надо показывать выбор игровой сессии:")]
	public bool EndGameHere;

	[Header("Будет ли доступен ивент при активации:")]
	private MainTrain lastTrain;

	public override void Activate(MainTrain train)
	{
		train.trainController.trainStoped += CheckStopTrain;
		train.trainController.trainStarted += CheckStartTrain;
		train.trainState.SetState(TrainState.State.onDepoEnter);
		lastTrain = train;
	}

	/// <summary>
	/// This overload does not override IRouteActivate.Deactivate(MainTrain); it reads lastTrain, so
	/// Activate has to run first.
	/// </summary>
	public void Deactivate(object speed = null)
	{
		StopAllCoroutines();

		lastTrain.trainController.trainStoped -= CheckStopTrain;
		lastTrain.trainController.trainStarted -= CheckStartTrain;
		btnChangeCabine.gameObject.SetActive(false);
		lastTrain = null;
	}

    void CheckStopTrain()
    {
		if(lastTrain.controlManager.GetControlsType()!=ControlManager.ControlsType.Autopilot)
		{
			btnChangeCabine.gameObject.SetActive(true);
			btnChangeCabine.onClick.AddListener(ChangeCabine);
		}
		else ChangeCabine();
	}

	void CheckStartTrain()
	{
		btnChangeCabine.gameObject.SetActive(false);
		// Starting again hides the button and drops its listeners, so a later stop wires it
		// afresh.
		btnChangeCabine.onClick.RemoveAllListeners();
	}

	void ChangeCabine()
	{
		spawner.RespawnTrain(lastTrain);
		btnChangeCabine.onClick.RemoveAllListeners();
		if(EndGameHere && lastTrain.isPlayer)
		{
			UICoinCounter.Instance.SelectEndGame(true);
		}
		// Deactivate runs last because it clears lastTrain, which RespawnTrain and the isPlayer
		// check above still read.
		Deactivate();
	}
}
