/*
 * Load builds the game for the stub engine: a managers object holding the sound, game, data and
 * GUI scripts, a hidden player, a trampoline, and one object for each Text or UI-named public
 * field of GUIManager. It then runs one frame, so Start has run on the active components before
 * the scene is returned. Land plays the part of the collision that physics would report.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Does the Unity scene's part: builds the game's objects and sets the scripts' fields as the scene would.
public class Scene
{
	public GameObject managers, player, trampoline;
	public GUIManager gui;
	public List<GameObject> panels = new List<GameObject>();

	public static Scene Load()
	{
		Scene scene = new Scene();
		GameObject managers = scene.managers = new GameObject("Managers");
		// AddComponent runs SoundManager's Awake at once, so Awake sees these three sources still
		// unset.
		SoundManager sound = managers.AddComponent<SoundManager>();
		sound.audioSource_1 = managers.AddComponent<AudioSource>();
		sound.audioSource_2 = managers.AddComponent<AudioSource>();
		sound.audioSource_3 = managers.AddComponent<AudioSource>();
		managers.AddComponent<GameManager>();
		managers.AddComponent<DataManager>();
		GUIManager gui = scene.gui = managers.AddComponent<GUIManager>();

		GameObject player = scene.player = gui.player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<PlayerController>();
		// Hidden after its components are added: their Awake has run, but FrameLoop gives them no
		// Start or Update until the player is shown.
		player.SetActive(false);
		scene.trampoline = new GameObject("Trampoline") { tag = "Trampoline" };
		scene.trampoline.AddComponent<Animator>();
		scene.trampoline.AddComponent<Event_Trampoline>();
		gui.Spawnpoint_Player = new GameObject("Spawnpoint_Player");
		gui.Spawnpoint_Player.transform.position = new Vector3 { y = 4 };

		// The panels and texts, each on an object named after its field.
		foreach (FieldInfo field in typeof(GUIManager).GetFields())
		{
			if (field.FieldType == typeof(Text))
				field.SetValue(gui, new GameObject(field.Name).AddComponent<Text>());
			else if (field.Name.StartsWith("UI"))
			{
				GameObject panel = new GameObject(field.Name);
				// So the first frame shows UIHomeScreen alone.
				panel.SetActive(field.Name == "UIHomeScreen");
				field.SetValue(gui, panel);
				scene.panels.Add(panel);
			}
		}
		gui.sound_button = new GameObject("Sound_Button").AddComponent<Button>();
		Text label = new GameObject("Sound_Label").AddComponent<Text>();
		label.text = "Sound on";
		// As a child of the button, the label is what GetComponentInChildren on the button finds.
		label.transform.SetParent(gui.sound_button.transform);

		FrameLoop.Run();
		return scene;
	}

	// What Unity's physics sends when the awake player comes down on the trampoline.
	public void Land()
	{
		// While the body sleeps, the landing is dropped.
		if (!player.GetComponent<Rigidbody2D>().IsSleeping())
			player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = trampoline });
	}
}
