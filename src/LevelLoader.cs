using UnityEngine;

public class LevelLoader : MonoBehaviour {

	// btn and LoadLevelOnClick call this by name through SendMessage on the "Loading" object.
	public void LoadNextLevel (string levelName) {
		Application.LoadLevel (levelName);
	}
}
