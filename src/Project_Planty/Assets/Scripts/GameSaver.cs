/*
 * Saves player progress as JSON in the platform's persistent data folder and loads it back. Update
 * calls SaveStats once every 15 seconds of frame time. SaveStats and LoadStats copy the same
 * fields between the PlayerData record and the static state on PlayerScript and MarketScript. A
 * field added to one method must be added to the other, or it will not survive a reload.
 */
using UnityEngine;
using System.IO;


public class GameSaver : MonoBehaviour {

    private float TimePast; 

	// Use this for initialization
	void Start () {

        TimePast = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

        TimePast += Time.deltaTime;

        if (TimePast > 15)
        {
            SaveStats();

            // The timer is reset to zero rather than reduced by 15, so time past 15 seconds is
            // dropped.
            TimePast = 0;
        }
	
	}

    public void SaveStats()
    {
        PlayerData pData = new PlayerData();
        pData.Cash = PlayerScript.CurrentCash;
        pData.Weed = PlayerScript.CurrentWeed;
        pData.HarvestCount = PlayerScript.HarvestCount;
        pData.LampsUpgraded = MarketScript.LampsUpgraded;
        pData.SoilAndFertilizerUpgraded = MarketScript.SoilAndFertilizerUpgraded;
        pData.TutorialShown = PlayerScript.TutorialShown;

        // WriteAllText replaces any earlier save file completely.
        File.WriteAllText(Application.persistentDataPath + "/PlayerData.dat", JsonUtility.ToJson(pData));

        Debug.Log("Game Saved."); 
    }

    public void LoadStats()
    {
        // With no save file, every static field keeps its current value.
        if (File.Exists(Application.persistentDataPath + "/PlayerData.dat"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/PlayerData.dat");
            PlayerData pData;
            try
            {
                pData = JsonUtility.FromJson<PlayerData>(json);
            }
            catch (System.ArgumentException)
            {
                return;
            }

            if (pData == null)
            {
                return;
            }

            PlayerScript.CurrentCash = pData.Cash;
            PlayerScript.CurrentWeed = pData.Weed;
            PlayerScript.HarvestCount = pData.HarvestCount;
            MarketScript.LampsUpgraded = pData.LampsUpgraded;
            MarketScript.SoilAndFertilizerUpgraded = pData.SoilAndFertilizerUpgraded;
            PlayerScript.TutorialShown = pData.TutorialShown;

            Debug.Log("Game Loaded.");
        }
    }

}

/// <summary>
/// Public fields on a Serializable class are what JsonUtility writes and reads.
/// </summary>
[System.Serializable]
class PlayerData
{

    public long Cash;
    public long Weed;

    public int HarvestCount;

    //Upgrades

    public bool LampsUpgraded;
    public bool SoilAndFertilizerUpgraded; 

    //Tutorial shown

    public bool TutorialShown; 

}
