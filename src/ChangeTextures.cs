/*
 * Under night weather (saved value 2), puts night textures into a set of materials on start and
 * the day textures back on disable. The arrays are matched by index, and LightMap[i] chooses
 * whether entry i goes into the _Light slot or into _MainTex. For any other weather value nothing
 * is touched.
 */
using UnityEngine;

public class ChangeTextures : MonoBehaviour
{
    public Material[] MaterialsToChange;
    public string[] NightTextures;
    public string[] DayTextures;
    public bool[] LightMap;
    private int CurrentWeather;
	
    void Start()
    {
        CurrentWeather = PlayerPrefsHelper.GetInt("CurrentWeather", 0);

        if(CurrentWeather == 2)
        {
            // NightTextures, DayTextures and LightMap must each be at least as long as
            // MaterialsToChange, since all of them are read at index i.
            for (int i = 0; i < MaterialsToChange.Length; i++)
            {
                if (LightMap[i])
                {
                    MaterialsToChange[i].SetTexture("_Light", Resources.Load<Texture>(NightTextures[i]));
                }
                else
                {
                    MaterialsToChange[i].SetTexture("_MainTex", Resources.Load<Texture>(NightTextures[i]));
                }
            }
        }

    }

    /// <summary>
    /// The textures were set on the material objects themselves, so without this restore they would
    /// keep the night textures; it tests the weather read in Start, not the current saved value.
    /// </summary>
    void OnDisable()
    {
        if (CurrentWeather == 2)
        {
            for (int i = 0; i < MaterialsToChange.Length; i++)
            {
                if (LightMap[i])
                {
                    MaterialsToChange[i].SetTexture("_Light", Resources.Load<Texture>(DayTextures[i]));
                }
                else
                {
                    MaterialsToChange[i].SetTexture("_MainTex", Resources.Load<Texture>(DayTextures[i]));
                }
            }
        }
    }
}
