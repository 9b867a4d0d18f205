/*
 * Drives the screen flow and the on-screen controls. Each Display_ method records a GameManager
 * state and shows one of five UI panels while hiding the rest; Display_Gameplay also resets the
 * player's pose, physics and flip counters. The arrow buttons' press and release handlers only set
 * hold flags that PlayerController reads every frame. High score, sound and night flags live in
 * PlayerPrefs: they are loaded at Start and saved on the night toggle and on level failure. Every
 * method assumes the GameManager, PlayerController and SoundManager instances are already set.
 */
using UnityEngine;
using UnityEngine.UI;


public class GUIManager : MonoBehaviour
{
	public 	GameObject 	player;
	
	public 	GameObject  Spawnpoint_Player;
	/// <summary>
	/// A value of 1 means audio is paused and 0 means it plays; it shares the "Sound" key that
	/// SoundManager reads before each clip.
	/// </summary>
	public	int	sound_val;
	public	int	night_val;
	
	public 	GameObject  UIHomeScreen, UIGameplay, UIGameMenu, UIPauseScreen, UILevelFailed;
	public 	Sprite		BG_Sprite;
	
	public 	Button	    sound_button;
	public	Text	    text_FrontFlip_Gameplay, text_BackFlip_Gameplay;
	public  Text	    text_FrontFlip_LevelFailed, text_BackFlip_LevelFailed;
	public	Text	    text_Left_Gameplay, text_Right_Gameplay;
	public	Text	    text_Score_Gameplay, text_Score_LevelFailed;
	
	
	public static GUIManager instance;
	public	int	 highest_Score;
	

	void Start ()
	{

		instance = this;
		LoadAllData();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void Button_Play_HomeScreen ()
	{
		
		SoundManager.instance.Sound_Button();
		Display_Gameplay();
	
	}
	
	public void Button_Play_Options ()
	{
		
		SoundManager.instance.Sound_Button();
		Display_Gameplay();
	
	}
	
	public void Button_Night_Mode ()
	{
		
		night_val = (night_val ==1)?0:1; 
		SaveAllData();
	
	}
	
	public void Button_Sound ()
	{
		
		// Example: from 0 the value becomes 1, the label reads "Sound off" and the AudioListener
		// is paused.
		sound_val = (sound_val ==1)?0:1; 
		string buttonText = sound_val == 1 ? "Sound off":"Sound on";
		sound_button.GetComponentInChildren<Text>().text = buttonText; 
		
		if(sound_val==0)
			AudioListener.pause = false;
		else
			AudioListener.pause = true;
			
		// Only the "Sound" key is written here; the score and night values are left as they are.
		PlayerPrefs.SetInt("Sound",sound_val);
	
	
	}
	
	public void Button_Left_Down ()
	{
		PlayerController.instance.isDown_Left = true;
	
	}
	
	public void Button_Left_Up ()
	{
		PlayerController.instance.isDown_Left = false;  
	
	}
	
	public void Button_Right_Down ()
	{
		PlayerController.instance.isDown_Right = true;  
	
	}
	
	public void Button_Right_Up ()
	{
		PlayerController.instance.isDown_Right = false;
	}
	
	public void Display_GameMenu ()
	{
		
		GameManager.instance.gameState = GameManager.GameState.GameMenu;
		
		UIHomeScreen.SetActive(false);
		UIGameplay.SetActive(false);
		UIPauseScreen.SetActive(false);
		UILevelFailed.SetActive(false);
		UIGameMenu.SetActive(true);
		
		// The label is rebuilt from the stored flag, so it shows the saved setting when the menu
		// opens.
		sound_val = PlayerPrefs.GetInt("Sound");
		string buttonText = sound_val == 1 ? "Sound off":"Sound on"; 
		
		sound_button.GetComponentInChildren<Text>().text = buttonText; 
	}
	
	public void Display_HomeScreen ()
	{
		SoundManager.instance.Sound_Button();
		
		GameManager.instance.gameState = GameManager.GameState.HomeScreen;
		
		UIHomeScreen.SetActive(true);
		UIGameplay.SetActive(false);
		UIPauseScreen.SetActive(false);
		UILevelFailed.SetActive(false);
		UIGameMenu.SetActive(false);
		
		player.SetActive(false);
		
	}
	
	
	
	public void Display_Gameplay ()
	{
		
		GameManager.instance.gameState = GameManager.GameState.Gameplay;
		
		UIHomeScreen.SetActive(false);
		UIGameplay.SetActive(true);
		UIPauseScreen.SetActive(false);
		UILevelFailed.SetActive(false);
		UIGameMenu.SetActive(false);
		
		
		player.SetActive(true);
		player.GetComponent<Animator>().SetInteger("State",0);
		player.GetComponent<PlayerController>().isDown_Left = false;
		player.GetComponent<PlayerController>().isDown_Right = false;
		
		
		// This undoes the Sleep applied on pause or on failure, so physics resumes from the spawn
		// point.
		player.GetComponent<Rigidbody2D>().WakeUp();
		player.transform.position = Spawnpoint_Player.transform.position;
		player.transform.rotation = Spawnpoint_Player.transform.rotation;
		
		player.GetComponent<PlayerController>().score = 0;
		player.GetComponent<PlayerController>().total_FrontFlips = 0;
		player.GetComponent<PlayerController>().total_BackFlips = 0;
		player.GetComponent<PlayerController>().WindupRotation = 0;
		// This is read after the spawn rotation has been applied, so the first delta in
		// PlayerController.Update is zero and the jump from the old angle is not counted as a
		// flip.
		player.GetComponent<PlayerController>().currentRotation = player.transform.eulerAngles.z;
		
		
		
		text_Score_Gameplay.text = "" + player.GetComponent<PlayerController>().score;
		text_FrontFlip_Gameplay.text = "" + player.GetComponent<PlayerController>().total_FrontFlips;
		text_BackFlip_Gameplay.text = "" + player.GetComponent<PlayerController>().total_BackFlips;
		
		
		text_Left_Gameplay.gameObject.SetActive(true);
		text_Right_Gameplay.gameObject.SetActive(true);
		
		// The hints are hidden after two seconds of scaled time; if Display_Gameplay runs again,
		// another hide is scheduled.
		Invoke("Disable_Left_Right_Text",2.0f);
		
	}
	
	void Disable_Left_Right_Text()
	{
		text_Left_Gameplay.gameObject.SetActive(false);
		text_Right_Gameplay.gameObject.SetActive(false);
	}
	
	public void Display_PauseScreen ()
	{
		
		GameManager.instance.gameState = GameManager.GameState.GamePauseScreen;
		
		UIHomeScreen.SetActive(false);
		UIGameplay.SetActive(false);
		UIPauseScreen.SetActive(true);
		UILevelFailed.SetActive(false);
		UIGameMenu.SetActive(false);
		// Sleeping the body holds the player in place while the pause panel is up.
		player.GetComponent<Rigidbody2D>().Sleep();
	}
	
	public void Display_LevelFailed ()
	{
		
		GameManager.instance.gameState = GameManager.GameState.LevelFailed;
		
		UIHomeScreen.SetActive(false);
		UIGameplay.SetActive(false);
		UIPauseScreen.SetActive(false);
		UILevelFailed.SetActive(true);
		UIGameMenu.SetActive(false);
		
		text_Score_LevelFailed.text = "" + PlayerController.instance.score;
		text_FrontFlip_LevelFailed.text = "" + PlayerController.instance.total_FrontFlips;
		text_BackFlip_LevelFailed.text = "" + PlayerController.instance.total_BackFlips;
		
		// The best score only grows; it is written to PlayerPrefs together with the sound and
		// night flags.
		if(PlayerController.instance.score > highest_Score)
			highest_Score = PlayerController.instance.score;
		SaveAllData();
	}
	
	
	public void Restart ()
	{
		SoundManager.instance.Sound_Button();
		Display_Gameplay();
	
	}


	
	public void SaveAllData ()
	{
		PlayerPrefs.SetInt("HighestScore",highest_Score);
		PlayerPrefs.SetInt("Sound",sound_val);
		PlayerPrefs.SetInt("Night",night_val);
	}
	
	public void LoadAllData ()
	{
		// GetInt returns 0 for a key that is missing, so a first run starts with a best score of
		// 0, sound on and night off.
		highest_Score = PlayerPrefs.GetInt("HighestScore");
		sound_val = PlayerPrefs.GetInt("Sound");
		night_val = PlayerPrefs.GetInt("Night");
	}
	
	

}
