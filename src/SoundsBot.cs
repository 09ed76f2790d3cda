/*
 * In character mode 1, switches a train's sound object from train state events. On station entry
 * it turns on when the station's or the train's player passenger reference is set. On station exit
 * it stays or turns on when the train's reference is set; if that reference is null, the object
 * turns off five seconds later. In other modes the object is just disabled.
 */
using System.Collections;
using UnityEngine;

    public class SoundsBot : MonoBehaviour
    {
		public GameObject SoundsTrain;
		MainTrain train;
		void Start()
		{
			if (Stats.CharacterMode == 1)
			{
			train = GetComponent<MainTrain>();
			train.trainState.onStateChange += CheckTrain;
			SoundsTrain.SetActive(false);
			}
			else
			{
				SoundsTrain.SetActive(false);
			}
		}

		/// <summary>
		/// Mirrors the subscription made in Start, which happens only in mode 1.
		/// </summary>
		void OnDisable()
		{
			if (Stats.CharacterMode == 1)
			{
				train.trainState.onStateChange -= CheckTrain;
			}
		}



		void CheckTrain(TrainState.State state)
		{
			StartCoroutine(CheckTrainRoutine(state));
		}

		IEnumerator CheckTrainRoutine(TrainState.State state)
		{
			// Waiting zero seconds still defers the check by at least one frame after the state
			// change.
			yield return new WaitForSeconds(0f);
			if (state == TrainState.State.onStationEnter)
			{
				SoundsTrain.SetActive((bool)train.currentStation.playerPassanger || (bool)train.PlayerPassanger);
			}
			// Exit with no player aboard schedules the shutdown five seconds later.
			if (state==TrainState.State.onStationExit)
			if(train.PlayerPassanger==null)
			{
				Invoke("DisableSound",5f);
			}

			if (state == TrainState.State.onStationExit)
				if (train.PlayerPassanger)
				{
					SoundsTrain.SetActive(true);
				}
		}


		void DisableSound()
		{
			SoundsTrain.SetActive(false);
		}
		
    }
