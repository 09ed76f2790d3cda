/*
 * Runs the depot menu in two modes, picking a train first and then a level, on top of a
 * DepoController on the same object. The arrow buttons cycle that controller's selection. Play
 * moves from the train picker to the level picker and then to the next scene, and Back reverses
 * that path. Buy spends Stats.Exp on the current item. After each change SwapButtons shows Play
 * for an unlocked item, or Buy with its price for a locked one. Update rewrites the money label
 * every frame.
 */
using UnityEngine;

public class DepoInterface : MonoBehaviour {
	
	public enum Mode{
		trainChooser,
		levelChooser
	};
	
	private DepoController controller;
	public Mode currentMode;
	
	public GameObject buyButton;
	public GameObject playButton;
	public GameObject money;
	public GameObject levelChooserWidget;

	UILabel buyLabel;
	UILabel moneyLabel;
	

	void Awake () {
		controller = GetComponent<DepoController>();
		// The menu always opens on train 0 with its buttons already set.
		controller.ChooseTrain (0);
		SwapButtons ();
	}

	void Update () {
		// The label is looked up once, on the first frame, and then reused.
		if (!moneyLabel)
			moneyLabel = money.GetComponentInChildren<UILabel> ();
		moneyLabel.text = Stats.Exp.ToString ();
	}
	
	public void OnLeftButtonClick(){
		if (currentMode == Mode.trainChooser) {
			// Left wraps from 0 to the last index of the price array.
			int i = controller.currentTrainNum - 1;
			if (i < 0)
				i = controller.trainPrices.Length - 1;
			
			controller.ChooseTrain (i);
		} else {
			int i = controller.currentLevelNum - 1;
			if (i < 0)
				i = controller.levelPrices.Length - 1;
			
			controller.ChooseLevel (i);
		}
		SwapButtons ();
	}

	public void OnRightButtonClick(){
		if (currentMode == Mode.trainChooser) {
			// Right wraps at 3 whatever the array lengths are, so 2 goes to 0.
			int i = (controller.currentTrainNum + 1) % 3;
			controller.ChooseTrain (i);
		} else {
			int i = (controller.currentLevelNum + 1) % 3;
			
			controller.ChooseLevel (i);
		}
		SwapButtons ();
	}
	
	public void OnPlayButtonClick(){
		if (currentMode == Mode.trainChooser) {
			ChangeMode (Mode.levelChooser);
		} else {
			// Loads the next scene in build order; Back in train mode loads the previous one.
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}

	public void OnBackButtonClick(){
		
		if (currentMode == Mode.levelChooser) {
			ChangeMode (Mode.trainChooser);
		} else {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}
	
	
	void ChangeMode (Mode newMode){
		if (newMode == Mode.levelChooser) {
			levelChooserWidget.gameObject.SetActive (true);
			// Entering level mode always resets the choice to level 0.
			controller.ChooseLevel (0);
			currentMode = Mode.levelChooser;
		} else {
			levelChooserWidget.gameObject.SetActive (false);
			currentMode = Mode.trainChooser;
		}
		SwapButtons ();
	}
	
	public void OnBuyButtonClick () {
		if (currentMode == Mode.trainChooser) {
			// The current index is bought, and ChooseTrain runs again so the spawn manager picks
			// it up now that it is available.
			if (Stats.Exp >= controller.trainPrices [controller.currentTrainNum]) {
				Stats.Exp -= controller.trainPrices [controller.currentTrainNum];
				Stats.MakeTrainAvailable (controller.currentTrainNum);
				controller.ChooseTrain (controller.currentTrainNum);
				SwapButtons ();
			}
		} else if (currentMode == Mode.levelChooser) {
			if (Stats.Exp >= controller.levelPrices [controller.currentLevelNum]) {
				Stats.Exp -= controller.levelPrices [controller.currentLevelNum];
				Stats.MakeLevelAvailable (controller.currentLevelNum);
				controller.ChooseLevel (controller.currentLevelNum);
				SwapButtons ();
			}
		}

	}

	void SwapButtons ()
	{
		if(!buyLabel)
			buyLabel = buyButton.GetComponentInChildren<LocalizedUILabel> ();
		if (currentMode == Mode.trainChooser) {
			if (Stats.IsTrainAvailable (controller.currentTrainNum)) {
				buyButton.gameObject.SetActive (false);
				playButton.gameObject.SetActive (true);
			} else {
				playButton.gameObject.SetActive (false);
				buyButton.gameObject.SetActive (true);
				// The price is shown only while the item is locked.
				buyLabel.text = controller.trainPrices [controller.currentTrainNum].ToString ();
			}
		
		} else if (currentMode == Mode.levelChooser) {
			if (Stats.IsLevelAvailable (controller.currentLevelNum)) {
				buyButton.gameObject.SetActive (false);
				playButton.gameObject.SetActive (true);
			} else {
				playButton.gameObject.SetActive (false);
				buyButton.gameObject.SetActive (true);
				buyLabel.text = controller.levelPrices [controller.currentLevelNum].ToString ();
			}
		} 
		
		
	}

}
