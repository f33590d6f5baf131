/*
 * Drives the player's planting, harvesting and market loop from key presses and a camera raycast.
 * Pressing E at a tagged empty bed activates its plant object. Pressing E at a fully grown plant
 * adds its yield to the shared weed total, replants it and frees the bed. Static totals and flags
 * are shared with MarketScript, PauseMenu and ShowTutorial, and Update consumes MarketScript's
 * one-shot earned amounts to show fading "+N" texts and play sounds. Opening the laptop slows time
 * and frees the cursor until Escape is released or a sale comes in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson; 

public class PlayerScript : MonoBehaviour {


    //Main 

    public static bool TutorialShown = false;

    /// <summary>
    /// Static, so other scripts read and write the totals directly, and the values outlive scene
    /// loads.
    /// </summary>
    public static long CurrentWeed = 0;
    public static long CurrentCash = 0;


    public Text curWeedTxt;
    public Text curCashTxt; 

    //Weeds 

    public GameObject WeedObject1;
    public GameObject WeedObject2;
    public GameObject WeedObject3;
    public GameObject WeedObject4;


    /// <summary>
    /// True means the matching bed is empty and can be planted; planting clears the flag and
    /// harvesting sets it again.
    /// </summary>
    private bool Objectfalse1;
    private bool Objectfalse2;
    private bool Objectfalse3;
    private bool Objectfalse4;

    private FirstPersonController FPSController; 

    public AudioClip WeedPlantAudio;
    public AudioClip GrowthFinishAudio;
    public AudioClip PickupSound;

    /// <summary>
    /// Seconds counted since a harvest, used to delay the pickup sound.
    /// </summary>
    private float waitForPickupSound;

    private bool pickupSoundPlayed; 


    //Last Stuff FadeOut 

    public Text LastCashTxt;

    /// <summary>
    /// The cash and weed popups each keep an active flag, the seconds elapsed since shown, and the
    /// current alpha, which fades down from 1.
    /// </summary>
    private bool lastCashFadeOut; 
    private float lastCashFadeTime;
    private float curAlphaCashFade; 

    public Text LastWeedTxt;

    private bool lastWeedFadeOut;
    private float lastWeedFadeTime;
    private float curAlphaWeedFade; 



    //Market Stuff

    public GameObject MarketUI;
    /// <summary>
    /// Read by PauseMenu so that Escape does not pause while the market is up.
    /// </summary>
    public static bool IsMarketOpen;

    //Harvest Settings

    public static int HarvestCount;
    

    RaycastHit hit; 

	void Start () {

        WeedObject1.SetActive(false);
        WeedObject2.SetActive(false);
        WeedObject3.SetActive(false);
        WeedObject4.SetActive(false);

        Objectfalse1 = true;
        Objectfalse2 = true;
        Objectfalse3 = true;
        Objectfalse4 = true;

        waitForPickupSound = 0;

        pickupSoundPlayed = true;

        curAlphaCashFade = 1;
        lastCashFadeTime = 0;
        lastCashFadeOut = false;
        // The popup texts start fully transparent until an amount is earned.
        LastCashTxt.color = new Color(LastCashTxt.color.r, LastCashTxt.color.g, LastCashTxt.color.b, 0);

        curAlphaWeedFade = 1;
        lastWeedFadeTime = 0;
        lastWeedFadeOut = false;
        LastWeedTxt.color = new Color(LastWeedTxt.color.r, LastWeedTxt.color.g, LastWeedTxt.color.b, 0);


        MarketUI.SetActive(false); 
        IsMarketOpen = false; 

        Cursor.visible = false;

        FPSController = GetComponent<FirstPersonController>();

        // Called last in Start, after the beds and UI have been reset.
        GetComponent<GameSaver>().LoadStats();

        


    }
	// Update is called once per frame
	void Update () {

        // The ray starts at the main camera and follows its forward direction; every tag check
        // below tests this same hit, so at most one of them can match.
        if(Input.GetKeyDown(KeyCode.E) && Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward * 4, out hit))
        {

            Debug.DrawRay(Camera.main.transform.position, Camera.main.transform.forward * 4, Color.red);

            Debug.Log(hit.collider.gameObject.tag);

            // Each bed tag plants only while its flag marks the bed as empty, so pressing E again
            // on a planted bed does nothing.
            if (hit.collider.gameObject.tag == "WeedPlace" && Objectfalse1)
            {
                WeedObject1.SetActive(true);
                Objectfalse1 = false;
                GetComponent<AudioSource>().PlayOneShot(WeedPlantAudio);
            }

            if (hit.collider.gameObject.tag == "WeedPlace2" && Objectfalse2)
            {
                WeedObject2.SetActive(true);
                Objectfalse2 = false;
                GetComponent<AudioSource>().PlayOneShot(WeedPlantAudio);
            }

            if (hit.collider.gameObject.tag == "WeedPlace3" && Objectfalse3)
            {
                WeedObject3.SetActive(true);
                Objectfalse3 = false;
                GetComponent<AudioSource>().PlayOneShot(WeedPlantAudio);
            }

            if (hit.collider.gameObject.tag == "WeedPlace4" && Objectfalse4)
            {
                WeedObject4.SetActive(true);
                Objectfalse4 = false;
                GetComponent<AudioSource>().PlayOneShot(WeedPlantAudio);
            }

            // A harvest needs the plant's WeedGrow to report that growth is finished. The yield
            // goes into LastWeedEarned first, so the popup block further down in this same Update
            // shows it.
            if (hit.collider.gameObject.tag == "GrowingWeed" && hit.collider.gameObject.GetComponent<WeedGrow>().GrowingFinished)
            {
                GetComponent<AudioSource>().PlayOneShot(GrowthFinishAudio);

                MarketScript.LastWeedEarned = hit.collider.gameObject.GetComponent<WeedGrow>().ReceiveYield();

                CurrentWeed = CurrentWeed + MarketScript.LastWeedEarned;

                hit.collider.gameObject.GetComponent<WeedGrow>().Replant();
                

                // Frees bed 1 and hides its plant so it can be planted again.
                Objectfalse1 = true;

                WeedObject1.SetActive(false);


                HarvestCount++;

                Debug.Log("Hcount " + HarvestCount);



            }

            if (hit.collider.gameObject.tag == "GrowingWeed2" && hit.collider.gameObject.GetComponent<WeedGrow>().GrowingFinished)
            {
                GetComponent<AudioSource>().PlayOneShot(GrowthFinishAudio);

                MarketScript.LastWeedEarned = hit.collider.gameObject.GetComponent<WeedGrow>().ReceiveYield();

                CurrentWeed = CurrentWeed + MarketScript.LastWeedEarned;
                hit.collider.gameObject.GetComponent<WeedGrow>().Replant();

                Objectfalse2 = true;

                WeedObject2.SetActive(false);


                HarvestCount++;

                Debug.Log("Hcount " + HarvestCount);

            }

            if (hit.collider.gameObject.tag == "GrowingWeed3" && hit.collider.gameObject.GetComponent<WeedGrow>().GrowingFinished)
            {
                GetComponent<AudioSource>().PlayOneShot(GrowthFinishAudio);

                MarketScript.LastWeedEarned = hit.collider.gameObject.GetComponent<WeedGrow>().ReceiveYield();

                CurrentWeed = CurrentWeed + MarketScript.LastWeedEarned;
                hit.collider.gameObject.GetComponent<WeedGrow>().Replant();

                Objectfalse3 = true;

                WeedObject3.SetActive(false);

                HarvestCount++;

                Debug.Log("Hcount " + HarvestCount);
                
            }

            if (hit.collider.gameObject.tag == "GrowingWeed4" && hit.collider.gameObject.GetComponent<WeedGrow>().GrowingFinished)
            {
                GetComponent<AudioSource>().PlayOneShot(GrowthFinishAudio);

                MarketScript.LastWeedEarned = hit.collider.gameObject.GetComponent<WeedGrow>().ReceiveYield();

                CurrentWeed = CurrentWeed + MarketScript.LastWeedEarned;
                hit.collider.gameObject.GetComponent<WeedGrow>().Replant();

                Objectfalse4 = true;

                WeedObject4.SetActive(false);

                HarvestCount++;

                Debug.Log("Hcount " + HarvestCount);
            }

            if(hit.collider.gameObject.tag == "Laptop" && IsMarketOpen == false)
            {
                OpenLaptop(); 
            }



        }

        // Uses key-up rather than key-down, so the press that PauseMenu ignored while the market
        // was open closes the laptop here; DisablePauseMenu then clears any pause state left
        // behind.
        if(Input.GetKeyUp(KeyCode.Escape) && IsMarketOpen)
        {
            ExitLaptop();
            GetComponent<PauseMenu>().DisablePauseMenu(); 
        }

     
        // A positive amount means a sale was made. It is reset to 0 afterwards so the sound and
        // popup fire once per sale.
        if(MarketScript.LastMoneyEarned > 0)
        {
            PlaySoundOverPlayer(PickupSound); 
            ExitLaptop(); 
            LastCashTxt.text = "+" + MarketScript.LastMoneyEarned + "$";  
            lastCashFadeOut = true;
            MarketScript.LastMoneyEarned = 0; 
        }

        if(lastCashFadeOut == true)
        {
            LastCashTxt.color = new Color(LastCashTxt.color.r, LastCashTxt.color.g, LastCashTxt.color.b, curAlphaCashFade);
            lastCashFadeTime += Time.deltaTime;

            // After 3 seconds on screen, alpha drops by 0.025 each frame, so from 1 it takes about
            // 40 frames to fall below 0.025. The popup is then hidden and reset for the next sale.
            if (lastCashFadeTime > 3)
            {
                curAlphaCashFade -= 0.025f;

                if (curAlphaCashFade < 0.025f)
                {

                    lastCashFadeOut = false;
                    lastCashFadeTime = 0;
                    LastCashTxt.color = new Color(LastCashTxt.color.r, LastCashTxt.color.g, LastCashTxt.color.b, 0);
                    curAlphaCashFade = 1;

                }
                
            }

           


        }

        if (MarketScript.LastWeedEarned > 0)
        {
            LastWeedTxt.text = "+" + MarketScript.LastWeedEarned + "g";
            lastWeedFadeOut = true;

            // Arms the delayed pickup sound that WaitForPickupSound plays.
            pickupSoundPlayed = false; 
  
            MarketScript.LastWeedEarned = 0;

            
        }

        if (lastWeedFadeOut == true)
        {

            LastWeedTxt.color = new Color(LastWeedTxt.color.r, LastWeedTxt.color.g, LastWeedTxt.color.b, curAlphaWeedFade);
            lastWeedFadeTime += Time.deltaTime;

            // Same per-frame fade as the cash popup, but it starts after 2 seconds.
            if (lastWeedFadeTime > 2)
            {
                curAlphaWeedFade -= 0.025f;

                if (curAlphaWeedFade < 0.025f)
                {
                    lastWeedFadeOut = false;
                    lastWeedFadeTime = 0;
                    LastWeedTxt.color = new Color(LastWeedTxt.color.r, LastWeedTxt.color.g, LastWeedTxt.color.b, 0);
                    curAlphaWeedFade = 1;

                }
               
            }
        }


        // A harvest plays the growth sound at once and the pickup sound 1.5 seconds later.
        WaitForPickupSound(1.5f); 



    }

    void FixedUpdate()
    {
        // Refreshes the totals at the physics rate, so changes made by any script show up without
        // extra calls.
        curWeedTxt.text = string.Empty + CurrentWeed + "g";
        curCashTxt.text = string.Empty + CurrentCash + "$";
    }


    /// <summary>
    /// Adds deltaTime only while a sound is pending, and once sec is passed it plays PickupSound on
    /// a child AudioSource and resets. Because deltaTime is scaled, the delay doubles while the
    /// laptop halves time and stops while the game is paused.
    /// </summary>
    void WaitForPickupSound(float sec)
    {
        if(pickupSoundPlayed == false)
        {
            waitForPickupSound += Time.deltaTime;

            if (waitForPickupSound > sec)
            {
                GetComponentInChildren<AudioSource>().PlayOneShot(PickupSound);

                pickupSoundPlayed = true;
                waitForPickupSound = 0;
            }
            
        }
    }

    public void TextFadeOut( float WaitTime,float Speed, Text gText, bool FadeOut, float maxAlphaVar = 1)
    {

        gText.color = new Color(gText.color.r, gText.color.g, gText.color.b, maxAlphaVar);
        WaitTime += Time.deltaTime;

        if (WaitTime > 3)
        {
            maxAlphaVar -= Speed;

            if (maxAlphaVar < Speed)
            {

                FadeOut = false;
                WaitTime = 0;
                gText.color = new Color(gText.color.r, gText.color.g, gText.color.b, 0);
                maxAlphaVar = 1;

            }

        }

    }

    /// <summary>
    /// A timeScale of 0.5 halves game speed while the market is open, and disabling the controller
    /// stops movement and mouse-look while the cursor is used on the UI.
    /// </summary>
    public void OpenLaptop()
    {
        MarketUI.SetActive(true);
        IsMarketOpen = true;

        Cursor.visible = true; 

        Time.timeScale = 0.5f;


        FPSController.enabled = false; 

    }

    /// <summary>
    /// Restores normal speed, hides the cursor and returns control; Update also calls this when a
    /// sale comes in.
    /// </summary>
    public void ExitLaptop()
    {

        MarketUI.SetActive(false);
        IsMarketOpen = false;

        Cursor.visible = false;

        Time.timeScale = 1f; 

        FPSController.enabled = true;

    }

    public void PlaySoundOverPlayer(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip); 
    }

}
