/*
 * Turns delivered passengers and bad points into a star rating from 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour
{
    public int totalPassangersCount = 0;
    public float badPoints = 0;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void AddPassanger()
    {
        totalPassangersCount++;
    }

    public void AddBadPoints(float count)
    {
        badPoints += count;
    }

    public int CalculateStars()
    {
        // A zero badPoints becomes float.Epsilon and keeps that value, so any passengers at all
        // earn 3 stars.
        if (badPoints == 0)
        {
            badPoints = float.Epsilon;
        }

        float fact = totalPassangersCount * 100;
        
        // Example: 4 passengers give 400; 40 bad points make the ratio 10, so 3 stars, and 50 make
        // it 8, so 2 stars.
        if (fact/badPoints >= 10)
        {
            return 3;
        }
        
        if (fact/badPoints >= 5)
        {
            return 2;
        }

        return 1;
    }
}
