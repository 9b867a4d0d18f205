/*
 * Counts flips by adding up the change in z angle each frame while the game is in Gameplay, and
 * scores 100 for each full turn. Holding the left or right button turns the body by rotationSpeed
 * degrees per frame. A trampoline hit within 50 degrees of upright plays the jump sound; any other
 * angle fails the level.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{
	public float rotationSpeed = 2;
	
	public	int	count;
	
	public 	int 	score;
	public 	int 	highestScore;
	public  int	total_FrontFlips;
	public  int	total_BackFlips;
	
	
	public static PlayerController instance;

	private float flips;
	private float deltaRotation;
	public  float currentRotation;
	public  float WindupRotation;

	public	bool	isDown_Right;
	public	bool	isDown_Left;
	
	

	private bool isExecuteOnce;

	void Start ()
	{
		
		instance = this;
		
		
		
	}
	

	void Update ()
	{
		
		if(GameManager.instance.gameState != GameManager.GameState.Gameplay)
			return;
		
		// A positive value means z fell since the last frame, which is what holding right does, so
		// right-turn flips count as front flips.
		deltaRotation = currentRotation - transform.eulerAngles.z;  // this is what u need to track flips....
		currentRotation = transform.eulerAngles.z;

		// Unwraps the jump across 0/360, for example a previous angle of 5 and a current angle of
		// 355 give -350, which becomes +10.
		if (deltaRotation >= 300)
			deltaRotation -= 360;

		if (deltaRotation <= -300)
			deltaRotation += 360;

		WindupRotation += deltaRotation;
		flips = WindupRotation / 360;

		// The cast truncates toward zero, so 359 degrees gives 0 and a flip counts only at a full
		// 360 or -360.
		int val = (int)flips;

		if (val >= 1)
		{
			if(isExecuteOnce == false)
			{
				isExecuteOnce = true;
				
				flips = 0;
				
				WindupRotation = 0;
				
				
				total_FrontFlips += 1;
				
				score += 100;
				
				GUIManager.instance.text_Score_Gameplay.text = ""+score;
				GUIManager.instance.text_FrontFlip_Gameplay.text = ""+total_FrontFlips;
				
			}
			
			isExecuteOnce = false;
			
		}
		else if (val <= -1)
		{
			if(isExecuteOnce == false)
			{
				isExecuteOnce = true;
				
				flips = 0;
				
				WindupRotation = 0;
				
				
				total_BackFlips += 1;
				
				
				score += 100;
				
				GUIManager.instance.text_Score_Gameplay.text = ""+score;
				GUIManager.instance.text_BackFlip_Gameplay.text = ""+total_BackFlips;
				
				
			}
			
			isExecuteOnce = false;
			
			
			
		}
		

		Vector3 rotation = transform.eulerAngles;
		
		
		if (isDown_Left == true)
		{
			rotation.z += rotationSpeed;
			GetComponent<Animator>().SetInteger("State",1);
			
		}
		else if (isDown_Right == true)
		{
			rotation.z -= rotationSpeed;
			GetComponent<Animator>().SetInteger("State",1);
			
			
		}
		
		else
		{
			GetComponent<Animator>().SetInteger("State",0);
			
		}
			

		
		
		

		
		transform.eulerAngles = rotation;
		
	}
	
	

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.CompareTag("Trampoline")) //it means that it hit the trampoline properly....
		{
			
			other.gameObject.GetComponent<Animator>().SetInteger("State",1);
			
			
			
			if((transform.eulerAngles.z >= 0) && (transform.eulerAngles.z < 50))
			{
				SoundManager.instance.Sound_Jump();
				
				return;
				
			}
			else if((transform.eulerAngles.z > 310) && ((transform.eulerAngles.z < 360)))
			{
				SoundManager.instance.Sound_Jump();
				
				return;
			}
			
			// that is body is somehow touching the trampoline
			count++;
			
			Debug.Log("Over");
			
			GetComponent<Rigidbody2D>().Sleep();
			
			// The state changes at once, so Update stops turning and counting during the
			// one-second delay before the failure panel appears.
			GameManager.instance.gameState = GameManager.GameState.LevelFailed;
			
			Invoke("Display_LevelFailed",1);
			
		}
	}
	
	void Display_LevelFailed()
	{
		GUIManager.instance.Display_LevelFailed();
	}
	
	
	
}
