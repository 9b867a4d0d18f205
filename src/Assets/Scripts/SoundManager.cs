/*
 * Keeps one instance across scene loads and destroys any duplicate. Each clip reads the "Sound"
 * pref when it is called: 0 plays the source, and any other value stops it.
 */
using UnityEngine;


public class SoundManager : MonoBehaviour
{
	

	public AudioSource audioSource_1;
	public AudioSource audioSource_2;
	public AudioSource audioSource_3;
	
	
	public static SoundManager instance;
	
	
	void Awake()
	{
		if(instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		

		}
		else if(instance != this)
		{
			Destroy(this.gameObject);
		}
		
		
		
		
		
	}
	
	public void Sound_Button()
	{
		int soundValue = PlayerPrefs.GetInt("Sound");
		
		if(soundValue == 0)
		{
		audioSource_2.Play();
		}
		else
		{
			audioSource_2.Stop();
		}
	}
	
	public void Sound_Jump()
	{
		int soundValue = PlayerPrefs.GetInt("Sound");
		
		if(soundValue == 0)
		{
		audioSource_3.Play();
		}
		else
		{
			audioSource_3.Stop();
		}
		
	}
}
