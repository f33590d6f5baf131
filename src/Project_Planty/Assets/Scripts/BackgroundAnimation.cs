/*
 * Turns the object from 30 degrees about Y back toward zero, then raises a static flag that other
 * scripts can read.
 */
using UnityEngine;

public class BackgroundAnimation : MonoBehaviour {

    public float RotationSpeed;
    public static bool AnimationDone;

	// Use this for initialization
	void Start () {

        transform.rotation = Quaternion.AngleAxis(30, Vector3.up);
        AnimationDone = false; 
	
	}
	
	// Update is called once per frame
	void Update () {

        // Tests the quaternion's y component, not an angle: at 30 degrees it is about 0.26 and
        // reaches zero with no rotation.
        if(transform.rotation.y > 0f)
        {
            transform.Rotate(new Vector3(0, -1f, 0), RotationSpeed * Time.deltaTime);

        }
        else
        {
            AnimationDone = true; 
        }

	
	}
}
