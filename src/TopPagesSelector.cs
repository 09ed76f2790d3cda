/*
 * Colours the header texts of the shop tabs. On a TopHeaderHandler event carrying an int, the text
 * at that index gets CurColor and every other text turns white.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopPagesSelector : MonoBehaviour
{
	[SerializeField] private Color32 	CurColor; 	// Выбранный цвет
	[SerializeField] public Text[]		Pages;
									
	#region Subscribe on events
	private void OnEnable () 
	{
		EventAgregator.AddListener("TopHeaderHandler", OnOpenPage);
	}
	private void OnDisable () 
	{
		EventAgregator.RemoveListener("TopHeaderHandler", OnOpenPage);
	}
	#endregion
	private void OnOpenPage (object param)
	{
		OpenPage((int)param);
	}
	
	/// <summary>
	/// An index outside the array, such as -1, leaves every page white; unassigned entries are
	/// logged instead of coloured.
	/// </summary>
	public void OpenPage (int input)
	{
		for (int i = 0; i < Pages.Length; i++) 
		{
			if (i == input) 
			{
				if (Pages[i])
				{
					Pages[i].color = CurColor;
				}
				else
				{
					Debug.LogError("Не назначенный элемент в массиве");
				}
			}
			else
			{
				if (Pages[i])
				{
					Pages[i].color = Color.white;
				}
				else
				{
					Debug.LogError("Не назначенный элемент в массиве");
				}
			}
		}
	}
}
