/*
 * Receives ItemAction after the press animation and passes this object's name to
 * UIData._Instance.buyshow.
 */
using UnityEngine;

public class OnIAPitem: MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	private void ItemAction (){
        UIData._Instance.buyshow(gameObject.name);
    }
}
