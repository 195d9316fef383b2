/*
 * Drives the main menu: it shows the saved record and coin total, turns mouse clicks into button
 * press animations, and acts on each pressed button by its name. Panels are switched by moving
 * this object's transform along x. Ad rewards arrive through marker objects whose y position is
 * polled every frame. Coins and flags are stored in PlayerPrefs, which the shop items read and
 * write as well.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {
	
	/// <summary>
	/// Restores normal time so that frame-timed animations run even if an earlier scene changed the
	/// time scale.
	/// </summary>
	void  Awake (){
        Time.timeScale = 1;
		GameObject.Find("t_record").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("record")+" 关卡";
		GameObject.Find("t_record2").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("record") + " 关卡";
	}
	
	private void  Start (){
         // Every menu load clears watch100 and sets revive to 1.
         PlayerPrefs.SetInt("watch100",0);
        PlayerPrefs.SetInt("revive", 1);
        UpdateMoneyText();
	}

	/// <summary>
	/// Reached through SendMessage from ButtonClickEffectMenu after the press animation. Shop, bow,
	/// arrow and b_play1 move this object to x -300, -100, -200 and -400, each first showing an ad
	/// unless showads is 1; b_back returns it to 0.
	/// </summary>
	private void  ButtonAction ( GameObject hit  ){
        string name = hit.name; 
            if(name == "b_play"){
				SceneManager.LoadScene("Battle");
			}
		
			if(name == "b_shop"){
				if(PlayerPrefs.GetInt("showads",0) != 1)
				{UIData._Instance.ShowAd();}
                
				transform.position = new Vector3(-300,0,0);
			}
            if (name == "b_play1")
            {
                if (PlayerPrefs.GetInt("showads", 0) != 1)
                { UIData._Instance.ShowAd(); }
                
                transform.position = new Vector3(-400, 0, 0);
            }
            if (name == "b_bow")
            {
                if (PlayerPrefs.GetInt("showads", 0) != 1)
                { UIData._Instance.ShowAd(); }
                
                transform.position = new Vector3(-100, 0, 0);
            }
            if (name == "b_arrow")
            {
                if (PlayerPrefs.GetInt("showads", 0) != 1)
                { UIData._Instance.ShowAd(); }
                
                transform.position = new Vector3(-200, 0, 0);
            }
			if(name == "b_back"){
				transform.position = new Vector3(0,0,0);
			}
			
			if(name == "b_watchvideo"){
  				// Raising startCoins to y 1 marks a pending reward, and Update grants it once the
  				// marker has been moved to y 2.
  				GameObject.Find("startCoins").transform.position = new Vector3(0,1,0);
			}
			
			if(name == "b_watchvideoGold"){
  				GameObject.Find("getGold").transform.position = new Vector3(0,1,0);
  				UIData._Instance.ShowAdXX();
			}
			

		
	}
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A 2D raycast with zero direction at the click point returns the collider under the
            // pointer.
            RaycastHit2D h = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (h)
            {
                GetComponent<AudioSource>().Play();
                // The press animation is added only when none is running, so repeated clicks
                // during it don't stack.
                if (h.collider.tag == "button" && !h.collider.gameObject.GetComponent<ButtonClickEffectMenu>()) h.collider.gameObject.AddComponent<ButtonClickEffectMenu>();
                if (h.collider.tag == "button_item" && !h.collider.gameObject.GetComponent<ButtonClickEffectMenu>()) h.collider.gameObject.AddComponent<ButtonClickEffectMenu>();
            }
        }

        // A y of exactly 2 marks a finished gold video: 300 coins are granted, then the marker
        // drops to y 0 so the next frame grants nothing.
        if(GameObject.Find("getGold").transform.position.y == 2)
        {
            PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + 300);
            UpdateMoneyText();
            GameObject.Find("getGold").transform.position = new Vector3(0, 0, 0);
        }

        if(GameObject.Find("startCoins").transform.position.y == 2)
        {
            // Sets watch100 and moves b_watchvideo off screen to x -999, so the offer can't be
            // taken twice during this visit.
            PlayerPrefs.SetInt("watch100", 1);
            GameObject.Find("b_watchvideo").transform.localPosition = new Vector3(-999, 7.57f, 0);
            GameObject.Find("startCoins").transform.position = new Vector3(0, 0, 0);
        }

    } 
	/// <summary>
	/// OnShopItem also calls this through SendMessage after a purchase.
	/// </summary>
	private void  UpdateMoneyText (){
		GameObject.Find("t_gold").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("gold")+"";
	}
}
