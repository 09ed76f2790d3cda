/*
 * Drives a train color editor in which slot buttons load saved materials, mask buttons switch the
 * pattern and a shared color picker edits either the base or the line color. Start takes the
 * ColorChangerController singleton, and every later step reads and writes that controller's
 * nowSlot, nowMaterial and trainColor. InitNewTrain opens slot 0 first so that savedSlots is
 * filled before the slot thumbnails index it. Only then does it point the picker at the base color
 * and wire the buttons. Saving goes through the controller and then repaints the thumbnails.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
public class ColorChangerView : MonoBehaviour
{
    ColorChangerController controller;
    public CUIColorPicker colorPicker;
    [SerializeField]
    Button buttonMainColor;
    [SerializeField]
    Button buttonLineColor;
    [SerializeField]
    Button buttonSave;
    [SerializeField]
    List<Button> buttonSlots = new List<Button>();
    [SerializeField]
    List<Button> buttonsMask = new List<Button>();
    

    void Start () {
	    // Must be assigned before InitNewTrain, since every method below reads controller.
	    controller = ColorChangerController.Instance;
        InitNewTrain();
    }

    //инициализация нового поезда: все кнопки, настройки дефолтные.
    void InitNewTrain()
    {
        OpenSlot(0);
        UpdateSlotsImages();
        MainColorClick();
        AddListenerOnAllButtons();
    }


    void AddListenerOnAllButtons()
    {
            for (int i = 0; i < buttonSlots.Count; i++)
        {
            buttonSlots[i].onClick.RemoveAllListeners();
            // A per-iteration copy is captured, because the for variable is shared by all
            // delegates, and every button would otherwise open slot buttonSlots.Count and run past
            // the list.
            int j = i;
            buttonSlots[i].onClick.AddListener(delegate
            {
                OpenSlot(j);
            });
        }
            for (int i = 0; i < buttonsMask.Count; i++)
        {
            buttonsMask[i].onClick.RemoveAllListeners();
            
            // Buttons beyond the number of masks are hidden, so ChangeMask never gets an index
            // outside masks; with 5 buttons and 3 masks, buttons 3 and 4 are deactivated.
            if (controller.trainColor.masks.Length > i)
            {
                int j = i;
                buttonsMask[i].onClick.AddListener(delegate
                {
                    ChangeMask(j);
                });
            }
            else
            {
                buttonsMask[i].gameObject.SetActive(false);
            }
        }
        // Clearing before adding keeps repeated wiring from stacking duplicate handlers.
        buttonMainColor.onClick.RemoveAllListeners();
        buttonLineColor.onClick.RemoveAllListeners();
        buttonSave.onClick.RemoveAllListeners();
        buttonMainColor.onClick.AddListener(delegate { MainColorClick(); });
        buttonLineColor.onClick.AddListener(delegate { LineColorClick(); });
        buttonSave.onClick.AddListener(delegate { SaveClick(); });
    }

    public void ChangeMask(int maskNum)
    {
        // nowMaterial is the TrainMaterial object taken from savedSlots in OpenSlot, so this edits
        // that slot's entry directly.
        controller.nowMaterial.maskNum = maskNum;
        controller.trainColor.ChangeColor(controller.nowMaterial);
    }

    public void MainColorClick()
    {
        // The picker edits whichever channel was chosen last; here its changes go to
        // BaseColorChanged and it shows the current base color.
        colorPicker.SetOnValueChangeCallback(controller.BaseColorChanged);
        colorPicker.Color = controller.nowMaterial.baseColor;
    }

    public void LineColorClick()
    {
        colorPicker.SetOnValueChangeCallback(controller.LineColorChange);
        colorPicker.Color = controller.nowMaterial.lineColor;
    }
    //метод вызывается с конкретным параметром, в зависимости от выбранного слота. он сетит слот и меняет настройки на сохраненные
    void OpenSlot(int slotNum)
    {
        // Slots are loaded with one entry per slot button before savedSlots is indexed by slotNum.
        controller.LoadSlots(buttonSlots.Count);
        controller.nowSlot = slotNum;
        controller.nowMaterial = controller.trainColor.savedSlots[slotNum];
        controller.trainColor.ChangeColor(controller.nowMaterial);
        // Opening any slot puts the picker back on the base color.
        MainColorClick();
    }

    //обновляет цвета на кнопках конкретного слота.
    void UpdateSlotsImages()
    {
        List<Image> imagesOnButton = new List<Image>();
        for(int i = 0; i < buttonSlots.Count; i++)
        {
            // The list is refilled for each button and starts with the button's own Image, so
            // indices 1 and 2 are the next two Images found below it; each button needs at least
            // three Images.
            buttonSlots[i].GetComponentsInChildren<Image>(imagesOnButton);
            imagesOnButton[1].color = controller.trainColor.savedSlots[i].baseColor;
            imagesOnButton[2].color = controller.trainColor.savedSlots[i].lineColor;
        }
       
    }

    //сохранить. опрашивает контроллер конкретную метод save, где обновляется слот и все зааисывается, вызывается обновление изображений
    public void SaveClick()
    {
        // Save comes first so that the thumbnails are repainted from the updated slots.
        controller.Save();
        UpdateSlotsImages();
    }

}
