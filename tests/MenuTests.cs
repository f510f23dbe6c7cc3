/*
 * Builds the menu and each scene controller, runs one Host.Frame so Start runs, then calls button
 * methods and presses keys. It checks what reaches the engine: the analytics event as the first
 * log line, the objects shown, Application.loadedLevel, and the OpenURL, LoadLevel and Quit lines.
 * GameManager.Instance is one static object that Host.Clear does not reset. The mute flag
 * therefore carries over a Clear, and tests that read characterID set it before building the
 * scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	static MainMenu StartMenu()
	{
		var menu = Script<MainMenu>(0, 0, "Logo", "ExitMenu");
		menu.BgSound.AddComponent<AudioSource>();
		Host.Frame();
		return menu;
	}

	static void Muted(MainMenu menu, bool muted)
	{
		// Muted means SoundOffButton shown, MusicButton hidden and BgSound's AudioSource muted;
		// unmuted is the reverse of all three.
		Assert.Equal(muted, menu.SoundOffButton.activeSelf);
		Assert.Equal(!muted, menu.MusicButton.activeSelf);
		Assert.Equal(muted, menu.BgSound.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void MainMenuMirrorsMuteShowsLogoAfterSlideAndAnswersButtonsAndEscape()
	{
		var menu = StartMenu();
		Assert.Equal("Event MainMenu", Host.Log[0]);
		Muted(menu, false);
		// Run(0.9f) is 58 frames (0.906 s) and Run(0.2f) 13 more, 71 in all (1.109 s). The logo
		// appears between the two runs.
		Host.Run(0.9f);
		Assert.False(menu.Logo.activeSelf);
		Host.Run(0.2f);
		Assert.True(menu.Logo.activeSelf);
		Assert.Equal(1.09f, menu.Electrode.transform.position.x);

		menu.Soundoff();
		Muted(menu, true);
		// The second menu is built from nothing, so its muted state can only come from the flag
		// kept in GameManager.
		Host.Clear();
		menu = StartMenu();
		Muted(menu, true);
		menu.SoundOn();
		Muted(menu, false);
		Assert.False(GameManager.Instance.isMute);

		// Each PressKey runs one frame with the key down. Escape toggles ExitMenu, and the third
		// press opens it again so that ExitPanel can be seen closing it.
		Host.PressKey(KeyCode.Escape);
		Assert.True(menu.ExitMenu.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Assert.False(menu.ExitMenu.activeSelf);
		Host.PressKey(KeyCode.Escape);
		menu.ExitPanel();
		Assert.False(menu.ExitMenu.activeSelf);

		menu.RateUs();
		menu.MoreFun();
		menu.OpenFB();
		menu.Exit();
		menu.LevelSelection();
		// Skip(1) drops the MainMenu event and the filter drops Debug.Log lines. That leaves the
		// five outward actions in call order.
		Assert.Equal(new[] { "OpenURL " + DMAD.Instance.ShowRateUs(), "OpenURL " + DMAD.Instance.ShowMoreFun(),
			"OpenURL https://www.facebook.com/examplestudio", "Quit", "LoadLevel 1" }, Host.Log.Where(l => !l.StartsWith("Debug")).Skip(1));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CharacterSelectionStoresTheButtonsIndexAndMovesTheCharacters()
	{
		var select = Script<CharacterSelection>(0, 0, "lodingImage");
		var characters = Kids(select.Characters, 3);
		Host.Frame();
		Assert.Equal("Event CharacterSelection", Host.Log[0]);
		Assert.True(select.lodingImage.activeSelf);

		// A bare object named "2", passed as the clicked button, gives characterID 2.
		select.onButtonClick(new GameObject("2"));
		Host.Run(0.5f);
		Assert.Equal(2, GameManager.Instance.characterID);
		Assert.Equal(new[] { -6f, -6f, -0.74f }, characters.Select(c => c.transform.position.x));
		Assert.Equal(2.52f, select.Next.transform.position.x);

		// Starting from level 1, Next loads 2 and Back then loads 1.
		Host.SetLevel(1);
		select.onNextClick();
		Assert.Equal(2, Application.loadedLevel);
		select.onBackClick();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SplashStoryShowsTheChosenCharacterAndChainsLightGlassAndNext()
	{
		GameManager.Instance.characterID = 1;
		var story = Script<SplashStory>();
		var characters = Kids(story.Characters, 2, false);
		var light = Kids(story.Light, 1, false)[0];
		var heart = Kids(story.Glass, 1)[0].AddComponent<Animator>();
		heart.enabled = false;
		Host.Frame();
		Assert.Equal("Event SplashStory", Host.Log[0]);
		Assert.Equal(new[] { false, true }, characters.Select(c => c.activeSelf));

		Host.Run(0.5f);
		Assert.Equal(1.99f, story.Doctor.transform.position.x);
		Assert.Equal(-3.36f, story.Light.transform.position.x);
		Assert.True(light.activeSelf);
		Assert.Equal(0f, story.Glass.transform.position.x);
		Host.Run(0.5f);
		Assert.Equal(-2.7f, story.Glass.transform.position.x);
		Assert.True(heart.enabled);
		Host.Run(0.5f);
		Assert.Equal(2.55f, story.Next.transform.position.x);

		story.NextButton();
		Assert.Equal(3, Application.loadedLevel);
		story.BackButton();
		Assert.Equal(1, Application.loadedLevel);
		Host.SetLevel(2);
		Host.PressKey(KeyCode.Escape);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void CheckUpSceneLocksTheMasksAndShowsTheChosenCharacterHappy()
	{
		GameManager.Instance.characterID = 1;
		var checkUp = Script<CheckUpScript>(0, 0, "Loading");
		var masks = Kids(checkUp.Masks, 2);
		var characters = Kids(checkUp.Chracters, 2, false);
		var faces = Kids(checkUp.HappyFace, 2, false);
		// Before the first frame a mask takes a press; after Start neither does. Host.Press
		// refuses only an inactive object or one without an enabled BoxCollider.
		Assert.True(Host.Press(masks[0]));
		Host.Frame();
		Assert.False(Host.Press(masks[0]));
		Assert.False(Host.Press(masks[1]));
		Assert.Equal("Event CheckUpScene", Host.Log[0]);
		Assert.True(checkUp.Loading.activeSelf);
		Assert.Equal(new[] { false, true, false, true }, characters.Concat(faces).Select(c => c.activeSelf));

		Host.SetLevel(4);
		checkUp.onNextClick();
		Assert.Equal(5, Application.loadedLevel);
		checkUp.onBackClick();
		Assert.Equal(4, Application.loadedLevel);
	}

	/// <summary>
	/// Each call begins with Host.Clear and level 10, so onNextClick must give 11 and onBackClick
	/// 11 plus the scene's own step back.
	/// </summary>
	static void Controller<T>(string scene, int back) where T : MonoBehaviour, new()
	{
		Host.Clear();
		Host.SetLevel(10);
		var controller = Script<T>(0, 0, "Loading");
		if (controller is HeartScene heart) {
			heart.dirtSource = heart.GetComponent<AudioSource>();
			heart.dirtSounds = new[] { new AudioClip { name = "dirt0" }, new AudioClip { name = "dirt1" } };
		}
		Host.Frame();
		Assert.Equal("Event " + scene, Host.Log[0]);
		// GetField finds only a public field. A controller with a Loading field must leave that
		// object active after Start, since Find sees only active objects.
		Assert.Equal(typeof(T).GetField("Loading") != null, GameObject.Find("Loading") != null);
		((dynamic)controller).onNextClick();
		Assert.Equal(11, Application.loadedLevel);
		((dynamic)controller).onBackClick();
		Assert.Equal(11 + back, Application.loadedLevel);
	}

	[Fact]
	public void SceneControllersLogTheirEventAndStepThroughTheBuildOrder()
	{
		Controller<ECGscene>("ECGCheckUpScene", -2);
		Controller<Microscope>("MicroscopeScene", -1);
		Controller<OperationScript>("OperationScene", -1);
		Controller<Pacemaker>("PacemakerScene", -3);
		Controller<SkinCutting>("SkinCuttingScene", -1);
		Controller<HeartScene>("HeartCleaningScene", -1);
		// Host.Clear ran at the start of each Controller call, so only HeartScene's objects
		// remain. In 2.5 s (160 frames) it plays three one-shots, each dirt0 or dirt1.
		Host.Run(2.5f);
		var plays = Host.Log.Where(l => l.Contains("PlayOneShot")).ToList();
		Assert.Equal(3, plays.Count);
		Assert.All(plays, p => Assert.Matches("HeartScene: PlayOneShot dirt[01]$", p));
	}

	[Fact]
	public void LastSceneShowsTheCharacterAndHandlesThePopupAndLinks()
	{
		GameManager.Instance.characterID = 1;
		var last = Script<LastScene>(0, 0, "popup", "Loading");
		var characters = Kids(last.characters, 2, false);
		Host.Frame();
		Assert.Equal(new[] { false, true }, characters.Select(c => c.activeSelf));
		Assert.Equal("Event HappyFaceScene", Host.Log[0]);
		Assert.True(last.Loading.activeSelf);

		last.NextPatient();
		Assert.True(last.popup.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Assert.False(last.popup.activeSelf);

		last.onYesClick();
		last.Home();
		last.RateUs();
		last.MoreFun();
		// onYesClick and Home load by scene name, so they show up as names in the log.
		Assert.Equal(new[] { "LoadLevel CharactersSelection", "LoadLevel MainMenu", "OpenURL " + DMAD.Instance.ShowRateUs(),
			"OpenURL " + DMAD.Instance.ShowMoreFun() }, Host.Log.Where(l => !l.StartsWith("Debug")).Skip(1));
	}
}
