/*
 * Keeps the lamp models, sale price range, weed yield range and shop buttons in step with upgrade
 * flags held as statics on MarketScript. Start shows the basic lamps. Each FixedUpdate then
 * applies the lamp state only while MarketScript.LampsChanged is set, clearing it afterwards, and
 * reapplies the soil state on every step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeShop : MonoBehaviour
{
    public GameObject BasicLamp1;
    public GameObject BasicLamp2;
    public GameObject UpgradedLamp1;
    public GameObject UpgradedLamp2;

    public Button LampUpgradeBtn;
    public Button SoilAndFertilizerBtn;

    // Start is called before the first frame update
    void Start()
    {
        BasicLamp1.SetActive(true);
        BasicLamp2.SetActive(true);

        UpgradedLamp1.SetActive(false);
        UpgradedLamp2.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        // The change flag makes the lamp swap run once per change, and clearing it below stops
        // repeat writes.
        if(MarketScript.LampsUpgraded == true && MarketScript.LampsChanged == true)
        {
            UpgradedLamp1.SetActive(true);
            UpgradedLamp2.SetActive(true);

            BasicLamp1.SetActive(false);
            BasicLamp2.SetActive(false);

            UpdatePrices.MinPrice = 20;
            UpdatePrices.MaxPrice = 35;

            LampUpgradeBtn.interactable = false;
            // Passing true lets the label be found even when it is inactive.
            LampUpgradeBtn.GetComponentInChildren<Text>(true).text = "Sold";

            MarketScript.LampsChanged = false;
        }
        else if(MarketScript.LampsUpgraded == false && MarketScript.LampsChanged == true)
        {
            BasicLamp1.SetActive(true);
            BasicLamp2.SetActive(true);

            UpgradedLamp1.SetActive(false);
            UpgradedLamp2.SetActive(false);

            UpdatePrices.MinPrice = 9;
            UpdatePrices.MaxPrice = 18;

            LampUpgradeBtn.interactable = true;

            MarketScript.LampsChanged = false;
        }

        // There is no change flag here, so these values are written on every physics step.
        if(MarketScript.SoilAndFertilizerUpgraded == true)
        {
            WeedGrow.minWeedYield = 120;
            WeedGrow.maxWeedYield = 220;

            SoilAndFertilizerBtn.interactable = false;
            SoilAndFertilizerBtn.GetComponentInChildren<Text>(true).text = "Sold";
        }
        else if(MarketScript.SoilAndFertilizerUpgraded == false)
        {
            WeedGrow.minWeedYield = 45;
            WeedGrow.maxWeedYield = 110;

            SoilAndFertilizerBtn.interactable = true;
        }
    }
}
