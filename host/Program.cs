// The start: the host's part of what the engine does. It builds each boot scene's objects with the field
// values the scene would give them, then runs frames of the stand-in's player loop, so that the game's own
// boot chain runs: config file, splash, engine boot (profiles, language, interface names), on to the menu.
// It prints what the game logs.
//   dotnet run --project host [config file]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string config = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Application.dataPath, "Resources", "config.txt");
		Application.persistentDataPath = Path.Combine(Application.dataPath, "save");
		Debug.echo = true;
		bool menu = Boot.Run(config, 3000);
		Console.WriteLine(menu ? "Reached " + Application.loadedLevelName + ", language " + HOEngine.lang + ": "
			+ TranslationManager.GetTranslatedInterfaceName("Inventory_text") + ", " + TranslationManager.GetTranslatedInterfaceName("SKIP_text")
			: "The boot did not reach the menu.");
		return menu ? 0 : 1;
	}
}

// The boot scenes as the engine would load them: a scene holds only the objects built here.
public static class Boot
{
	// Starts at the config scene and runs frames until the menu is loaded (or the frames run out).
	public static bool Run(string configPath, int maxFrames)
	{
		Application.sceneContent = scene => Build(scene, configPath);
		Application.StartAt("_Config");
		for (int frame = 0; frame < maxFrames && Application.loadedLevelName != "MENU"; frame++)
			PlayerLoop.Frame();
		return Application.loadedLevelName == "MENU";
	}

	public static void Build(string scene, string configPath)
	{
		if (scene == "_Config")
			Spawn("Config", null, go => go.AddComponent<ConfigFromFile>().filePath = configPath);
		else if (scene == "_Splash")
			Spawn("Splash", null, go =>
			{
				SplashScreen splash = go.AddComponent<SplashScreen>();
				splash.blackTexture = new Texture2D(1, 1);
				splash.matPelvetec = Spawn("matPelvetec", go, m => m.AddComponent<MeshRenderer>().enabled = false);
			});
		else if (scene == "_Engine")
			Spawn("HOEngine", null, Engine);
	}

	// The engine object and what lives with it from scene to scene (HOEngine keeps its whole hierarchy).
	public static void Engine(GameObject root)
	{
		root.AddComponent<HOEngine>();
		XMLReader reader = Spawn("XMLReader", root, go => go.AddComponent<XMLReader>()).GetComponent<XMLReader>();
		Spawn("TranslationManager", root, go => go.AddComponent<TranslationManager>());
		Spawn("Ariel", root, go => go.AddComponent<Ariel>());
		foreach (string sound in new[] { "OneshotSound", "VoiceSound", "BackgroundSound" })
			Spawn(sound, root, go => go.AddComponent<AudioSource>());
		Spawn("Main Camera", root, go =>
		{
			go.tag = "MainCamera";
			go.transform.position = new Vector3(0, 1, -10);
			go.AddComponent<Camera>().orthographicSize = 1;
			go.AddComponent<BlurEffect>().enabled = false;
		});
		Spawn("_GUI_camera", root, go =>
		{
			go.transform.position = new Vector3(0, 1.7f, -10);
			go.AddComponent<Camera>().orthographicSize = 1;
			go.AddComponent<MotionBlur>().enabled = false;
		});
		Spawn("Cursor", root, go => { go.AddComponent<tk2dSprite>(); go.AddComponent<Cursor>(); });
		GameObject gui = Spawn("_GUI", root, go => go.AddComponent<Interface>());
		DialogueManager dialogues = Spawn("DialogueManager", root, go =>
		{
			DialogueManager d = go.AddComponent<DialogueManager>();
			d._interface = gui.GetComponent<Interface>();
			d.GuiText_text = Spawn("GuiText", go, t => { t.AddComponent<MeshRenderer>(); t.AddComponent<TextMesh>(); }).GetComponent<TextMesh>();
		}).GetComponent<DialogueManager>();
		reader._dialogueManager = dialogues;
		Spawn("InputManager", root, go => go.AddComponent<InputManager>()._gui = gui.GetComponent<Interface>());
		Spawn("LogicManager", root, go =>
		{
			LogicManager logic = go.AddComponent<LogicManager>();
			logic.xmlReader = reader;
			logic._interface = gui.GetComponent<Interface>();
			logic._dialogueManager = dialogues;
		});
	}

	// An object as a scene holds it: its fields are set before it wakes.
	public static GameObject Spawn(string name, GameObject parent, Action<GameObject> build)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent.transform;
		build(go);
		go.SetActive(true);
		return go;
	}
}
