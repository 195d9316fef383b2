/*
 * On first launch, seeds saved progress with bow 1 and arrow 1 owned and selected, 250 coins and
 * record 1, then opens the tutorial; later launches go straight to the main menu.
 */
using UnityEngine;

public class PreLoadLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // FirstStarts reads 0 when unset, so cleared PlayerPrefs runs this setup again.
        if (PlayerPrefs.GetInt("FirstStarts") == 0)
        {
            PlayerPrefs.SetInt("FirstStarts", 1);
            PlayerPrefs.SetInt("bow1", 1);
            PlayerPrefs.SetInt("arrow1", 1);
            PlayerPrefs.SetInt("bow", 1);
            PlayerPrefs.SetInt("arrow", 1);


            PlayerPrefs.SetInt("gold", 250);
            PlayerPrefs.SetInt("record", 1);
            Application.LoadLevel("tutorial");
        }
        else {
        Application.LoadLevel("MainMenu");
        }
    }
}
