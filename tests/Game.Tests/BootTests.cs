/*
 * Checks the game's start-up paths through the GameTest harness: Boot.Run with a config file and
 * saved PlayerPrefs, the debug splash's language button, the OBB check and streaming splash
 * levels, and the components that fill text meshes with translations. Config writes a temporary
 * config file into saveDir and returns its path for Boot.Run. The other tests start at a named
 * level or spawn components directly. After a few frames they check what HOEngine,
 * TranslationManager and Application hold.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	string Config(params string[] lines)
	{
		string path = Path.Combine(saveDir, "config.txt");
		// The lines are written as given, so comments, blank lines and invalid values reach the
		// config reader unchanged.
		File.WriteAllLines(path, lines);
		return path;
	}

	[Fact]
	public void Boot_ReadsConfigProfilesAndUnlocks_ThenReachesTheMenuInTheConfiguredLanguage()
	{
		PlayerPrefs.SetString("profile02Name", "Anna");
		// Profile index 1 is the second profile, the one stored under profile02Name, so Anna is
		// expected as the current profile.
		PlayerPrefs.SetInt("currentProfile", 1);
		PlayerPrefs.SetString("CS03_unlocked", "true");
		PlayerPrefs.Save();
		// The comment, the blank line and the invalid vSync value after a valid one must not stop
		// the boot, and the asserted vSyncCount of 0 must hold with them.
		string config = Config("// a comment", "", "language=italian", "quality=2", "vSync=false", "vSync=maybe", "weblinks=false", "fullscreen=true");

		Assert.True(Boot.Run(config, 3000));

		Assert.Equal("ITA", HOEngine.lang);
		Assert.Equal("Inventario", TranslationManager.GetTranslatedInterfaceName("Inventory_text"));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.False(HOEngine.enableWeblinks);
		Assert.True(Screen.fullScreen);
		Assert.Equal("Anna", HOEngine.profileList[HOEngine.currentProfile].profileName);
		Assert.True(HOEngine.CS03_unlocked);
		// CS02 has no unlocked key in the prefs, so it stays locked.
		Assert.False(HOEngine.CS02_unlocked);
		// The engine and what lives with it survive the scene loads.
		Assert.NotNull(GameObject.Find("LogicManager"));
	}

	[Fact]
	public void Boot_WithoutAConfigFileKeepsTheSystemLanguage()
	{
		Application.systemLanguage = SystemLanguage.German;
		Assert.True(Boot.Run(Path.Combine(saveDir, "none.txt"), 3000));
		// With no config file the system language decides the game language, German giving GER,
		// and weblinks stay on.
		Assert.Equal("GER", HOEngine.lang);
		Assert.True(HOEngine.enableWeblinks);
	}

	[Fact]
	public void DebugScene_PicksTheLanguageByButton()
	{
		Application.StartAt("_Splash");
		Scene.Make("Main Camera", typeof(Camera)).tag = "MainCamera";
		Scene.Make("Debug", typeof(_debug));
		// The pointer goes to mid-width, 480 pixels below the top; the release there picks Italian
		// and loads _Engine.
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height - 480, 0);
		Input.Release(0);
		Frames(1);
		Assert.True(HOEngine.forceIta);
		Assert.False(HOEngine.forceEng);
		Assert.Equal("_Engine", Application.loadedLevelName);
	}

	[Fact]
	public void ObbCheck_NotAndroidShowsTheError_StreamingSplashShowsTheImageThenMovesOn()
	{
		Application.StartAt("_DownloadObb");
		Renderer[] states = new Renderer[4];
		GameObject obb = Boot.Spawn("Obb", null, go =>
		{
			DownloadObbExample d = go.AddComponent<DownloadObbExample>();
			for (int i = 0; i < 4; i++) states[i] = Scene.Child(go, "State" + i, typeof(MeshRenderer)).renderer;
			d.renderStates = states;
		});
		Frames(2);
		Assert.Equal(DownloadObbExample.DOBBStates.ERROR, obb.GetComponent<DownloadObbExample>().state);
		// The renderers are indexed by state, so only ERROR's renderer is shown and the download
		// one stays off.
		Assert.True(states[(int)DownloadObbExample.DOBBStates.ERROR].enabled);
		Assert.False(states[(int)DownloadObbExample.DOBBStates.DOWNLOAD].enabled);

		string image = Path.Combine(saveDir, "splash.png");
		// Three bytes of file content are enough for the splash to load a texture and show it.
		File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
		Application.StartAt("_StreamingSplash");
		GameObject splash = Boot.Spawn("StreamingSplash", null, go =>
		{
			go.AddComponent<MeshRenderer>().enabled = false;
			go.AddComponent<StreamingSplashScreen>().filePath = image;
		});
		Frames(1);
		Assert.True(splash.renderer.enabled);
		Assert.NotNull(splash.renderer.material.mainTexture);
		Seconds(4.5f);
		Assert.Equal("_StreamingSplash", Application.loadedLevelName);
		Seconds(1f);
		// The splash is still up after 4.5 s and has moved on to _Config by 5.5 s.
		Assert.Equal("_Config", Application.loadedLevelName);

		// With no image the splash moves on at once.
		Application.StartAt("_StreamingSplash");
		Boot.Spawn("StreamingSplash", null, go => go.AddComponent<StreamingSplashScreen>().filePath = Path.Combine(saveDir, "missing.png"));
		Frames(2);
		Assert.Equal("_Config", Application.loadedLevelName);
	}

	[Fact]
	public void Language_NamesReachTranslatedTexts_AndLongOnesSplitIntoLines()
	{
		Scene.Make("XMLReader", typeof(XMLReader));
		HOEngine.lang = "GER";
		HOEngine.langPath = "_GER";
		// The GER names are loaded for the interface and for the MENU level before the text
		// objects are spawned.
		XMLReader._instance.LoadInterfaceNamesXml();
		XMLReader._instance.LoadNamesXml("MENU");

		// With no id set, the text is looked up by its object's name, so Play_text yields Spielen.
		GameObject play = Boot.Spawn("Play_text", null, go => { go.AddComponent<TextMesh>(); go.AddComponent<TranslatedText>(); });
		GameObject cont = Boot.Spawn("Label", null, go => { go.AddComponent<TextMesh>(); TranslatedText t = go.AddComponent<TranslatedText>(); t.id = "Continue_text"; t.splitInLines = 2; });
		GameObject skip = Boot.Spawn("SKIP_text", null, go => { go.AddComponent<TextMesh>(); go.AddComponent<TranslatedInterfaceText>(); });
		GameObject missing = Boot.Spawn("Nothing_text", null, go => { go.AddComponent<TextMesh>(); go.AddComponent<TranslatedInterfaceText>(); });
		Frames(1);

		Assert.Equal("Spielen", play.GetComponent<TextMesh>().text);
		Assert.Equal("Überspringen", skip.GetComponent<TextMesh>().text);
		// An unknown key shows the fixed missing-translation text instead of failing.
		Assert.Equal("Missing translation!", missing.GetComponent<TextMesh>().text);
		string split = cont.GetComponent<TextMesh>().text;
		Assert.Contains("\n", split);
		// With splitInLines set to 2 a newline is inserted; the words are compared after rejoining
		// because the split point and spacing may vary.
		Assert.Equal("Spiel fortsetzen", split.Replace("\n", " ").Trim().Replace("  ", " "));

		// A tutorial text whose first word is longer than a line: that word takes a line of its own.
		string word = new string('x', 130);
		TranslationManager.NamesList["Tutorial01"] = word + " Scroll";
		GameObject tutorial = Boot.Spawn("Tutorial01", null, go =>
		{
			Window_Tutorial t = go.AddComponent<Window_Tutorial>();
			t.instructionText = Boot.Spawn("Text", go, c => { c.AddComponent<MeshRenderer>(); c.AddComponent<TextMesh>(); }).GetComponent<TextMesh>();
			t.blackParticle = Boot.Spawn("Black", go, c => c.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
		});
		Frames(1);
		// A 130-character word is longer than a line, so it takes a line of its own, and each line
		// keeps a trailing space after its last word.
		Assert.Equal(word + " \nScroll ", tutorial.GetComponentInChildren<TextMesh>().text);
	}
}
