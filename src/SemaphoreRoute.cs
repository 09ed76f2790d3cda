/*
 * Links a route's semaphore items to route points. On enable, SetItems shows only the first item
 * and resets the shared semaphore controller to target it. UpdateSemaphorePoints runs from the
 * context menu and rebuilds the whole setup. It strips SemaphorPoint components from the route and
 * chains the items both ways. It then attaches a SemaphorPoint to the route point nearest each
 * item and gives each item the run of following points up to the next semaphore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SemaphoreRoute : MonoBehaviour {

    public Route route;
    public bool forward;

    public SemItem[] Items;

    public bool DelayInvoke;

    void OnEnable()
    {
        SetItems();
    }

    void OnDisable()
    {
    }

    public void SetItems()
    {
        foreach (SemItem item in Items)
        {
            item.gameObject.SetActive(false);
        }
        // Needs at least one item. The controller starts at item 0, with that item's WarningSpeed
        // as the limit.
        Items[0].gameObject.SetActive(true);
        SemaphoreController.Instance.curTarget = Items[0];
        SemaphoreController.Instance.CurrentLimit = Items[0].WarningSpeed;
        SemaphoreController.Instance.index = 1;
        SemaphoreController.Instance.curDist = 100;

    }

    [ContextMenu("UpdateSemaphorePoints")]
    public void UpdateSemaphorePoints()
    {
        foreach (itemRoute item in route.points)
        {
            SemaphorPoint sem = item.GetComponent<SemaphorPoint>();
            if (sem != null)
            {
                DestroyImmediate(sem);
            }
        }
        // Interior items get both links, the first item only nextNode and the last only
        // previosNode, and a single item gets neither.
        for (int i = 0; i < Items.Length; i++)
        {
            SemItem curItem = Items[i].GetComponent<SemItem>();
            if (i == 0)
            {
                if (Items.Length > 1)
                {
                    curItem.nextNode = Items[i + 1];
                }
            }
            else
            {
                if (i == Items.Length - 1)
                {
                    curItem.previosNode = Items[i - 1];
                }
                else
                {
                    curItem.previosNode = Items[i - 1];
                    curItem.nextNode = Items[i + 1];
                }
            }
        }
        foreach (SemItem item in Items)
        {
            // Keeps whichever route point is closest to the item, starting from point 0. Two items
            // nearest the same point share one component, and the later item overwrites semItem.
            itemRoute pointForSem = route.points[0];
            foreach (var point in route.points)
            {
                float distCurPoint = Vector3.Distance(item.transform.position, pointForSem.transform.position);
                float distCheckPoint = Vector3.Distance(item.transform.position, point.transform.position);
                if (distCheckPoint < distCurPoint)
                {
                    pointForSem = point;
                }
            }
            SemaphorPoint sem;
            sem = pointForSem.GetComponent<SemaphorPoint>();
            if (sem != null)
            {
                Debug.Log("pointIsOk");
            }
            else
            {
                sem = pointForSem.gameObject.AddComponent<SemaphorPoint>();
            }
            sem.forward = forward;
            sem.semItem = item;
            // Zones are cleared here and refilled below, once every semaphore point is placed.
            sem.semItem.pointsZone.Clear();
        }
        List<itemRoute> points = new List<itemRoute>(route.points);
        // Reversing makes each zone run in travel direction when forward is false.
        if (!forward)
        {
            points.Reverse();
        }

        foreach (var point in points)
        {
            SemaphorPoint sem = point.GetComponent<SemaphorPoint>();
            if (sem != null)
            {
                int curIndex = points.FindIndex(_item => _item == point);
                int lastZonePoint = curIndex;
                // Counts the points after curIndex that have no semaphore. Setting j to Count
                // stops at the next semaphore. The bound stops one short of the last point.
                for (int j = curIndex + 1; j < points.Count-1; j++)
                {
                    if (points[j].GetComponent<SemaphorPoint>() == null)
                    {
                        lastZonePoint++;
                    }
                    else
                    {
                        j = points.Count;
                    }
                }
                // Takes lastZonePoint-curIndex+1 points after the semaphore point, as far as the
                // route goes. Example: with the point at 2 and the next two free, lastZonePoint is
                // 4, so this takes 3 points starting at index 3; a point at the end takes none.
                sem.semItem.pointsZone.AddRange(points.GetRange(curIndex + 1, Mathf.Min(lastZonePoint - curIndex + 1, points.Count - curIndex - 1)));
            }
        }

        Debug.LogError("Update Semaphore Points Success");
    }

}
