/*
 * Runs the market screen. It sets a starting price, shows cash, price and stock on every physics
 * step, and handles selling and the two upgrades paid for with cash. Money and stock live in
 * static fields on PlayerScript. The upgrade flags are static here, so other scripts can read them
 * and GameSaver can save them.
 */
using UnityEngine;
using UnityEngine.UI;


public class MarketScript : MonoBehaviour {

    public static int MarketPrice;
    public static long LastMoneyEarned;
    public static long LastWeedEarned;

    /// <summary>
    /// It starts as true and UpgradeLights sets it true again; nothing in this class sets it false.
    /// </summary>
    public static bool LampsChanged = true; 
    public static bool LampsUpgraded;
    public static bool SoilAndFertilizerUpgraded;

    public long LampUpgradeCost = 20000;
    public long SoilAndFertilizerUpgradeCost = 40000; 


    public Text CurrentMoneyTxt;
    public Text CurrentWeedStockTxt;
    public Text CurrentMarketPriceTxt;

    public Texture2D MouseCursor;

    public GameObject UpgradesUI;

	// Use this for initialization
	void Start () {

        UpgradesUI.SetActive(false);

        Cursor.SetCursor(MouseCursor, new Vector2(30,0), CursorMode.Auto);
        // The int overload of Random.Range excludes its upper bound, so the price is between 7 and
        // 19.
        MarketPrice = Random.Range(7, 20);
        
	}

    public AudioClip ClickSound; 

    // Update is called once per frame
    void Update () {

        if(Input.GetMouseButtonDown(0))
        {
            PlayClickSound(); 
        }

	}

    void FixedUpdate()
    {
        CurrentMoneyTxt.text = "" + PlayerScript.CurrentCash + "$";
        CurrentMarketPriceTxt.text = "Current Price: " + MarketPrice + "$/g";
        CurrentWeedStockTxt.text = "In Stock: " + PlayerScript.CurrentWeed + "g";
    }


    public void SellWeed(long Amount)
    {

        // Selling 10 g at 12 $/g records 120, adds 120 to cash and removes 10 g from stock.
        LastMoneyEarned = (Amount * MarketPrice);

        PlayerScript.CurrentCash = PlayerScript.CurrentCash + LastMoneyEarned;
        PlayerScript.CurrentWeed = PlayerScript.CurrentWeed - Amount;

    }

    public void SellAllWeed()
    {
        SellWeed(PlayerScript.CurrentWeed);
        // Selling everything also resets the harvest counter to zero.
        PlayerScript.HarvestCount = 0; 
    }

    public void OpenUpgrades()
    {
        UpgradesUI.SetActive(true); 
    }

    public void ExitUpgrades()
    {
        UpgradesUI.SetActive(false); 
    }

    public void UpgradeLights()
    {
        // Cash must be at least the cost; with less, nothing changes. Each successful call takes
        // the cost again.
        if(PlayerScript.CurrentCash >= LampUpgradeCost)
        {
            LampsUpgraded = true;
            LampsChanged = true; 
            PlayerScript.CurrentCash -= LampUpgradeCost; 
        }
    
    }

    public void UpgradeSoilAndFertilizer()
    {
        if (PlayerScript.CurrentCash >= SoilAndFertilizerUpgradeCost)
        {
            SoilAndFertilizerUpgraded = true;
            PlayerScript.CurrentCash -= SoilAndFertilizerUpgradeCost;
        }

    }


    public void PlayClickSound()
    {
        // Requires an AudioSource on the same GameObject.
        GetComponent<AudioSource>().PlayOneShot(ClickSound); 
    }

}
