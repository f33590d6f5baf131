using UnityEngine;

public class UpdatePrices : MonoBehaviour {

    public static int MinPrice;
    public static int MaxPrice; 
    private float TimePast; 
    
	// Use this for initialization
	void Start () {

        TimePast = 0;

        // The range is chosen only in Start, so a lamp upgrade bought later has no effect until
        // Start runs again.
        if(MarketScript.LampsUpgraded)
        {
            MinPrice = 20;
            MaxPrice = 37; 
        }
        else
        {
            MinPrice = 9;
            MaxPrice = 18;
        }

        NewMarketPrice(MinPrice, MaxPrice); 

	}
	
	// Update is called once per frame
	void Update () {

        TimePast += Time.deltaTime;

        if(TimePast > 15)
        {
            NewMarketPrice(MinPrice, MaxPrice); 

            TimePast = 0;
        }


	}

    public void NewMarketPrice(int min, int max)
    {
        // Adds one because the int overload of Random.Range excludes its upper bound; with 9 and
        // 18 the price runs from 9 to 18.
        MarketScript.MarketPrice = Random.Range(min, max + 1); 
    }



}
