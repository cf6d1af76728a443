using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelReloader : MonoBehaviour {
	public ScoreCounter scoreCounter;
	public GameController gc;
	public void LevelReload()
	{
		//reloads Level
		GameController.GAMEOVER=false;
		// Reloading the scene creates a new GameController; only the static fields and the music
		// object carry over.
		SceneManager.LoadScene ("Level");	
	}

	public void startHSCounter()
	{
		//starts the Highscrore counter on gameover screen
		scoreCounter.GUIButtonCountTo(GameController.Points);
	}
	public void startNewCoinsAnim()
	{
		//starts new coin countdown on game over screen
		gc.StartNewCoinAnim();
	}
}
