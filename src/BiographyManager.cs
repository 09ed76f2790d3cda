using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The biography window of the train on show, opened by BioBtn; BioItem fills it in.
/// </summary>
public class BiographyManager : MonoBehaviour
{
    public static BiographyManager Instance;
    public GameObject BioBtn;
    public Text BioText;
    public Text PowerText;
    public Text LenghtText;
    public Text CapacityText;
    public Text WeightText;
    public Image[] FlagImages;
    public Image[] PhotoImages;

    void Awake()
    {
        Instance = this;
    }

    public void SetInfo(string bio, string power, string lenght, string capacity, string weight, Sprite[] flags, Sprite[] photos)
    {
        BioText.text = bio;
        PowerText.text = power;
        LenghtText.text = lenght;
        CapacityText.text = capacity;
        WeightText.text = weight;
        SetSprites(FlagImages, flags);
        SetSprites(PhotoImages, photos);
    }

    /// <summary>
    /// Images without a sprite of their own are hidden.
    /// </summary>
    void SetSprites(Image[] images, Sprite[] sprites)
    {
        for (int i = 0; i < images.Length; i++)
        {
            bool has = sprites != null && i < sprites.Length;
            images[i].gameObject.SetActive(has);
            if (has)
            {
                images[i].sprite = sprites[i];
            }
        }
    }
}
