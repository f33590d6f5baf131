using UnityEngine;

public class FanRotator : MonoBehaviour {

	public float RotationSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 1f, 0), RotationSpeed * Time.deltaTime);
	}
}
