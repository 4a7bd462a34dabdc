using UnityEngine;

public class GamePlayController : MonoBehaviour {

    public GameObject gameOverPanel;//The panel to appear when the game is over

    public UILabel TotalCarsKilled;//label displaying how may cars has been killed by AI
    public UILabel BestKills;//label displaying the high kills ever

    enum gameStatus
    {
        CollideWithAI,
        KilledAiCar,
        targetCarLost,
        RunningGame
    }


    gameStatus ourStatus;
    /// <summary>
    /// Stays true after the first game-over frame, so the panel and the label are set only once
    /// even though ourStatus never returns to RunningGame.
    /// </summary>
    bool GameOver;//we are gonna use this boolean variable to check if the game is already over or not 

    public GameObject AiCar;
    public GameObject OurCar;

	void Start ()
    {
        //Reset Everything
        GameOver = false;
        // The enum's default value is CollideWithAI, so without this reset the first Update would
        // treat the round as already lost.
        ourStatus = gameStatus.RunningGame;
    }

    void Update()
    {
        //If GameOver is false that means there is no gameover yet and we need to check once the game is over
        if (ourStatus != gameStatus.RunningGame && GameOver == false)
        {
            //So were gonna check if the ourStatus has a value other than the gameStatus.RunningGame which is the default value
            //Game Over
            GameOver = true;
            // Update keeps running at zero time scale, which is why the GameOver flag is needed.
            Time.timeScale = 0;//We want to pause the game

            TotalCarsKilled.text = "" + PlayerPrefs.GetInt("currKilled");
            BestKills.text = "" + PlayerPrefs.GetInt("bestKills");

            //Check all the reasons of game over
            if(ourStatus == gameStatus.CollideWithAI)
            {
            }
            else if (ourStatus == gameStatus.KilledAiCar)
            {
            }
            else if (ourStatus == gameStatus.targetCarLost)
            {
            }



            gameOverPanel.SetActive(true);//Make the game over panel appear

        }

    }


    //Functionality

    //The player hits the side of the AICar     
    void AICarCollide()
    {
        //Player Collides with AI then go ahead and change the ourStatus 
        ourStatus = gameStatus.CollideWithAI;
    }

    void KilledAICar()
    {
        ourStatus = gameStatus.KilledAiCar;
    }

    void TargetCarLost()
    {
        ourStatus = gameStatus.targetCarLost;
    }

    /// <summary>
    /// Keeps the AI car's x and y, puts it 100 units ahead on z and copies the player's rotation.
    /// For example, a player at z=20 sends it to z=120.
    /// </summary>
    void ResetCarAI()
    {
        //Method to reset the Car AI back to the parameters of the Car Player
        AiCar.transform.position = new Vector3(AiCar.transform.position.x, AiCar.transform.position.y, (OurCar.transform.position.z + 100));
        AiCar.transform.rotation = OurCar.transform.rotation;
        Debug.Log("repositioned!!");
    }
	
}
