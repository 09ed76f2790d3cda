/*
 * Stores a like or dislike for one news entry under "NewsRate_", the app version and idNews. After
 * a version change, every item reads as unrated again. OnEnable restores the buttons and the Rated
 * flag from that key. Rate saves the choice, updates the buttons and sends an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AnalytiAll;

public class NewsItem : MonoBehaviour
{
    public GameObject Like;
    public GameObject Dislike;
    public string idNews;
    /// <summary>
    /// Read by NewsManager to decide whether to show its notification.
    /// </summary>
    public bool Rated;

    void OnEnable()
    {
        if (PlayerPrefsHelper.HasKey("NewsRate_" + Application.version + "_" + idNews))
        {
            if (PlayerPrefsHelper.GetBool("NewsRate_" + Application.version + "_" + idNews))
            {
                Like.SetActive(true);
                Dislike.SetActive(false);
            }
            else
            {
                Like.SetActive(false);
                Dislike.SetActive(true);
                Rated = true;
            }
            // Any stored value, like or dislike, counts as rated.
            Rated = true;
        }
        else
        {
            Like.SetActive(false);
            Dislike.SetActive(false);
            Rated = false;
        }
    }
    public void Rate(bool inputLike)
    {
        PlayerPrefsHelper.SetBool("NewsRate_" + Application.version + "_" + idNews, inputLike);
        Like.SetActive(inputLike);
        Dislike.SetActive(!inputLike);
        Rated = true;

        string reaction;
        if (inputLike)
        {
            reaction = "like";
        }
        else
        {
            reaction = "dislike";
        }

        RateNews(idNews, reaction);
    }

    public static void RateNews(string newsId, string reaction)
    {
        // Logged as "News.raiting" with the news id as Source and "like" or "dislike" as Action.
        Dictionary<string, string> param = new Dictionary<string, string>()
            {
              { "Source", newsId},
              { "Action", reaction},
            };

        EventManager.LogEvent("News.raiting", param);
    }
}
