/*
 * Spins a loading graphic about Z and starts loading scene index 1 asynchronously. Loading begins
 * when Space or Enter is pressed, or after 15 seconds. The loadScene flag ensures the coroutine
 * starts at most once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement; 

public class LoadingImage : MonoBehaviour {

    public float RotationSpeed;
    float timePast;
    private bool loadScene; 

    // Use this for initialization
    void Start() {

        timePast = 0;
        loadScene = false;

        // The mouse cursor is hidden while this screen is shown.
        Cursor.visible = false; 
    
	}
	
	// Update is called once per frame
	void Update () {

        transform.Rotate(new Vector3(0, 0, 1), RotationSpeed * Time.deltaTime);


        if ((Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) && loadScene == false)
        {
            loadScene = true;
            StartCoroutine(loadLevel()); 
        }

        timePast += Time.deltaTime;

        if(timePast > 15 && loadScene == false)
        {

            loadScene = true;
            StartCoroutine(loadLevel()); 

        }

	}

    IEnumerator loadLevel()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(1);    
        
        // Checks the async operation once per frame until it reports that it is done.
        while (!async.isDone)
        {
           yield return 0; 
        }

        Debug.Log("Loading complete"); 
    }
}
