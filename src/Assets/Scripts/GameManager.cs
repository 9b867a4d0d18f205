/*
 * Holds the current screen state, which GUIManager writes and PlayerController reads through the
 * static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		HomeScreen,
		GameMenu,
		Gameplay,
		GamePauseScreen,
		LevelFailed
		
	}
	
	public GameState gameState;
	
	public static GameManager instance;
	
	void Start ()
	{
		instance = this;
	}
	
	
	
}
