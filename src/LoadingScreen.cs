using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LoadingScreen : MonoBehaviour {

    // member variables
    private AsyncOperation sceneLoadingOperation;

    public Slider missionLoadingProgressBar;
    public Button PlayButton;
    public Text loading_text;

    // starts coroutine
    void OnEnable(){
        // play button
        PlayButton.interactable = false;

        // The play button stays disabled until Update sees progress reach 0.9.
        StartCoroutine(LoadLevelAsync());
    }

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        // The coroutine waits a frame before creating the operation, so Update must skip until it
        // exists.
        if (sceneLoadingOperation == null)
            return;

        // Check if scene loading is complete
        // Note that the scene loading is done in a separate thread and it's marked done when the scene is completely loaded
        // To give the player a chance to play, asynchronous scene loading is not activated, even though scene has been loaded 90%
        // Instead the player has to push a button
        if (sceneLoadingOperation.progress >= 0.9f){
            // fill up the progress bar
            missionLoadingProgressBar.value = 1;

            // enable play button
            PlayButton.interactable = true;

            // change text
            loading_text.text = "Play...";
        }else{
            // While activation is held back, progress stops at 0.9, so this branch never fills the
            // bar.
            missionLoadingProgressBar.value = sceneLoadingOperation.progress;
        }
    }

    IEnumerator LoadLevelAsync(){
        // wait a frame to allow progress bar drawn on GUI
        yield return new WaitForSeconds(0f);

        // Load scene asynchronously
        // Note that scene name "Gameplay" must be added to the build list
        sceneLoadingOperation = Application.LoadLevelAsync("Gameplay");

        // Don't allow scene activation right after scene loading is complete
        // Let player decides this
        sceneLoadingOperation.allowSceneActivation = false;

        // wait until the scene is completely loaded
        while (!sceneLoadingOperation.isDone || sceneLoadingOperation.progress < 0.9f){
            // Resumes next frame.
            yield return 0;
        }
    }

    // function invoked when buttons are pressed
    public void ButtonPress(string btn_text){
        // Only the exact lowercase "play" does anything.
        if (btn_text == "play"){
            // Lets Unity finish activating and switch to the loaded scene.
            sceneLoadingOperation.allowSceneActivation = true;
        }
    }
    
}
