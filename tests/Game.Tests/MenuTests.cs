/*
 * Drives the main menu as a player would, through its profile, play, options, sound, extras, link
 * and exit buttons, and checks what the engine and PlayerPrefs hold afterwards. Each test starts
 * blank or seeds slot 1 in PlayerPrefs, boots the menu with Menu.Start, then clicks menu buttons
 * through the main camera and window controls through the GUI camera. Two tests restart the game
 * midway by resetting the loop and the game statics while PlayerPrefs are kept, to check what a
 * later session reads back.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// A click on a window's control, on the GUI layer; the window's opening animation is let finish first.
	static void Press(string window, string control)
	{
		Seconds(0.5f);
		// Only the first child with the control's name is clicked, so a window holding several,
		// such as the Play window's three Checkbox keys, gets the first of them.
		foreach (Transform t in GameObject.Find(window).GetComponentsInChildren<Transform>())
			if (t.name == control) { Click(t.gameObject, GuiCamera); break; }
		Seconds(0.5f);
	}

	/// <summary>
	/// Answers the on-screen keyboard the menu opened last, as if the player typed the name and
	/// confirmed it; one frame lets the menu read it.
	/// </summary>
	static void Type(string name)
	{
		TouchScreenKeyboard.last.text = name;
		TouchScreenKeyboard.last.done = true;
		Frames(1);
	}

	[Fact]
	public void Profiles_CreateSelectDelete_AndARestartReadsWhatIsLeft()
	{
		Menu.Start();
		Assert.True(HOEngine.firstPlay);
		Assert.True(GameObject.Find("Window_FirstDialogue").activeSelf);
		// An 18-character name is stored cut to its first 15.
		Type("Massimiliano_Rossi");
		Press("Window_FirstDialogue", "Ok_button");
		Assert.Equal("Massimiliano_Ro", PlayerPrefs.GetString("profile01Name"));
		Assert.False(HOEngine.firstPlay);
		Assert.Null(GameObject.Find("Window_FirstDialogue"));

		// A second profile in slot 2, typed and sent with Return: an empty name becomes the default one.
		Click(Menu.main.bProfileList);
		Seconds(0.5f);
		// Taken before the press, because the profile window opened from this checkbox is later
		// checked to close back onto it.
		Vector3 opener = GameObject.Find("Checkbox2").transform.position;
		Press("Window_ProfileList", "Checkbox2");
		Assert.Equal(string.Empty, Menu.main.inputString);
		Type("");
		Input.TapKey(KeyCode.Return);
		Seconds(0.5f);
		Assert.Equal("BlackGuest", PlayerPrefs.GetString("profile02Name"));
		// Profiles are counted from 0, so slot 2 is profile 1.
		Assert.Equal(1, HOEngine.currentProfile);
		// The window shrinks back to the button it was opened from.
		Assert.False(Menu.main.wProfile.activeSelf);
		Assert.True(Vector3.Distance(Menu.main.wProfile.transform.localPosition, opener) < 0.1f);

		// Select the first profile, then delete it after confirming.
		Click(Menu.main.bProfileList);
		Press("Window_ProfileList", "Checkbox1");
		Assert.Equal(0, HOEngine.currentProfile);
		Assert.Equal("Massimiliano_Ro", Menu.main.profileText2.text);
		Press("Window_ProfileList", "DeleteProfile1_button");
		Press("Window_Confirm", "Ok_button");
		// Deleting the selected slot moves the selection to the slot left, and the deleted slot's
		// name is stored as the text null.
		Assert.Equal(1, HOEngine.currentProfile);
		Assert.Equal("null", PlayerPrefs.GetString("profile01Name"));

		// The game is started again: the engine reads the profile left.
		PlayerLoop.Reset();
		ResetGameStatics();
		Application.persistentDataPath = saveDir;
		Menu.Start();
		Assert.False(HOEngine.firstPlay);
		Assert.Equal(1, HOEngine.currentProfile);
		Assert.Equal("null", HOEngine.profileList[0].profileName);
		Assert.Equal("BlackGuest", HOEngine.profileList[1].profileName);
		Assert.Equal("BlackGuest", Menu.main.profileText2.text);
	}

	/// <summary>
	/// Seeds slot 1 before the engine boots; an act of null is a game not yet begun, which Play
	/// sends to the intro, while a named act is continued.
	/// </summary>
	static void Profile(string name, string act, string difficulty)
	{
		PlayerPrefs.SetInt("firstPlayMaster", 1);
		PlayerPrefs.SetString("profile01Name", name);
		PlayerPrefs.SetString("profile01Act", act);
		PlayerPrefs.SetString("profile01Difficulty", difficulty);
		PlayerPrefs.Save();
	}

	[Fact]
	public void Play_ANewGameOnHardStartsTheIntro_ASavedOneContinuesItsAct()
	{
		Profile("Anna", "null", "Easy");
		Menu.Start();
		Click(Menu.main.bPlay);
		// Opens the difficulty choice; the Hard checkbox is then found among the three of the same
		// name by its tag.
		Press("Window_Play", "Checkbox");
		foreach (Transform t in Menu.main.wPlay.GetComponentsInChildren<Transform>())
			if (t.tag == "Hard") Click(t.gameObject, GuiCamera);
		Assert.Equal(Difficulty.HARD, HOEngine.difficulty);
		Assert.Equal("Hard", PlayerPrefs.GetString("profile01Difficulty"));
		Assert.Equal(HOEngine._instance.HELPTIMER_HARD, HOEngine._instance.helpTimer);
		Press("Window_Play", "Ok_button");
		Assert.Equal("SHNO01_SCENE01", Application.loadedLevelName);

		// Anna's game was saved in ACT01 on Normal: Play continues it.
		PlayerLoop.Reset();
		ResetGameStatics();
		Application.persistentDataPath = saveDir;
		Profile("Anna", "ACT01", "Normal");
		Menu.Start();
		Assert.Equal("Continue game", GameObject.Find("Play_text").GetComponent<TextMesh>().text);
		Click(Menu.main.bPlay);
		Frames(1);
		Assert.Equal("ACT01", Application.loadedLevelName);
		Assert.Equal(Difficulty.NORMAL, HOEngine.difficulty);
		Assert.Equal(HOEngine.HINTTIMER_NORMAL, Interface._instance.currentHintRechargeTimer);
		Assert.Equal("AMCEN01N", LogicManager.currentEnvironmentName);
	}

	// Drags a slider's knob along its bar to a share of the bar's width (0 = left end, 1 = right end).
	static void Slide(GameObject knob, float share)
	{
		Bounds bar = knob.transform.parent.renderer.bounds;
		Point(knob, GuiCamera);
		Input.Press(0);
		Frames(1);
		// For share 0.5 the pointer lands at min.x plus half the width, the bar's middle; y stays
		// at the bar's centre, so only x moves.
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(bar.min.x + share * bar.size.x, bar.center.y, 0));
		Frames(2);
		Input.Release(0);
		Frames(1);
	}

	[Fact]
	public void Options_SlidersSetTheVolumesAndBrightness_MuteSilences()
	{
		Profile("Anna", "null", "Easy");
		Menu.Start();
		Seconds(2.5f);
		AudioSource music = GameObject.Find("SubMenu").audio;
		Assert.Equal(0.5f, music.volume, 3);
		Click(Menu.main.bOptions);
		Seconds(0.5f);
		AudioSource effects = GameObject.Find("MENU").audio;

		Slide(Menu.main.sliderBackground, 1f);
		Assert.Equal(1f, Ariel.GetVolume(Ariel.SoundType.BACK));
		Assert.Equal(1f, music.volume, 3);
		Slide(Menu.main.sliderSfx, 0f);
		Assert.Equal(0f, Ariel.GetVolume(Ariel.SoundType.SFX), 3);
		Assert.Equal(0f, effects.volume, 3);

		// Brightness follows the knob tagged Voice: at the left end the overlay burns, at the
		// right it overlays, and its colour stays at mid-grey both ways.
		GammaCorrection gamma = Camera.main.GetComponent<GammaCorrection>();
		Slide(Menu.main.sliderVoice, 0f);
		Assert.Equal(0f, HOEngine.gammaCorrection, 3);
		Assert.Equal(GammaCorrection.OverlayBlendMode.Burn, gamma.blendMode);
		Assert.Equal(0.5f, gamma.color.r, 3);
		Slide(Menu.main.sliderVoice, 1f);
		Assert.Equal(GammaCorrection.OverlayBlendMode.OverlayMode, gamma.blendMode);
		Assert.Equal(0.5f, gamma.color.r, 3);

		// The mute checkbox is clicked twice: the first click silences the music and shows its
		// mark, the second brings the music back to the volume it had, 1.
		foreach (Transform t in Menu.main.wOptions.GetComponentsInChildren<Transform>())
			if (t.tag == "Mute") { Click(t.gameObject, GuiCamera); break; }
		Assert.True(Ariel._mute);
		Assert.Equal(0f, music.volume);
		Assert.True(GameObject.Find("Checkbox_diamond_mute").renderer.enabled);
		foreach (Transform t in Menu.main.wOptions.GetComponentsInChildren<Transform>())
			if (t.tag == "Mute") { Click(t.gameObject, GuiCamera); break; }
		Assert.False(Ariel._mute);
		Assert.Equal(1f, music.volume, 3);

		// Reopened, the knobs show the stored values: pressing one without moving it reads back its value.
		Press("Window_Options", "Cancel_button");
		// These values are changed in code while the window is closed; the reads at the end show
		// that reopening places each knob from the stored value, so pressing it in place changes
		// nothing.
		Ariel.SetVolume(0.25f, Ariel.SoundType.SFX);
		HOEngine.gammaCorrection = 0.6f;
		Click(Menu.main.bOptions);
		Seconds(0.5f);
		Click(Menu.main.sliderBackground, GuiCamera);
		Click(Menu.main.sliderSfx, GuiCamera);
		Click(Menu.main.sliderVoice, GuiCamera);
		Assert.Equal(1f, Ariel.GetVolume(Ariel.SoundType.BACK), 3);
		Assert.Equal(0.25f, Ariel.GetVolume(Ariel.SoundType.SFX), 3);
		Assert.Equal(0.6f, HOEngine.gammaCorrection, 3);
	}

	[Fact]
	public void Sound_MusicEffectsAndVoicesPlayAtTheirVolumes_AndFade()
	{
		// Muted before any sound has played: the menu music starts silent.
		Ariel.SetMute(true);
		Profile("Anna", "null", "Easy");
		Menu.Start();
		Seconds(2.5f);
		Assert.Equal(0f, GameObject.Find("SubMenu").audio.volume);
		Ariel.SetMute(false);
		Ariel.SetVolume(0.5f, Ariel.SoundType.SFX);
		Ariel.SetVolume(0.8f, Ariel.SoundType.VOICE);

		Ariel.Play("ACT01", Ariel.SoundType.BACK, "Ariel", true, false);
		AudioSource music = GameObject.Find("Ariel").audio;
		Assert.True(music.isPlaying);
		Assert.True(music.loop);
		Assert.Equal("ACT01", music.clip.name);
		Assert.Equal(0.5f, music.volume, 3);

		Ariel.Play("oggettoPreso_sfx");
		AudioSource effects = GameObject.Find("OneshotSound").audio;
		Assert.Equal("oggettoPreso_sfx", effects.oneShots[0].name);
		Assert.Equal(0.5f, effects.volume, 3);

		// A voice line made while muted is silent, and plays at the voice volume once unmuted.
		Ariel.SetMute(true);
		Assert.Equal(1f, Ariel.PlayDialogue("AMCEN01N_DL01_01"));
		AudioSource voice = GameObject.Find("VoiceSound").audio;
		Assert.True(voice.isPlaying);
		Assert.Equal(0f, voice.volume);
		Ariel.SetMute(false);
		Assert.Equal(0.8f, voice.volume, 3);
		Seconds(1.1f);
		Assert.False(voice.isPlaying);

		// The fade takes everything down to silence in two seconds, and back up.
		Ariel.AudioFadeOff();
		// The fade is linear over two seconds: one second in, the music's 0.5 is down to 0.25, and
		// by 2.1 seconds it and the effects are at 0.
		Seconds(1f);
		Assert.Equal(0.25f, music.volume, 2);
		Seconds(1.1f);
		Assert.Equal(0f, music.volume);
		Assert.Equal(0f, effects.volume);
		// Fading in brings each source back to its own set volume: 0.5 for the music, 0.8 for the
		// voice.
		Ariel.AudioFadeIn();
		Seconds(2.1f);
		Assert.Equal(0.5f, music.volume, 3);
		Assert.Equal(0.8f, voice.volume, 3);
	}

	[Fact]
	public void Extras_UnlockedCutScenesReplay_LockedOnesDoNot_CreditsGoBackToTheExtras()
	{
		Profile("Anna", "null", "Easy");
		PlayerPrefs.SetString("CS02_unlocked", "true");
		Menu.Start();
		Click(Menu.main.bExtra);
		Seconds(0.5f);
		// Only CS02 is unlocked in PlayerPrefs, so CS01's icon is dimmed to half alpha with its
		// collider off, and a click on it leaves MENU loaded.
		Assert.False(GameObject.Find("CS01_icon").collider.enabled);
		Assert.Equal(0.5f, GameObject.Find("CS01_icon").GetComponent<tk2dSprite>().color.a);
		Assert.True(GameObject.Find("CS02_icon").collider.enabled);
		Click(GameObject.Find("CS01_icon"), GuiCamera);
		Assert.Equal("MENU", Application.loadedLevelName);

		// The credits play as an extra; Back returns to the menu, which opens the extras again.
		Press("Window_Extra", "CScredits_icon");
		Assert.Equal("CREDITS", Application.loadedLevelName);
		GameObject credits = GameObject.Find("Credits");
		Seconds(1f);
		Assert.True(credits.transform.position.y > 0.7f);
		Click(GameObject.Find("Back"));
		Assert.Equal("MENU", Application.loadedLevelName);
		// Leaving credits played as an extra clears the extra flag; a cut scene started from the
		// extras sets it again.
		Assert.False(HOEngine.isVideoExtra);
		Assert.True(Menu.main.wExtra.activeSelf);
		Press("Window_Extra", "CS02_icon");
		Assert.Equal("CS02", Application.loadedLevelName);
		Assert.True(HOEngine.isVideoExtra);
	}

	[Fact]
	public void Links_OpenOnlyWhenTheConfigAllowsThem_AndExitQuits()
	{
		Profile("Anna", "null", "Easy");
		Menu.Start();
		// The weblink flag is changed from code after boot and read at click time: off, the two
		// buttons open nothing; on, they open two URLs.
		HOEngine.enableWeblinks = false;
		Click(Menu.main.bFacebook);
		Click(Menu.main.bTwitter);
		Assert.Empty(Application.openedUrls);
		HOEngine.enableWeblinks = true;
		Click(Menu.main.bFacebook);
		Click(Menu.main.bTwitter);
		Assert.Equal(2, Application.openedUrls.Count);

		Click(Menu.main.bExit);
		// Exit asks first; only its OK requests the quit.
		Press("Window_Exit", "Ok_button");
		Assert.True(Application.quitRequested);
	}
}
