/*
 * A shop entry for a bow or an arrow, identified by its object name, which must parse as an
 * integer. PlayerPrefs stores ownership under the prefix plus that name, where 1 means owned, and
 * the selected id under the prefix alone. Start fills the price and name labels and shows whether
 * the entry is owned or selected. ItemAction selects an owned item, or buys it when enough coins
 * are saved.
 */
using UnityEngine;

public class OnShopItem: MonoBehaviour {

	public string names; //名称
    public int cost; //价格
    /// <summary>
    /// The shown checks handle bow and arrow; any other prefix still stores ownership and selection
    /// but leaves the menu button icons unchanged.
    /// </summary>
    public string PlayerPrefsPrefix;
    /// <summary>
    /// Name of the scene object moved onto the selected entry as its highlight.
    /// </summary>
    public string SelectSpriteName;
    public string GoldNamePlayerPrefs;//控制整个游戏金币的文件存放名称

    private GameObject g_cost;//价格的游戏对象
    private GameObject bow_ico;

    // Use this for initialization
    void Start () {
		// An unset key falls back to the shared gold coin total.
		if(GoldNamePlayerPrefs == string.Empty)  GoldNamePlayerPrefs = "gold";
		
		foreach (Transform child in transform){
		    if(child.name == "cost"){ child.GetComponent<TextMesh>().text = cost + "";  g_cost = child.gameObject;}
            if (child.name == "name") child.GetComponent<TextMesh>().text = names + "";
            if (child.name == "bow_ico") bow_ico = child.gameObject;
        }
					
		// An owned entry loses its price label, for example when bow3 is 1 for object 3 with
		// prefix bow.
		if(PlayerPrefs.GetInt(PlayerPrefsPrefix+this.gameObject.name) == 1) Destroy(g_cost);
		// int.Parse throws if the object name is not numeric.
		if(PlayerPrefs.GetInt(PlayerPrefsPrefix) == int.Parse(this.gameObject.name)){
            GameObject.Find(SelectSpriteName).transform.position = transform.position;
            if (PlayerPrefsPrefix == "bow") GameObject.Find("button_bow").GetComponent<SpriteRenderer>().sprite = bow_ico.GetComponent<SpriteRenderer>().sprite;
            if (PlayerPrefsPrefix == "arrow") GameObject.Find("button_arrow").GetComponent<SpriteRenderer>().sprite = bow_ico.GetComponent<SpriteRenderer>().sprite;
        }
	}

    void ItemAction()
    {
        // An owned item is only reselected and costs nothing.
        if (PlayerPrefs.GetInt(PlayerPrefsPrefix + gameObject.name) == 1)
        {
            PlayerPrefs.SetInt(PlayerPrefsPrefix, int.Parse(gameObject.name));
            GameObject.Find(SelectSpriteName).transform.position = transform.position;
            if (PlayerPrefsPrefix == "bow") 
            { GameObject.Find("button_bow").GetComponent<SpriteRenderer>().sprite = bow_ico.GetComponent<SpriteRenderer>().sprite;
                // Writes a marker y of 8 for a bow, or 9 for an arrow, to the object found by that
                // name; purchases don't write it.
                GameObject.Find("AppMetrica").transform.position = new Vector3(0, 8, 0);
            }
            if (PlayerPrefsPrefix == "arrow") {
                GameObject.Find("button_arrow").GetComponent<SpriteRenderer>().sprite = bow_ico.GetComponent<SpriteRenderer>().sprite;
                GameObject.Find("AppMetrica").transform.position = new Vector3(0, 9, 0);
            }
        }
        else
        {
            // With 250 coins, a 200 item is bought and leaves 50, while a 300 item does nothing.
            if (PlayerPrefs.GetInt(GoldNamePlayerPrefs) >= cost)
            {
                PlayerPrefs.SetInt(GoldNamePlayerPrefs, PlayerPrefs.GetInt(GoldNamePlayerPrefs) - cost);
                // A MainMenu object must exist to refresh the coin label.
                GameObject.Find("MainMenu").SendMessage("UpdateMoneyText");
                PlayerPrefs.SetInt(PlayerPrefsPrefix, int.Parse(gameObject.name));
                GameObject.Find(SelectSpriteName).transform.position = transform.position;
                if (PlayerPrefsPrefix == "bow") GameObject.Find("button_bow").GetComponent<SpriteRenderer>().sprite = bow_ico.GetComponent<SpriteRenderer>().sprite;
                if (PlayerPrefsPrefix == "arrow") GameObject.Find("button_arrow").GetComponent<SpriteRenderer>().sprite = bow_ico.GetComponent<SpriteRenderer>().sprite;
                // Ownership is saved and the price label destroyed, so the next press only
                // reselects.
                PlayerPrefs.SetInt(PlayerPrefsPrefix + gameObject.name, 1);
                Destroy(g_cost);
            }
        }

    }
}
