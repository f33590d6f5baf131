/*
 * Steps a plant through a list of stage objects on a timer, keeping only the current stage
 * visible, and hands out a random yield. Update adds frame time while growth is unfinished. Each
 * time that time passes TimeEachGrowState, Update hides the current stage and shows the next,
 * until index 6, where it sets GrowingFinished and stops counting. Replant puts the visuals and
 * index back to the first stage so growth runs again.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeedGrow : MonoBehaviour
{
    public List<GameObject> WeedObjects;
    public float TimeEachGrowState;
    public bool GrowingFinished;

    /// <summary>
    /// Seconds since the last stage change; zeroed at each change.
    /// </summary>
    private float timePast;
    /// <summary>
    /// Index of the visible stage in WeedObjects, from 0 up to 6.
    /// </summary>
    private int iObject;
    /// <summary>
    /// Static, so shared by every instance; these are the bounds passed to Random.Range in
    /// ReceiveYield.
    /// </summary>
    public static int minWeedYield;
    public static int maxWeedYield;

    // Start is called before the first frame update
    void Start()
    {
        timePast = 0;
        iObject = 0;

        GrowingFinished = false;

        // Index 0 must exist; the loop then hides the rest so exactly one stage shows.
        WeedObjects[0].SetActive(true);

        for(int a = 1; a < WeedObjects.Count; a++)
        {
            WeedObjects[a].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(GrowingFinished == false)
        {
            timePast = timePast + Time.deltaTime;
        }

        // timePast is zeroed on each advance, so later checks in the same frame fail and at most
        // one step happens per frame. With TimeEachGrowState at 5, stage 6 shows after six
        // intervals of just over 5 seconds, and growth finishes one interval later.
        if(timePast > TimeEachGrowState && iObject == 0 && iObject < WeedObjects.Count)
        {
            WeedObjects[iObject].SetActive(false);
            iObject = iObject + 1;
            WeedObjects[iObject].SetActive(true);

            timePast = 0;
        }

        if(timePast > TimeEachGrowState && iObject == 1 && iObject < WeedObjects.Count)
        {
            WeedObjects[iObject].SetActive(false);
            iObject = iObject + 1;
            WeedObjects[iObject].SetActive(true);

            timePast = 0;
        }

        if(timePast > TimeEachGrowState && iObject == 2 && iObject < WeedObjects.Count)
        {
            WeedObjects[iObject].SetActive(false);
            iObject = iObject + 1;
            WeedObjects[iObject].SetActive(true);

            timePast = 0;
        }

        if(timePast > TimeEachGrowState && iObject == 3 && iObject < WeedObjects.Count)
        {
            WeedObjects[iObject].SetActive(false);
            iObject = iObject + 1;
            WeedObjects[iObject].SetActive(true);

            timePast = 0;
        }

        if(timePast > TimeEachGrowState && iObject == 4 && iObject < WeedObjects.Count)
        {
            WeedObjects[iObject].SetActive(false);
            iObject = iObject + 1;
            WeedObjects[iObject].SetActive(true);

            timePast = 0;
        }

        if(timePast > TimeEachGrowState && iObject == 5 && iObject < WeedObjects.Count)
        {
            WeedObjects[iObject].SetActive(false);
            iObject = iObject + 1;
            WeedObjects[iObject].SetActive(true);

            timePast = 0;
        }

        // At the last stage the same object is hidden and shown again, and growth is marked
        // finished, which stops timePast accumulating above.
        if(timePast > TimeEachGrowState && iObject == 6 && iObject < WeedObjects.Count)
        {
            WeedObjects[iObject].SetActive(false);
            WeedObjects[iObject].SetActive(true);

            timePast = 0;
            GrowingFinished = true;

        }

        if(timePast > TimeEachGrowState && iObject == 6)
        {
            timePast = 0;
            GrowingFinished = true;
        }
    }

    public void Replant()
    {
        WeedObjects[0].SetActive(true);

        for(int a = 1; a < WeedObjects.Count; a++)
        {
            WeedObjects[a].SetActive(false);
        }

        GrowingFinished = false;
        iObject = 0;
    }

    public int ReceiveYield()
    {
        // Unity's integer Random.Range excludes the upper bound, so bounds of 2 and 5 give 2, 3 or
        // 4.
        return Random.Range(minWeedYield, maxWeedYield);
    }
}
