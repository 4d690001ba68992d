/*
 * Builds the scenes for the game tests and boots the engine on them. Start registers every prefab
 * first, then hands Locations to Application.sceneContent, which builds content only for ACT01. It
 * then starts at _Engine, spawning HOEngine through Boot.Spawn with a callback that sets the
 * starting scene and fills the engine's and GUI's template fields through Resources.Load. It ends
 * by running three frames. Locations builds two location roots of clickable parts with Part. It
 * also builds three close-ups with CloseUp, which keeps each close-up's contents inactive under an
 * active root.
 */
using UnityEngine;

// The act ACT01 as its scene holds it (src/Resources/Data/Act/ACT01), with the HUD prefabs the GUI loads,
// started the way the engine starts it: the engine boots with ACT01 as its starting scene.
public static class Act
{
	/// <summary>
	/// The parameterless form is the usual entry point and starts at ACT01.
	/// </summary>
	public static void Start() { Start("ACT01"); }

	public static void Start(string startingScene)
	{
		// Prefabs runs before anything loads, because the Resources.Load calls in the callback
		// below ask for paths it registers, such as Prefabs/GUI/Zoom and Prefabs/GUI/HintMarker.
		Prefabs();
		Application.sceneContent = Locations;
		Application.StartAt("_Engine");
		Boot.Spawn("HOEngine", null, root =>
		{
			Boot.Engine(root);
			root.GetComponent<HOEngine>().StartingSceneName = startingScene;
			root.GetComponent<HOEngine>().helpParticle = Resources.Load("Prefabs/Particles/_Day_helpParticle") as GameObject;
			// The true argument includes inactive children in the search. Taking index 0 assumes
			// at least one Interface under the root; with none, the indexing throws.
			Interface gui = root.GetComponentsInChildren<Interface>(true)[0];
			gui.hoParticleContainer = Resources.Load("Prefabs/Particles/HOParticle") as GameObject;
			root.GetComponentsInChildren<InputManager>(true)[0].zoomTemplate = Resources.Load("Prefabs/GUI/Zoom") as GameObject;
			root.GetComponent<HOEngine>().inGameMenuTemplate = Resources.Load("Prefabs/GUI/InGameMenu") as GameObject;
			gui.dataWindowTemplate = Resources.Load("Prefabs/GUI/Window_Data") as GameObject;
			// One HintMarker prefab serves both the day and the night hint.
			gui.day_hint_template = gui.night_hint_template = Resources.Load("Prefabs/GUI/HintMarker") as GameObject;
		});
		// PlayerLoop.Frame sends Start to each new live script and calls Application.FinishLoad at
		// the end of each frame. Three frames therefore let the engine's scripts start and let a
		// load asked for during them finish.
		PlayerLoop.Frames(3);
	}

	public static void Prefabs()
	{
		Scene.GuiPrefabs();
		Scene.Prefab("Prefabs/GUI/InventoryItem", go =>
		{
			go.AddComponent<tk2dSprite>();
			go.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.1f);
			go.layer = LayerMask.NameToLayer("GUI");
			go.tag = "InventoryItem";
			Scene.Child(go, "Name", typeof(MeshRenderer), typeof(TextMesh));
		});
		Scene.Prefab("Prefabs/GUI/_GUI_itemList", go =>
		{
			// Twelve rows are built, Row0 to Row11, each with a text mesh and a TranslatedText
			// whose MUST_BE_FORCED is set true.
			for (int i = 0; i < 12; i++)
				Scene.Child(go, "Row" + i, typeof(MeshRenderer), typeof(TextMesh), typeof(TranslatedText)).GetComponent<TranslatedText>().MUST_BE_FORCED = true;
		});
		Scene.Prefab("Prefabs/GUI/_GUI_profileList", go =>
		{
			go.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 0.1f);
			for (int i = 0; i < 12; i++) Scene.Child(go, "Profile" + i, typeof(tk2dSprite), typeof(FadeObject));
		});
		Scene.Prefab("Prefabs/GUI/_GUI_maskList", go =>
			Scene.Child(go, "Text", typeof(MeshRenderer), typeof(TextMesh), typeof(TranslatedText)).GetComponent<TranslatedText>().MUST_BE_FORCED = true);
		Scene.Prefab("Prefabs/GUI/CancelItem", go => go.AddComponent<MeshRenderer>());
		Scene.Prefab("Prefabs/GUI/WINDOW_GIVEITEM", go =>
		{
			// The GiveItem prefab is registered inline. The GameObject that Scene.Prefab returns
			// becomes the window's item_template.
			go.AddComponent<Window_GiveItems>().item_template = Scene.Prefab("Prefabs/GUI/GiveItem", i => i.AddComponent<tk2dSprite>());
			Scene.Child(go, "GiveItem_text", typeof(MeshRenderer), typeof(TextMesh));
		});
		Scene.Prefab("Prefabs/GUI/Zoom", go => go.AddComponent<MeshRenderer>());
		HudPrefabs();
		// Every particle path gets the same bare ParticleSystem; the lambda does not use the name.
		foreach (string particle in new[] { "SkipParticle", "HOParticle", "RechargeParticle", "_Day_helpParticle", "_Night_helpParticle", "SpamCounter01", "SpamCounter02", "SpamCounter03", "SpamCounter04", "SpamCounter05", "ExplosionSimple" })
			Scene.Prefab("Prefabs/Particles/" + particle, go => go.AddComponent<ParticleSystem>());
	}

	// The HUD's windows: the minigame frame with its instructions, the journal, the in-game menu, the hint marker, the portraits.
	static void HudPrefabs()
	{
		Scene.Prefab("Prefabs/Minigames/AMCEN03_MG01", go =>
		{
			go.AddComponent<AMCEN03_MG01>();
			MinigameWindow window = go.AddComponent<MinigameWindow>();
			// Part places each button at (x, y, 0) in the MG layer. Skip and Info sit at x 0.6 and
			// -0.6, and Reset and Quit sit between them at 0.2 and -0.2, all at y 1.8.
			window.skipButton = Part(go, "Skip", "Untagged", "MG", 0.6f, 1.8f);
			window.skipButton.AddComponent<tk2dSprite>();
			Scene.Child(window.skipButton, "SKIP_text", typeof(MeshRenderer), typeof(TextMesh));
			window.infoButton = Part(go, "Info", "Untagged", "MG", -0.6f, 1.8f);
			Scene.Child(window.infoButton, "INFO_text", typeof(MeshRenderer), typeof(TextMesh));
			window.resetButton = Part(go, "Reset", "Untagged", "MG", 0.2f, 1.8f);
			window.quitButton = Part(go, "Quit", "Untagged", "MG", -0.2f, 1.8f);
		});
		Scene.Prefab("Prefabs/GUI/WINDOW_INSTRUCTION", go =>
		{
			Window_Instruction window = go.AddComponent<Window_Instruction>();
			window.instructionText = Scene.Child(go, "Text", typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
			window.blackParticle = Scene.Child(go, "Black", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		});
		Scene.Prefab("Prefabs/GUI/Window_Data", go =>
		{
			Window_Data window = go.AddComponent<Window_Data>();
			window.bContinue = Part(go, "Continue", "Untagged", "IGMENU", 0f, -0.6f);
			window.arrowPrev = Part(go, "Prev", "Untagged", "IGMENU", -0.6f, 0f);
			window.arrowNext = Part(go, "Next", "Untagged", "IGMENU", 0.6f, 0f);
			window.cubeText = Scene.Child(go, "Cube");
			// Four pages, Page0 to Page3, are made under Cube, and their TextMesh components are
			// added in order to ListaGoMonologhi.
			for (int i = 0; i < 4; i++) window.ListaGoMonologhi.Add(Scene.Child(window.cubeText, "Page" + i, typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>());
			MenuCamera(go);
		});
		Scene.Prefab("Prefabs/GUI/InGameMenu", go =>
		{
			InGameMenu menu = go.AddComponent<InGameMenu>();
			menu.bContinue = Part(go, "Continue", "Untagged", "IGMENU", 0f, 0.3f);
			menu.bMenu = Part(go, "Menu", "Untagged", "IGMENU", 0f, -0.3f);
			menu.helpText = Scene.Child(go, "Help", typeof(MeshRenderer));
			MenuCamera(go);
		});
		Scene.Prefab("Prefabs/GUI/HintMarker", go =>
		{
			go.AddComponent<tk2dSprite>();
			go.AddComponent<HintEffect>()._fade = go.AddComponent<FadeObject>();
		});
		foreach (string who in new[] { "Detective", "Informatore" })
			Scene.Prefab("Prefabs/Characters/char_" + who, go =>
			{
				go.AddComponent<tk2dSprite>();
				go.AddComponent<FadeObject>();
				go.AddComponent<Char>().talk = Scene.Child(go, "Mouth", typeof(tk2dSprite), typeof(FadeObject)).GetComponent<FadeObject>();
			});
	}

	/// <summary>
	/// The camera sits 10 units behind the window on z. With orthographicSize 1, the stub camera's
	/// view spans y from -1 to 1 around it.
	/// </summary>
	static void MenuCamera(GameObject window)
	{
		GameObject cam = Scene.Child(window, "IGMENU_Camera", typeof(Camera));
		cam.camera.orthographicSize = 1;
		cam.transform.localPosition = new Vector3(0, 0, -10);
	}

	// The two locations of ACT01, each a root holding its clickable parts; only the starting one is shown.
	public static void Locations(string scene)
	{
		// Any other scene name builds nothing.
		if (scene != "ACT01") return;
		GameObject office = Scene.Make("AMCEN01N");
		Part(office, "AMCEN01NToAMCEN02N", "Exits", "AM", -0.8f, 0.5f);
		Part(office, "ITEM_CHIAVE", "Item", "AM", 0f, 1f);
		// Unity calls Awake and OnEnable of a component added to an inactive object only once that
		// object is activated. So the door is off while Trigger_AM is added, and its unlockWithObj
		// is already ITEM_FOTO when it comes back on.
		GameObject door = Part(office, "Trigger_AMCEN01N_porta", "Trigger", "AM", 0.8f, 1.2f);
		door.SetActive(false);
		door.AddComponent<Trigger_AM>().unlockWithObj = "ITEM_FOTO";
		door.SetActive(true);
		// The drawer trigger keeps Trigger_AM's defaults.
		Part(office, "Trigger_AMCEN01N_cassetto", "Trigger", "AM", 0.8f, 0.4f).AddComponent<Trigger_AM>();
		// The VrTriggers Scrivania and Cassaforte pair with the close-ups AMCEN01N_Scrivania and
		// AMCEN01N_Cassaforte built below.
		Part(office, "Scrivania", "VrTrigger", "AM", 0.4f, 0.4f);
		Part(office, "AMCEN03_MG01", "MgTrigger", "AM", -0.4f, 1.5f);
		Part(office, "Cassaforte", "VrTrigger", "AM", -0.4f, 0.4f);
		CloseUp<AMIND02_VR01>("AMCEN01N_Scrivania", vr =>
		{
			vr.chiaviCollider = Part(vr.gameObject, "Chiavi", "VR", "VR", -0.4f, 1f);
			vr.massoneCollider = Part(vr.gameObject, "Massone", "VR", "VR", 0.4f, 1.4f);
			foreach (string part in new[] { "MACELLAIO", "MACELLAIO_BRACCIO", "MACELLAIOMorto" }) Scene.Child(vr.gameObject, part, typeof(MeshRenderer));
		});
		CloseUp<AMOCT07_VR01>("AMCEN01N_Cassaforte", vr => vr.cellaEnergia = Part(vr.gameObject, "Cella", "VR", "VR", 0f, 1f));

		GameObject archive = Scene.Make("AMCEN02N");
		Part(archive, "AMCEN02NToAMCEN01N", "Exits", "AM", 0.8f, 0.5f);
		Part(archive, "Penna", "HO", "HO", -0.6f, 1.4f);
		Part(archive, "Tazza", "HO", "HO", -0.2f, 1.4f);
		// Two parts share the name Tazza. Transform.Find returns the first child with a matching
		// name, so a lookup by name reaches only the one at x -0.2.
		Part(archive, "Tazza", "HO", "HO", 0.2f, 1.4f);
		Part(archive, "Pistola", "HO", "HO", -0.6f, 0.6f);
		Part(archive, "Orologio", "HO", "HO", -0.2f, 0.6f);
		Part(archive, "Impronta", "HO", "HO", 0.2f, 0.6f);
		Scene.Child(archive, "MaskCamera", typeof(Camera), typeof(MaskCamera));
		Part(archive, "Caveau", "VrTrigger", "AM", 0.6f, 1.4f);
		CloseUp<AMOCT02_VR02>("AMCEN02N_Caveau", vr =>
		{
			vr.state1 = Part(vr.gameObject, "AMOCT02_VR02_STATE1", "VR", "VR", 0f, 1f);
			vr.state2 = Part(vr.gameObject, "AMOCT02_VR02_STATE2", "VR", "VR", 0f, 1f);
			vr.state3 = Part(vr.gameObject, "AMOCT02_VR02_STATE3", "VR", "VR", 0f, 1f);
			vr.state4 = Part(vr.gameObject, "AMOCT02_VR02_STATE4", "VR", "VR", 0f, 1f);
			Scene.Child(vr.gameObject, "GemmaSerpente", typeof(MeshRenderer));
		});
		// SetActiveRecursively(false) turns off the root and every part under it. SetActive(true)
		// then turns on only the root, so the archive can be found while its parts stay inactive.
		archive.SetActiveRecursively(false);
		archive.SetActive(true);
	}

	// A close-up (id "<location>_<name>"): its root stays active so that it can be found; its window with the
	// quit button and its script's object wait inactive until it opens.
	static void CloseUp<T>(string id, System.Action<T> build) where T : Component
	{
		GameObject root = Scene.Make(id);
		// The root is switched off before anything is built under it, so the scripts added below
		// are not woken while their fields are still being wired.
		root.SetActive(false);
		GameObject window = Scene.Child(root, "Window");
		// The Esci quit button is placed at (1, 1.8) in the window.
		window.AddComponent<VistaravvicinataWindow>().quitButton = Part(window, "Esci", "VR", "VR", 1f, 1.8f);
		// The script's object is named after the script type, for example AMIND02_VR01, and build
		// receives the new component to wire.
		build(Scene.Child(root, typeof(T).Name).AddComponent<T>());
		// Children made while the root was off may still be active themselves. Turning all of them
		// off before reactivating the root keeps the window and the script's object inactive.
		root.SetActiveRecursively(false);
		root.SetActive(true);
	}

	static GameObject Part(GameObject location, string name, string tag, string layer, float x, float y)
	{
		// Each part is a child of the location made by Scene.Clickable, at (x, y, 0) in the given
		// layer. The tag is set on the returned object, so every part carries the tag passed in,
		// such as Exits, Item, Trigger or HO.
		GameObject go = Scene.Clickable(location, name, layer, new Vector3(x, y, 0), 0.2f);
		go.tag = tag;
		return go;
	}
}
