/*
 * Times 1000 calls of each of two squared-distance helpers with a Stopwatch and logs the tick
 * counts as errors labelled "2" and "3".
 */
using UnityEngine;
using System.Diagnostics;

public class TestDistanceOptimization : MonoBehaviour
{
    private Vector3 v1 = new Vector3(0f, 1f, 1f);
    private Vector3 v2 = new Vector3(100f, 1000f, 345f);
    
    private void Start()
    {
        var sw = new Stopwatch();
        sw.Start();
        
        for (int i = 0; i < 1000; i++)
        {
            TestVector3Magnitude(v1, v2);
        }
        
        sw.Stop();
        UnityEngine.Debug.LogError("2 = " + sw.ElapsedTicks);
        
        var sw2 = new Stopwatch();
        sw2.Start();
        
        for (int i = 0; i < 1000; i++)
        {
            Vector3_SqrMagnitude(v1, v2);
        }
        
        sw2.Stop();
        
        UnityEngine.Debug.LogError("3 = " + sw2.ElapsedTicks);
    }

    private float TestVector3Magnitude(Vector3 vector1, Vector3 vector2)
    {
        return (v1 - v2).sqrMagnitude;
    }

    private float Vector3_SqrMagnitude(Vector3 vector1, Vector3 vector2)
    {
        // Sums the squared component differences with no square root: for (0,1,1) and
        // (100,1000,345) that is 10000 + 998001 + 118336 = 1126337.
        var v = new Vector3(vector1.x - vector2.x, vector1.y - vector2.y, vector1.z - vector2.z);
        
        return v.x * v.x + v.y * v.y + v.z * v.z;
    }
}
