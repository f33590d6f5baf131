/*
 * Shows up to five piles of harvested weed as a stock display driven by the static
 * PlayerScript.HarvestCount, each slot having a fresh object and a dry object. Start lays out dry
 * piles for the count already held. FixedUpdate reacts to the count by switching fresh piles on.
 * Update times each fresh pile and swaps it for its dry one after more than 10 seconds. The three
 * methods share per-slot flags: the fresh flag starts a slot's timer, and the dry flag stops
 * FixedUpdate from turning that count's fresh piles on again.
 */
using UnityEngine;

public class VisualStockWeed : MonoBehaviour
{
    /// <summary>
    /// Dry-stage pile for each of the five slots, shown either directly in Start or by Update once
    /// that slot's fresh stage has run out.
    /// </summary>
    public GameObject Weeddry1;
    public GameObject Weeddry2;
    public GameObject Weeddry3;
    public GameObject Weeddry4;
    public GameObject Weeddry5;

    /// <summary>
    /// Fresh-stage pile for each slot, shown by FixedUpdate when the count rises and hidden again
    /// by Update when its timer expires.
    /// </summary>
    public GameObject WeeddryFresh1;
    public GameObject WeeddryFresh2;
    public GameObject WeeddryFresh3;
    public GameObject WeeddryFresh4;
    public GameObject WeeddryFresh5;

    /// <summary>
    /// True while a slot's fresh pile is being timed; Update advances a slot's timer only while
    /// this is set.
    /// </summary>
    private bool WeedFreshActive1;
    private bool WeedFreshActive2;
    private bool WeedFreshActive3;
    private bool WeedFreshActive4;
    private bool WeedFreshActive5;

    /// <summary>
    /// True once a slot has turned dry; for a count of n, FixedUpdate checks slot n's flag so that
    /// count is not made fresh again.
    /// </summary>
    private bool WeedDryActive1;
    private bool WeedDryActive2;
    private bool WeedDryActive3;
    private bool WeedDryActive4;
    private bool WeedDryActive5;

    /// <summary>
    /// Seconds each fresh pile has been shown, set back to 0 when it turns dry.
    /// </summary>
    private float FreshTimePast1;
    private float FreshTimePast2;
    private float FreshTimePast3;
    private float FreshTimePast4;
    private float FreshTimePast5;

    // Start is called before the first frame update
    void Start()
    {
        // Everything is hidden and reset first, so only the branch below decides what shows at
        // start.
        Weeddry1.SetActive(false);
        Weeddry2.SetActive(false);
        Weeddry3.SetActive(false);
        Weeddry4.SetActive(false);
        Weeddry5.SetActive(false);

        WeeddryFresh1.SetActive(false);
        WeeddryFresh2.SetActive(false);
        WeeddryFresh3.SetActive(false);
        WeeddryFresh4.SetActive(false);
        WeeddryFresh5.SetActive(false);

        WeedFreshActive1 = false;
        WeedFreshActive2 = false;
        WeedFreshActive3 = false;
        WeedFreshActive4 = false;
        WeedFreshActive5 = false;

        WeedDryActive1 = false;
        WeedDryActive2 = false;
        WeedDryActive3 = false;
        WeedDryActive4 = false;
        WeedDryActive5 = false;

        FreshTimePast1 = 0;
        FreshTimePast2 = 0;
        FreshTimePast3 = 0;
        FreshTimePast4 = 0;
        FreshTimePast5 = 0;

        // Piles already held are shown dry with no fresh stage, capped at five: a count of 7 shows
        // all five dry, and a count of 0 or less leaves everything hidden.
        if(PlayerScript.HarvestCount >= 5)
        {
            Weeddry1.SetActive(true);
            Weeddry2.SetActive(true);
            Weeddry3.SetActive(true);
            Weeddry4.SetActive(true);
            Weeddry5.SetActive(true);

            WeedDryActive1 = true;
            WeedDryActive2 = true;
            WeedDryActive3 = true;
            WeedDryActive4 = true;
            WeedDryActive5 = true;
        }
        else if(PlayerScript.HarvestCount == 4)
        {
            Weeddry1.SetActive(true);
            Weeddry2.SetActive(true);
            Weeddry3.SetActive(true);
            Weeddry4.SetActive(true);

            WeedDryActive1 = true;
            WeedDryActive2 = true;
            WeedDryActive3 = true;
            WeedDryActive4 = true;
        }
        else if(PlayerScript.HarvestCount == 3)
        {
            Weeddry1.SetActive(true);
            Weeddry2.SetActive(true);
            Weeddry3.SetActive(true);

            WeedDryActive1 = true;
            WeedDryActive2 = true;
            WeedDryActive3 = true;
        }
        else if(PlayerScript.HarvestCount == 2)
        {
            Weeddry1.SetActive(true);
            Weeddry2.SetActive(true);

            WeedDryActive1 = true;
            WeedDryActive2 = true;
        }
        else if(PlayerScript.HarvestCount == 1)
        {
            Weeddry1.SetActive(true);

            WeedDryActive1 = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // FixedUpdate setting the fresh flag again does not restart this timer, which resets only
        // on expiry, so repeated triggers do not delay the swap.
        if(WeedFreshActive1 == true)
        {
            FreshTimePast1 = FreshTimePast1 + Time.deltaTime;

            // The test is strictly greater than 10, so the swap comes on the first frame whose
            // summed delta times pass 10 seconds.
            if(FreshTimePast1 > 10)
            {
                WeeddryFresh1.SetActive(false);
                Weeddry1.SetActive(true);

                WeedFreshActive1 = false;
                FreshTimePast1 = 0;
                // Marking the slot dry ends FixedUpdate's fresh trigger for a count equal to this
                // slot number.
                WeedDryActive1 = true;
            }
        }

        if(WeedFreshActive2 == true)
        {
            FreshTimePast2 = FreshTimePast2 + Time.deltaTime;

            if(FreshTimePast2 > 10)
            {
                WeeddryFresh2.SetActive(false);
                Weeddry2.SetActive(true);

                WeedFreshActive2 = false;
                FreshTimePast2 = 0;
                WeedDryActive2 = true;
            }
        }

        if(WeedFreshActive3 == true)
        {
            FreshTimePast3 = FreshTimePast3 + Time.deltaTime;

            if(FreshTimePast3 > 10)
            {
                WeeddryFresh3.SetActive(false);
                Weeddry3.SetActive(true);

                WeedFreshActive3 = false;
                FreshTimePast3 = 0;
                WeedDryActive3 = true;
            }
        }

        if(WeedFreshActive4 == true)
        {
            FreshTimePast4 = FreshTimePast4 + Time.deltaTime;

            if(FreshTimePast4 > 10)
            {
                WeeddryFresh4.SetActive(false);
                Weeddry4.SetActive(true);

                WeedFreshActive4 = false;
                FreshTimePast4 = 0;
                WeedDryActive4 = true;
            }
        }

        if(WeedFreshActive5 == true)
        {
            FreshTimePast5 = FreshTimePast5 + Time.deltaTime;

            if(FreshTimePast5 > 10)
            {
                WeeddryFresh5.SetActive(false);
                Weeddry5.SetActive(true);

                WeedFreshActive5 = false;
                FreshTimePast5 = 0;
                WeedDryActive5 = true;
            }
        }
    }

    /// <summary>
    /// Runs every physics step, so each branch keeps re-applying while its condition holds instead
    /// of firing once per change of count.
    /// </summary>
    void FixedUpdate()
    {
        // A count of 0 clears every pile and flag, so the next harvest starts again from fresh
        // piles.
        if(PlayerScript.HarvestCount == 0)
        {
            Weeddry1.SetActive(false);
            Weeddry2.SetActive(false);
            Weeddry3.SetActive(false);
            Weeddry4.SetActive(false);
            Weeddry5.SetActive(false);

            WeedFreshActive1 = false;
            WeedFreshActive2 = false;
            WeedFreshActive3 = false;
            WeedFreshActive4 = false;
            WeedFreshActive5 = false;

            WeedDryActive1 = false;
            WeedDryActive2 = false;
            WeedDryActive3 = false;
            WeedDryActive4 = false;
            WeedDryActive5 = false;

            WeeddryFresh1.SetActive(false);
            WeeddryFresh2.SetActive(false);
            WeeddryFresh3.SetActive(false);
            WeeddryFresh4.SetActive(false);
            WeeddryFresh5.SetActive(false);
        }

        // Each branch keys on the dry flag of the slot equal to the count; for a count of 2 it
        // fires until slot 2 has dried, showing fresh piles in slots 1 and 2 meanwhile.
        if(PlayerScript.HarvestCount == 1 && WeedDryActive1 == false)
        {
            WeeddryFresh1.SetActive(true);
            WeedFreshActive1 = true;
        }

        if(PlayerScript.HarvestCount == 2 && WeedDryActive2 == false)
        {
            WeeddryFresh1.SetActive(true);
            WeeddryFresh2.SetActive(true);

            WeedFreshActive1 = true;
            WeedFreshActive2 = true;
        }

        if(PlayerScript.HarvestCount == 3 && WeedDryActive3 == false)
        {
            WeeddryFresh1.SetActive(true);
            WeeddryFresh2.SetActive(true);
            WeeddryFresh3.SetActive(true);

            WeedFreshActive1 = true;
            WeedFreshActive2 = true;
            WeedFreshActive3 = true;
        }

        if(PlayerScript.HarvestCount == 4 && WeedDryActive4 == false)
        {
            WeeddryFresh1.SetActive(true);
            WeeddryFresh2.SetActive(true);
            WeeddryFresh3.SetActive(true);
            WeeddryFresh4.SetActive(true);

            WeedFreshActive1 = true;
            WeedFreshActive2 = true;
            WeedFreshActive3 = true;
            WeedFreshActive4 = true;
        }

        // Counts above five fall here too, matching the cap used in Start.
        if(PlayerScript.HarvestCount >= 5 && WeedDryActive5 == false)
        {
            WeeddryFresh1.SetActive(true);
            WeeddryFresh2.SetActive(true);
            WeeddryFresh3.SetActive(true);
            WeeddryFresh4.SetActive(true);
            WeeddryFresh5.SetActive(true);

            WeedFreshActive1 = true;
            WeedFreshActive2 = true;
            WeedFreshActive3 = true;
            WeedFreshActive4 = true;
            WeedFreshActive5 = true;
        }
    }
}
