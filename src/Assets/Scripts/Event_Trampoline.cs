using UnityEngine;

public class Event_Trampoline : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		

	}

	public void EventTrampoline ()
	{
		Debug.Log("event trampoline");
		// Needs an Animator on this GameObject, or this call throws.
		GetComponent<Animator>().SetInteger("State",0);
	}



}
