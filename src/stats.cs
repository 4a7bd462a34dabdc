/*
 * Tracks kills during play and owns the pause (index 2) and game-over (index 3) menus. The current
 * count is zeroed at start, shown each frame, and copied into the best count whenever it reaches
 * or passes it. LoadMenu, UnLoadMenu and click are private but are reached by name through
 * SendMessage from the button script.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class stats : MonoBehaviour {
    public GameObject[] menues;
    public GameObject AICar;
    public GameObject myCar;
	public AdCaller admob;
	public Text speed;
	public Text current_kill;
	public AudioSource music;
    public AudioClip btnclick;
	public GameObject listner;
	public GameObject musicSource;
	
    void Awake()
    {
		if (PlayerPrefs.GetInt ("music") == 1) {
			music.Play();	
		}
    }

    // Use this for initialization
    void Start () {
		Time.timeScale = 1;
        resetPP();
        if (PlayerPrefs.GetInt("currKilled") == 0)
        {
            PlayerPrefs.SetInt("currKilled", 0);
        }
        if (PlayerPrefs.GetInt("bestKills") == 0)
        {
            PlayerPrefs.SetInt("bestKills", 0);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
        if(Input.GetKeyDown(KeyCode.Escape))
        {
			// Escape pauses by freezing time and opening menu 2 unless a pause or game-over menu
			// is already shown; in scene 0 it quits.
			if(Application.loadedLevel >0){
				if(GameObject.Find("PauseMenu") || GameObject.Find ("GameOverMenu")) {
					return;
				}
				Time.timeScale = 0;
				LoadMenu(2);
			}
			else
				Application.Quit();
        }
		current_kill.text = PlayerPrefs.GetInt("currKilled").ToString();
        chk_record();
	}

    private void LoadMenu(int index)
    {
        click();
        menues[index].SetActiveRecursively(true);
    }
    private void UnLoadMenu(int index)
    {
        click();
        menues[index].SetActiveRecursively(false);
    }

    private void assigningRecords()
    {
        if (GameObject.FindWithTag("currKills"))
        {
            GameObject.FindWithTag("currKills").gameObject.GetComponent<GUIText>().text = PlayerPrefs.GetInt("currKilled").ToString();
        }

        if (GameObject.FindWithTag("bestKills"))
        {
            GameObject.FindWithTag("bestKills").gameObject.GetComponent<GUIText>().text = PlayerPrefs.GetInt("bestKills").ToString();
        }
        if (GameObject.FindWithTag("kills"))
        {
            GameObject.FindWithTag("kills").gameObject.GetComponent<GUIText>().text = PlayerPrefs.GetInt("currKilled").ToString();
        }
        
    }

    private void resetPP()
    {
        PlayerPrefs.SetInt("currKilled", 0);
        
    }

    private void chk_record()
    {
        // Uses >=, so with currKilled 7 and bestKills 5 the best becomes 7, and it stays in step
        // as kills rise further.
        if (PlayerPrefs.GetInt("currKilled") >= PlayerPrefs.GetInt("bestKills"))
        {
            PlayerPrefs.SetInt("bestKills", PlayerPrefs.GetInt("currKilled"));
        }
    }
    private void resetTargetCar()
    {
        // Keeps the AI car's x and y and puts it 150 units ahead of the player on z, facing the
        // same way.
        AICar.transform.position = new Vector3(AICar.transform.position.x, AICar.transform.position.y, myCar.transform.position.z + 150);
        AICar.transform.rotation = myCar.transform.rotation;
        Debug.Log("repositioned!!");
    }
    private IEnumerator gameOverMenu()
    {
        admob.AdmobInt();
        // WaitForSeconds runs on scaled time, so the time scale is set to 0 only after the delay;
        // setting it first would stall this coroutine.
        yield return new WaitForSeconds(1.0F);
       
        LoadMenu(3);
        Time.timeScale = 0;
    }

    private void click()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(btnclick);
        }
    }
}
