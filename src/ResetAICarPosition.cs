/*
 * Handles trigger entry by AI-tagged objects: one named "TargetAI" sends "gameOverMenu" to the
 * "stats" object, and one named "EnemyAICar" is moved 150 units along world Z and given the
 * playerRotation object's rotation.
 */
using UnityEngine;

public class ResetAICarPosition : MonoBehaviour {
    public GameObject playerRotation;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }


    private void OnTriggerEnter(Collider GO) {
        if (GO.gameObject.tag == "AI" && GO.gameObject.name == "TargetAI") {
            GameObject.Find("stats").SendMessage("gameOverMenu");
        }
        else if (GO.gameObject.tag == "AI" && GO.gameObject.name == "EnemyAICar") {
            // Only world Z changes, so a car at z 20 is placed at z 170 with its x and y kept.
            GO.gameObject.transform.position = new Vector3(GO.gameObject.transform.position.x, GO.gameObject.transform.position.y, GO.gameObject.transform.position.z + 150);
            // playerRotation must be assigned, since its transform supplies the new rotation.
            GO.gameObject.transform.rotation = playerRotation.transform.rotation;
        }
    }
}
