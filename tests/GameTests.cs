/*
 * Each test gets a fresh GameTests, so the constructor's cleared PlayerPrefs file and newly loaded
 * scene keep the cases apart. Press sends a button's message to the managers and then runs frames.
 * The frame counts follow timings the tests pin down, such as a tilt of 2 degrees a frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the tests share the engine, so they run one at a time.
public class GameTests
{
	Scene scene;
	GUIManager gui;
	PlayerController player;

	public GameTests()
	{
		// Without this, a best score or night mode saved by an earlier test would be loaded.
		PlayerPrefs.DeleteAll();
		scene = Load();
		gui = scene.gui;
		player = scene.player.GetComponent<PlayerController>();
	}

	static Scene Load()
	{
		FrameLoop.Reset();
		// Cleared so the new scene's SoundManager becomes the instance instead of being treated as
		// a second one.
		SoundManager.instance = null;
		return Scene.Load();
	}

	void Press(string button, int frames = 1)
	{
		scene.managers.SendMessage(button);
		FrameLoop.Run(frames);
	}

	void AssertShown(GameObject panel)
	{
		foreach (GameObject each in scene.panels)
			Assert.Equal(each == panel, each.activeSelf);
	}

	float Angle()
	{
		return scene.player.transform.eulerAngles.z;
	}

	[Theory]
	[InlineData("Button_Play_HomeScreen")]
	[InlineData("Button_Play_Options")]
	[InlineData("Restart")]
	public void PlayStartsAFreshRunAtTheSpawnPoint(string button)
	{
		scene.player.transform.eulerAngles = new Vector3 { z = 90 };
		player.score = 300;
		// 119 frames leave the hint still up; the frame run below, the 120th, hides it.
		Press(button, 119);

		AssertShown(gui.UIGameplay);
		Assert.True(scene.player.activeSelf);
		Assert.Equal(4, scene.player.transform.position.y);
		Assert.Equal(0, Angle());
		Assert.Equal("000", gui.text_Score_Gameplay.text + gui.text_FrontFlip_Gameplay.text + gui.text_BackFlip_Gameplay.text);
		Assert.True(gui.text_Left_Gameplay.gameObject.activeSelf);
		FrameLoop.Run();
		Assert.False(gui.text_Left_Gameplay.gameObject.activeSelf || gui.text_Right_Gameplay.gameObject.activeSelf);
	}

	[Fact]
	public void TiltTurnsThePlayerWhileAButtonIsHeld()
	{
		Animator animator = scene.player.GetComponent<Animator>();
		Press("Button_Play_HomeScreen");
		Press("Button_Left_Down");
		// One frame of Left_Down turns +2 degrees; two frames of Right_Down then give 2 − 4 = −2,
		// reported wrapped as 358.
		Assert.Equal(2, Angle());
		Assert.Equal(1, animator.GetInteger("State"));
		Press("Button_Left_Up");
		Press("Button_Right_Down", 2);
		Assert.Equal(358, Angle());
		Press("Button_Right_Up");
		Assert.Equal(0, animator.GetInteger("State"));
	}

	[Theory]
	[InlineData("Button_Left_Down", 0, 1)]
	[InlineData("Button_Right_Down", 1, 0)]
	public void AFullTurnCountsAFlip(string button, int frontFlips, int backFlips)
	{
		Press("Button_Play_HomeScreen");
		// 180 × 2 = 360 degrees: the turn is complete, but it is only counted on the next frame.
		Press(button, 180);
		Assert.Equal(0, player.score);
		FrameLoop.Run();
		Assert.Equal(frontFlips, player.total_FrontFlips);
		Assert.Equal(backFlips, player.total_BackFlips);
		Assert.Equal("100", gui.text_Score_Gameplay.text);
		Assert.Equal(frontFlips + "" + backFlips, gui.text_FrontFlip_Gameplay.text + gui.text_BackFlip_Gameplay.text);
	}

	[Fact]
	public void AfterRestartTheFirstFlipNeedsAFullTurn()
	{
		Press("Button_Play_HomeScreen");
		scene.player.transform.eulerAngles = new Vector3 { z = 120 };
		FrameLoop.Run();
		Press("Restart");
		Press("Button_Right_Down", 180);
		Assert.Equal(0, player.total_FrontFlips);
	}

	/// <summary>
	/// 49 and 311 pass while 50 and 310 fail, so the limit for an upright landing lies between 49
	/// and 50 degrees on each side of 0.
	/// </summary>
	[Theory]
	[InlineData(49, true)]
	[InlineData(311, true)]
	[InlineData(50, false)]
	[InlineData(310, false)]
	public void OnlyAnUprightLandingGoesOn(float angle, bool upright)
	{
		Press("Button_Play_HomeScreen");
		// 181 frames make a full turn plus the frame that counts it, so a failed landing shows
		// score 100 with 0 front and 1 back flips.
		Press("Button_Left_Down", 181);
		scene.player.transform.eulerAngles = new Vector3 { z = angle };
		scene.Land();

		Assert.Equal(1, scene.trampoline.GetComponent<Animator>().GetInteger("State"));
		Assert.Equal(upright, SoundManager.instance.audioSource_3.isPlaying);
		Assert.Equal(!upright, scene.player.GetComponent<Rigidbody2D>().IsSleeping());
		Assert.Equal(upright, GameManager.instance.gameState == GameManager.GameState.Gameplay);
		// The failure panel comes 60 frames after the landing: still gameplay after 59,
		// LevelFailed on the 60th.
		FrameLoop.Run(59);
		AssertShown(gui.UIGameplay);
		FrameLoop.Run();
		AssertShown(upright ? gui.UIGameplay : gui.UILevelFailed);
		if (!upright)
			Assert.Equal("100 0 1", gui.text_Score_LevelFailed.text + " " + gui.text_FrontFlip_LevelFailed.text + " " + gui.text_BackFlip_LevelFailed.text);
	}

	[Fact]
	public void TheBestScoreAndNightModeLastToTheNextRun()
	{
		Press("Button_Play_HomeScreen");
		// 226 frames are 452 degrees: one back flip, then a landing at 92 degrees that fails.
		Press("Button_Left_Down", 226);
		scene.Land();
		FrameLoop.Run(60);
		Press("Restart");
		scene.player.transform.eulerAngles = new Vector3 { z = 90 };
		scene.Land();
		Press("Button_Night_Mode", 60);
		// Reloading keeps the PlayerPrefs file, so the best score of 100 and night mode come back
		// from it.
		gui = Load().gui;
		Assert.Equal(100, gui.highest_Score);
		Assert.Equal(1, gui.night_val);
	}

	[Fact]
	public void TheTrampolineEventEndsItsBounce()
	{
		Press("Button_Play_HomeScreen");
		scene.Land();
		scene.trampoline.SendMessage("EventTrampoline");
		Assert.Equal(0, scene.trampoline.GetComponent<Animator>().GetInteger("State"));
	}

	[Fact]
	public void TheSoundButtonTurnsSoundOffAndSavesIt()
	{
		Text label = gui.sound_button.GetComponentInChildren<Text>();
		label.text = "";
		Press("Display_GameMenu");
		AssertShown(gui.UIGameMenu);
		Assert.Equal("Sound on", label.text);
		Press("Button_Sound");
		Assert.True(AudioListener.pause);
		label.text = "";
		Press("Display_GameMenu");
		Assert.Equal("Sound off", label.text);

		Press("Button_Play_Options");
		scene.Land();
		Assert.False(SoundManager.instance.audioSource_2.isPlaying || SoundManager.instance.audioSource_3.isPlaying);
		Press("Button_Sound");
		Assert.False(AudioListener.pause);
		Press("Restart");
		Assert.True(SoundManager.instance.audioSource_2.isPlaying);
	}

	[Fact]
	public void PauseAndHomeShowTheirPanelAlone()
	{
		Press("Button_Play_HomeScreen");
		Press("Display_PauseScreen");
		scene.player.transform.eulerAngles = new Vector3 { z = 90 };
		scene.Land();
		Press("Button_Left_Down", 60);
		// While paused, the player neither turns nor fails: the angle stays at 90 and no failure
		// panel appears after 60 frames.
		Assert.Equal(90, Angle());
		AssertShown(gui.UIPauseScreen);
		Press("Display_HomeScreen");
		AssertShown(gui.UIHomeScreen);
		Assert.Equal(GameManager.GameState.HomeScreen, GameManager.instance.gameState);
		Assert.False(scene.player.activeSelf);
	}

	[Fact]
	public void ASecondSoundManagerIsDestroyed()
	{
		SoundManager first = SoundManager.instance;
		GameObject second = new GameObject();
		second.AddComponent<SoundManager>();
		// False here means the whole object was destroyed, not only the component.
		Assert.False(second);
		Assert.Same(first, SoundManager.instance);
	}
}
