/*
 * Main-menu controller that mirrors saved settings into UI controls and back. Start reads the
 * sensitivity, music and sound keys from PlayerPrefs into the slider, toggles and audio sources,
 * and the button, toggle and slider handlers write back the same keys that the other scripts read.
 * Each frame it shows the best kill count and handles Escape.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

    public AdCaller admob;
    public GameObject loading_panel;
	public AudioSource Musix;
	public AudioSource sound;
	public Toggle Tmusic;
	public Toggle Sounds;
	public Text best_kill;
	public Slider sensivity_slider;
	public GameObject displaydialog;
    // Use this for initialization
    void Start() {
        admob.UintyAd();
        // An unset key reads as 0, so a first run, or a stored 0, gets a default sensitivity of 5
        // before the slider is filled.
        if (PlayerPrefs.GetFloat("sensivity") == 0)
        {			

            PlayerPrefs.SetFloat("sensivity", 5);
        }
		sensivity_slider.value = PlayerPrefs.GetFloat("sensivity");
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
		CheckSoundToggle ();
		if (PlayerPrefs.GetInt ("music") == 1) {
			if(Application.loadedLevel ==0){
			Tmusic.isOn = true;}
			Musix.Play ();
		} else {
			if(Application.loadedLevel ==0){
			Tmusic.isOn = false;}Musix.Stop ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		best_kill.text = PlayerPrefs.GetInt ("bestKills").ToString ();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// The else pairs with this outer if, so Escape quits only in scene 0; in later scenes
			// this script returns or falls through without acting.
			if(Application.loadedLevel >0){
			if(GameObject.Find("PauseMenu") || GameObject.Find ("GameOverMenu")) {
				return;
				}}
				else
				Application.Quit();
        }

    }
	void CheckSoundToggle(){
		if (PlayerPrefs.GetInt ("sound") == 1) {
			if(Application.loadedLevel ==0){
				Sounds.isOn = true;}
		}else {
			if(Application.loadedLevel ==0){
			Sounds.isOn = false;}
		}

		}

    /// <summary>
    /// Dispatches on the string argument. Each branch plays the click sound only when the sound key
    /// is 1, and an unrecognised name does nothing. "play" does not load a scene here: it calls the
    /// ad object and shows the loading panel.
    /// </summary>
    public void BtnController(string btn_name)
    {
       if (btn_name == "play")
        {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				sound.Play ();} // start sound
            admob.AdmobInt();
            loading_panel.SetActive(true);
        }
		else if (btn_name == "rate") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				sound.Play ();} // start sound
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.racing.shooting.car.chase");} 
		else if (btn_name == "more") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				sound.Play ();} // start sound
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");} 
		else if (btn_name == "setting") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				sound.Play ();} // start sound
			displaydialog.SetActive (true);} 
		else if (btn_name == "ok") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				sound.Play ();} // start sound
			displaydialog.SetActive (false);}
    }
	public void ToggleMusic()
	{

		if(Tmusic.isOn == true)
		{
			PlayerPrefs.SetInt ("music",1);
			Musix.Play();
			
		}
		else
		{
			PlayerPrefs.SetInt ("music",0);
			Musix.Pause();
		}
		
	}
	public void ToggleSound()
	{
		if(Sounds.isOn == true)
		{
			PlayerPrefs.SetInt ("sound",1);
		}
		else
		{
			PlayerPrefs.SetInt ("sound",0);
			
			
		}
		
	}
	public void sensviity_slider(){
		PlayerPrefs.SetFloat ("sensivity",sensivity_slider.value);

	}

}
