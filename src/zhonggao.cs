/*
 * Waits three seconds after the scene starts, then loads the PreLoadLevel scene.
 */
using UnityEngine;

public class zhonggao : MonoBehaviour {

    // Use this for initialization
    void Start () {

        Invoke("hide", 3);
    }

    void hide()
    {
        Application.LoadLevel("PreLoadLevel");
    }
    	// Update is called once per frame
	void Update () {
	
	}
}
