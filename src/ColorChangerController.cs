/*
 * Edits and stores colour presets for the current train. Slots are loaded from and saved to
 * PlayerPrefsHelper as JSON under trainName + "_ColorSlot_" + index. Colour pickers update
 * nowMaterial and push it to the train. The static Instance is set in Awake, so the last
 * controller to wake is the one others reach.
 */
using UnityEngine;

public class ColorChangerController : MonoBehaviour {

    public static ColorChangerController Instance;

    [SerializeField]
    public TrainColor trainColor;

    public TrainColor.TrainMaterial nowMaterial;

    public int nowSlot;

    void Awake() {
        Instance = this;
    }

    public void ChangeTrain(TrainColor newTrainColor) {
        trainColor = newTrainColor;
    }

    public void LoadSlots(int slotsCount) {
        // Clearing first keeps each slot index equal to its list position, and a slot that was
        // never saved falls back to a JSON copy of defaultMaterial.
        trainColor.savedSlots.Clear();
        for (int i = 0; i < slotsCount; i++) {
            var setts = PlayerPrefsHelper.GetString(trainColor.trainName + "_ColorSlot_" + i, JsonUtility.ToJson(trainColor.defaultMaterial));
            trainColor.savedSlots.Add(new TrainColor.TrainMaterial());
            JsonUtility.FromJsonOverwrite(setts, trainColor.savedSlots[i]);
        }
    }

    public void Save() {
        PlayerPrefsHelper.SetString(trainColor.trainName + "_ColorSlot_" + nowSlot, JsonUtility.ToJson(trainColor.savedSlots[nowSlot]));

    }

    public void SaveAll() {
        for (int i = 0; i < trainColor.savedSlots.Count; i++) {
            PlayerPrefsHelper.SetString(trainColor.trainName + "_ColorSlot_" + i, JsonUtility.ToJson(trainColor.savedSlots[i]));
        }

    }

    public void BaseColorChanged(Color color) {
        nowMaterial.baseColor = color;
        trainColor.ChangeColor(nowMaterial);
    }

    public void LineColorChange(Color color) {
        nowMaterial.lineColor = color;
        trainColor.ChangeColor(nowMaterial);
    }
}
