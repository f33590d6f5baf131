/*
 * Pauses and resumes play when Escape is pressed while the market is closed. Pausing freezes game
 * time, shows the cursor, disables the first-person controller and shows the pause panel. Resuming
 * undoes all of that and also hides the controls panel. The controls panel can only be toggled
 * while paused, and the public methods let UI buttons and PlayerScript close either panel or quit.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public GameObject PauseMenuGO;
    public bool isPauseActive; 
    public GameObject ControlsGO;
    public bool isControlsGOEnabled;

    private UnityStandardAssets.Characters.FirstPerson.FirstPersonController FPSController;

	// Use this for initialization
	void Start () {

        PauseMenuGO.SetActive(false);
        isPauseActive = false;

        ControlsGO.SetActive(false);
        isControlsGOEnabled = false;

        // The controller must sit on the same GameObject as this script, because the pause methods
        // use it without a null check.
        FPSController = GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
	
	}
	
	// Update is called once per frame
	void Update () {

	    // Ignored while the market is open, so releasing the key closes the market through
	    // PlayerScript instead of pausing.
	    if(Input.GetKeyDown(KeyCode.Escape) && !PlayerScript.IsMarketOpen)
        {
            TogglePauseMenu();  
        }
	
	}


    void TogglePauseMenu()
    {
        if (!isPauseActive)
        {
            // With timeScale at 0, Time.deltaTime is 0, so every deltaTime-driven timer in the
            // other scripts stops while paused.
            Time.timeScale = 0; 
            Cursor.visible = true;
            FPSController.enabled = false; 

            PauseMenuGO.SetActive(true);
            isPauseActive = true; 
        }
        else if (isPauseActive)
        {
            Cursor.visible = false;
            Time.timeScale = 1;
            FPSController.enabled = true;

            PauseMenuGO.SetActive(false);
            isPauseActive = false;

            ControlsGO.SetActive(false);
            isControlsGOEnabled = false; 
        }

    }

    /// <summary>
    /// Same result as unpausing, but it can be called whether or not the menu is showing, as
    /// PlayerScript does when leaving the laptop.
    /// </summary>
    public void DisablePauseMenu()
    {

        Cursor.visible = false;
        Time.timeScale = 1;
        FPSController.enabled = true;

        PauseMenuGO.SetActive(false);
        isPauseActive = false;

        ControlsGO.SetActive(false);
        isControlsGOEnabled = false; 

    }
        

    public void ToggleControls()
    {
        // Does nothing unless the pause panel is up.
        if(isPauseActive)
        {
            if(!isControlsGOEnabled)
            {
                isControlsGOEnabled = true;
                ControlsGO.SetActive(true); 
            }
            else if (isControlsGOEnabled)
            {
                isControlsGOEnabled = false;
                ControlsGO.SetActive(false); 
            }
        }
    
    }

    public void DisableControlsGO()
    {
        isControlsGOEnabled = false;
        ControlsGO.SetActive(false); 

    }


    public void EnableControlsGO()
    {
        isControlsGOEnabled = true;
        ControlsGO.SetActive(true);
    }


    public void ExitGame()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit(); 
    }

}
