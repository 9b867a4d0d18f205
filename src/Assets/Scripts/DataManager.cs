using UnityEngine;

public class DataManager : MonoBehaviour
{

	public static DataManager instance;

	
	void Start ()
	{
		
		// Assigned in Start, so instance stays null during every Awake.
		instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
}
