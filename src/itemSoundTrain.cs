using UnityEngine;

// Скрипт для размещения на объектах вне поездов для воспроизведения звука
public class itemSoundTrain : MonoBehaviour
{
    public TrainEngine trainE;
    AudioSource itemSnd;

    /// <summary>
    /// The object destroys itself without an AudioSource, so Update expects itemSnd to be set.
    /// </summary>
    void OnEnable()
    {
        // Если есть звук то получить его
        if (GetComponent<AudioSource>())
        {
            itemSnd = GetComponent<AudioSource>();
        }
        else
        {
            // В другом случае удаляем
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            if (UserSettings.SoundEnabled == false)
            {
                itemSnd.mute = true;
            }
            else
            {
                    // At 0.2 of max speed, volume = 0.6 * SoundVolume and pitch = 1.066. The pitch
                    // reaches its 1.1 cap at about 0.3 of max speed.
                    float curSpeed = trainE.speed / trainE.maxSpeed;
                    itemSnd.volume = 3.0f * curSpeed * UserSettings.SoundVolume;
                    itemSnd.pitch = 1f + curSpeed * 0.33f;
                    if (itemSnd.pitch > 1.1f)
                    {
                        itemSnd.pitch = 1.1f;
                    }
                    itemSnd.mute = false;
            }
        }
        else
        {
            itemSnd.mute = true;
        }
    }
}
