/*
 * Maps the integer codes 1 to 4 onto the static GameController.GameState.
 */
using UnityEngine;

public class GameStateHelper : MonoBehaviour {

	public void SetGameState(int i)
	{
		// Any other value leaves the state unchanged.
		switch(i)
		{
			case 1:
				GameController.GameState = GameController.GameStates.StartMenu;
				break;
			case 2:
				GameController.GameState = GameController.GameStates.TabToStart;
				break;
			case 3:
				GameController.GameState = GameController.GameStates.Ingame;
				break;
			case 4:
				GameController.GameState = GameController.GameStates.GameOverMenu;
				break;
		}
	}

}
