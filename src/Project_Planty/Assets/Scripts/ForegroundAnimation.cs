/*
 * Slides the object left at Speed units per second for its first 30 seconds, then stops and sets a
 * static flag that other scripts can read.
 */
using UnityEngine;

public class ForegroundAnimation : MonoBehaviour {

    public float Speed;
    private float timePast; 
    public static bool AnimationDone;

	// Use this for initialization
	void Start () {

        AnimationDone = false;
        timePast = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

        timePast += Time.deltaTime; 

        // Once 30 seconds have passed, the else branch runs on every later frame.
        if (timePast < 30)
        {
            transform.Translate(Vector3.left * Time.deltaTime * Speed);
        }
        else
        {
            transform.Translate(Vector3.zero);
            AnimationDone = true;  
        }
	
	}

    void FixedUpdate()
    {
       
       
    }

}
