/*
 * Title screen wired through an event listener: all four buttons share one click handler, which
 * starts scene 1, shows or hides the credits object, or flips the sound setting and its sprite.
 */
using UnityEngine;

public class mainScreen : MonoBehaviour {

	public UIButton btnStartGame;
	public UIButton btnCredits;
	public UIImageButton btnSound;
	public GameObject credits;
	public UIButton btnBack;
	bool sound = true;

	void Awake () {
		// Sound is forced on at every load, so the sound field's initial true matches the stored
		// key.
		PlayerPrefs.SetInt("sound", 1);
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get (btnStartGame.gameObject).onClick += this.click;
		UIEventListener.Get (btnCredits.gameObject).onClick += this.click;
		UIEventListener.Get (btnSound.gameObject).onClick += this.click;
		UIEventListener.Get (btnBack.gameObject).onClick += this.click;
	}

	void click(GameObject btn)
	{
		// Matching is by object name, so buttons need distinct names; the first match wins.
		if (btn.transform.name == btnStartGame.name)
		{
			Application.LoadLevel (1);
		}else if (btn.transform.name == btnCredits.name)
		{
			credits.SetActive(true);
		}else if (btn.transform.name == btnBack.name)
		{
			print("hello baby");
			credits.SetActive(false);
		}
		else if (btn.transform.name == btnSound.name)
		{
			print("sound Button");
			if(sound == true)
			{

				btnSound.normalSprite = "Sound disable";
				sound = false;
				PlayerPrefs.SetInt("sound",0);
			}
			else if(sound == false) 
			{
				btnSound.normalSprite = "Sound Button";
				sound = true;
				PlayerPrefs.SetInt("sound",1);
			}

		}


	}
	// Update is called once per frame
	void Update () {
		
	}
}
