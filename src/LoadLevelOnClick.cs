using UnityEngine;

public class LoadLevelOnClick : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown (0)) {
			
			// Calls LoadNextLevel on every script on this GameObject that defines it.
			gameObject.SendMessage ("LoadNextLevel", "GamePlay");
			
		}
	}
}
