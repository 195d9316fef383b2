/*
 * Added to a button when it is clicked: shrinks it to 85%, grows it back at speed per second,
 * reports the click and then removes itself.
 */
using UnityEngine;

public class ButtonClickEffectMenu : MonoBehaviour {
	private float timer;

	private float speed;
	private float start_x;
	private Vector3 start_scale;
	
	private void Start () {
		start_x = transform.localScale.x;
		start_scale = transform.localScale;
		transform.localScale = new Vector3(transform.localScale.x*0.85f,transform.localScale.y*0.85f,transform.localScale.z*0.85f);
		speed = 2;	
	}
	
	private void  Update () {
		float localScale_x = transform.localScale.x;
		timer += Time.deltaTime;
		// All three axes follow the x scale in their start proportions, so from 1 shrunk to 0.85 at
		// 2 per second it takes about 0.075 s to return.
		transform.localScale = start_scale*((localScale_x+(Time.deltaTime*speed))/start_x);
		if(transform.localScale.x > start_x){
			transform.localScale = start_scale;
			// A button tag calls MainMenu.ButtonAction with this object, and button_item sends
			// ItemAction to this object's own scripts; removing the component lets a later click
			// add a fresh one.
			if (tag == "button") GameObject.Find("MainMenu").SendMessage("ButtonAction",gameObject);
			if (tag == "button_item") SendMessage("ItemAction");
			Destroy(this);
		}
	}		
}
