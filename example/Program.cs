/*
 * Runs the game from the console on the stub engine: each input line becomes one command, after
 * which one frame runs and a status line sums up the panels, texts, angle, trampoline and sounds.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Does Unity's part: loads the scene, then takes a command a line, runs a frame and prints the screen.
Scene scene = Scene.Load();
GUIManager gui = scene.gui;
// Starting empty lets the first pass run a frame and print the state before any input is read.
string line = "";
do
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// wait 0.5 runs round(0.5 × 60) = 30 frames, then the usual one more; a number that doesn't
	// parse falls through and is sent as a message, which no component has a method for.
	if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], CultureInfo.InvariantCulture, out float seconds))
		FrameLoop.Run((int)Math.Round(seconds * FrameLoop.FramesPerSecond));
	else if (line == "land")
		scene.Land();
	else if (line != "")
		(line == "EventTrampoline" ? scene.trampoline : scene.managers).SendMessage(line);
	FrameLoop.Run();
	Console.WriteLine(GameManager.instance.gameState + " | " + string.Join(" ", scene.panels.Where(panel => panel.activeSelf).Select(panel => panel.name))
		+ " | score/front/back " + gui.text_Score_Gameplay.text + "/" + gui.text_FrontFlip_Gameplay.text + "/" + gui.text_BackFlip_Gameplay.text
		+ " | failed " + gui.text_Score_LevelFailed.text + "/" + gui.text_FrontFlip_LevelFailed.text + "/" + gui.text_BackFlip_LevelFailed.text
		+ " | hints " + (gui.text_Left_Gameplay.gameObject.activeSelf ? "shown" : "hidden")
		+ " | angle " + scene.player.transform.eulerAngles.z + " | " + gui.sound_button.GetComponentInChildren<Text>().text
		+ " | trampoline State " + scene.trampoline.GetComponent<Animator>().GetInteger("State")
		+ " | sounds: button " + SoundManager.instance.audioSource_2.isPlaying + ", jump " + SoundManager.instance.audioSource_3.isPlaying);
}
while ((line = Console.ReadLine()?.Trim()) != null);
