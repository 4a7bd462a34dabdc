/*
 * Handles pause, resume, retry and return-to-menu buttons during play by sending messages to the
 * objects named "stats" and "Loading", choosing the action from which menu object currently
 * exists.
 */
using UnityEngine;

public class btn : MonoBehaviour {

    public Texture2D btn_n;
    public Texture2D btn_p;
    private string btn_name;
    public int tag;

    // Use this for initialization
    void Start() {
		// Both checks write 0 only when the key already reads 0, so stored values stay the same
		// while the sound and music keys become explicitly set.
		if (PlayerPrefs.GetInt ("sound") != 0) {
		
		} else	
			PlayerPrefs.SetInt("sound",0);
		if (PlayerPrefs.GetInt ("music") != 0)
		{} else { 
			PlayerPrefs.SetInt("music",0); 
		}	
    }

    // Update is called once per frame
    void Update() {
        
    }
    public void btnAction(string btn_name)
    {
        // PauseMenu is checked before GameOverMenu, and "pause" acts only when neither is open.
        // Menu index 2 is unloaded under the pause menu and 3 under the game-over menu.
        if (GameObject.Find("PauseMenu"))
        {

            if (btn_name == "resume")
			{
				// Restores normal time, since pausing set the time scale to 0.
				Time.timeScale = 1;
				GameObject.Find("stats").SendMessage("UnLoadMenu",2);
				GameObject.Find("stats").SendMessage("click");
            }
            else if (btn_name == "retry")
            {
				GameObject.Find ("stats").SendMessage ("UnLoadMenu", 2);
				GameObject.Find ("stats").SendMessage ("click");
                GameObject.Find("Loading").SendMessage("LoadNextLevel","GamePlay");
            }
            else if (btn_name == "main")
            {
				GameObject.Find ("stats").SendMessage ("click");
				GameObject.Find("stats").SendMessage("UnLoadMenu",2);
                GameObject.Find("Loading").SendMessage("LoadNextLevel", "MainMenu");
            }
        }

        else if (GameObject.Find("GameOverMenu"))
        {
            if (btn_name == "retry")
            {
				GameObject.Find ("stats").SendMessage ("click");
				GameObject.Find("stats").SendMessage("UnLoadMenu",3);
                GameObject.Find("Loading").SendMessage("LoadNextLevel","GamePlay");
            }
            else if (btn_name == "main")
            {
				GameObject.Find ("stats").SendMessage ("click");
				GameObject.Find("stats").SendMessage("UnLoadMenu",3);
                GameObject.Find("Loading").SendMessage("LoadNextLevel", "MainMenu");
            }
        }
		else if (btn_name == "pause") 
		{
			GameObject.Find ("stats").SendMessage ("click");
			PlayerPrefs.SetInt("Pause",1);
			Time.timeScale = 0;
			GameObject.Find ("stats").SendMessage ("LoadMenu", 2);
		}
    }
}
