/*
 * Shows two tutorial panels in sequence on the first run and keeps them hidden once
 * PlayerScript.TutorialShown is set. Start sets the starting alphas: the first panel is opaque but
 * inactive and the second is transparent, or both are transparent if the tutorial was already
 * shown. Update then waits 2 seconds and shows the first panel. It counts timeToFadeOut down,
 * fades the first panel at 0, reveals the second at -2, then fades it and marks the tutorial done
 * at -7.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowTutorial : MonoBehaviour {

    /// <summary>
    /// Seconds the first panel stays up. With a value of 5, the first panel appears at 2 s and
    /// fades at 7 s, and the second appears at 9 s and fades at 14 s.
    /// </summary>
    public float timeToFadeOut;

    public GameObject TutorialText1;
    public GameObject TutorialText2;

    private float waitBeforeShowTut;

	// Use this for initialization
	void Start () {

        if(PlayerScript.TutorialShown == false)
        {
            waitBeforeShowTut = 0; 
            TutorialText1.SetActive(false); 

            Color c = TutorialText1.GetComponent<Image>().color;
            c.a = 1;
            TutorialText1.GetComponent<Image>().color = c;

            // includeInactive is needed because TutorialText1 was just deactivated.
            Color c2 = TutorialText1.GetComponentInChildren<Text>(true).color;
            c2.a = 1; 
            TutorialText1.GetComponentInChildren<Text>(true).color = c2;

            Color c3 = TutorialText2.GetComponent<Image>().color;
            c3.a = 0;
            TutorialText2.GetComponent<Image>().color = c3;

            Color c4 = TutorialText2.GetComponentInChildren<Text>().color;
            c4.a = 0;
            TutorialText2.GetComponentInChildren<Text>().color = c4;


        }
        else
        {
            Color c = TutorialText1.GetComponent<Image>().color;
            c.a = 0;
            TutorialText1.GetComponent<Image>().color = c;

            Color c2 = TutorialText1.GetComponentInChildren<Text>().color;
            c2.a = 0;
            TutorialText1.GetComponentInChildren<Text>().color = c2;

            Color c3 = TutorialText2.GetComponent<Image>().color;
            c3.a = 0;
            TutorialText2.GetComponent<Image>().color = c3;

            Color c4 = TutorialText2.GetComponentInChildren<Text>().color;
            c4.a = 0;
            TutorialText2.GetComponentInChildren<Text>().color = c4;



        }

	
	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerScript.TutorialShown == false)
        {
            // Uses scaled time, so the sequence halts while the pause menu holds timeScale at 0.
            waitBeforeShowTut += Time.deltaTime;

            if(waitBeforeShowTut > 2)
            {
                TutorialText1.SetActive(true);

                timeToFadeOut -= Time.deltaTime;

                if (timeToFadeOut <= 0)
                {
                    //First Text
                    TutorialText1.GetComponent<Image>().CrossFadeAlpha(0, 0.15f, false);
                    // CrossFadeAlpha tweens the CanvasRenderer alpha, which is separate from
                    // Graphic.color. It is restarted every frame while the timer is at or below 0,
                    // and the color writes below do not undo it.
                    TutorialText1.GetComponentInChildren<Text>().CrossFadeAlpha(0, 0.15f, false);


                    if (timeToFadeOut <= -2)
                    {
                        Color c3 = TutorialText2.GetComponent<Image>().color;
                        c3.a = 1;
                        TutorialText2.GetComponent<Image>().color = c3;

                        Color c4 = TutorialText2.GetComponentInChildren<Text>().color;
                        c4.a = 1;
                        TutorialText2.GetComponentInChildren<Text>().color = c4;
                    }

                    if (timeToFadeOut <= -7)
                    {
                        //Last Text 
                        TutorialText2.GetComponent<Image>().CrossFadeAlpha(0, 0.15f, false);
                        TutorialText2.GetComponentInChildren<Text>().CrossFadeAlpha(0, 0.15f, false);
                    
                        // Once this is set, Update skips the whole sequence, and later scene loads
                        // start with both panels hidden.
                        PlayerScript.TutorialShown = true; 
                    }   

                
                }

            }
            
   

        }
    
    }

}
