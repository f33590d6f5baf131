/*
 * Counts timeToFadeOut down, then fades the Text's alpha to zero over 0.15 seconds and destroys
 * the object one second after the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFadeOut : MonoBehaviour {

    public float timeToFadeOut;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        timeToFadeOut -= Time.deltaTime;
        

        if(timeToFadeOut <= 0)
        {

            gameObject.GetComponent<Text>().CrossFadeAlpha(0, .15f, false);

              
            if(timeToFadeOut < -1)
             { 
                 Destroy(gameObject);
            }   

                
        }
      
        

    }



}
