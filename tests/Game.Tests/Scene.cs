using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Builds the objects that the game's scenes hold, as the scenes would.
public static class Scene
{
	public static GameObject Make(string name, params Type[] components) { return new GameObject(name, components); }

	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// A prefab: built inactive and put into the asset table before it is switched on, so that none of its scripts run.
	public static GameObject Prefab(string path, Action<GameObject> build)
	{
		GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		root.SetActive(false);
		build(root);
		Resources.Add(path, root);
		root.SetActive(true);
		return root;
	}

	// A clickable object on a layer: a renderer and a box collider of the given size.
	public static GameObject Clickable(GameObject parent, string name, string layer, Vector3 localPosition, float size)
	{
		GameObject go = Child(parent, name, typeof(MeshRenderer), typeof(BoxCollider));
		go.layer = LayerMask.NameToLayer(layer);
		go.transform.localPosition = localPosition;
		go.GetComponent<BoxCollider>().size = new Vector3(size, size, size);
		return go;
	}

	// The HUD prefabs (day and night) with the parts Interface.InitGui looks up by name.
	public static void GuiPrefabs()
	{
		foreach (string path in new[] { "Prefabs/GUI/_GUI_day", "Prefabs/GUI/_GUI_Night" })
			Prefab(path, root =>
			{
				GameObject hint = Clickable(root, "Hint_gui", "GUI", new Vector3(1.2f, 0.9f, 0), 0.15f);
				hint.AddComponent<Animation>();
				Child(hint, "GUI_DDx_base", typeof(MeshRenderer));
				Child(hint, "GUI_DDx_tamburoIngranaggio", typeof(MeshRenderer));
				Child(hint, "Tamburo");
				for (int i = 1; i <= 7; i++) Child(hint, "GUI_DDx_proiettile" + i, typeof(MeshRenderer)).transform.localPosition = new Vector3(0, 0.1f + 0.05f * i, 0);
				GameObject menu = Clickable(root, "Menu_gui", "GUI", new Vector3(-1.2f, 0.9f, 0), 0.15f);
				menu.AddComponent<Animation>();
				Child(menu, "GUI_Dsx_corpo", typeof(MeshRenderer));
				Child(menu, "GUI_Dsx_schermo", typeof(tk2dSprite), typeof(FadeObject));
				Child(menu, "Journal_text", typeof(TextMesh), typeof(MeshRenderer));
				Clickable(menu, "GUI_Dsx_portaSchermo", "GUI", new Vector3(0.2f, 0.1f, 0), 0.1f);
				Child(menu, "GUI_gemma", typeof(MeshRenderer));
				GameObject inventory = Clickable(root, "Inventory_gui", "GUI", new Vector3(0, 0.7f, -2.5f), 0.1f);
				Child(inventory, "Inventory_text", typeof(TextMesh), typeof(MeshRenderer));
				Child(inventory, "_GUI_itemSlots", typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(2, 0.2f, 0.1f);
				Clickable(inventory, "Inventory_back", "GUI", new Vector3(-1.1f, 0, 0), 0.1f).AddComponent<tk2dSprite>();
				Clickable(inventory, "Inventory_forward", "GUI", new Vector3(1.1f, 0, 0), 0.1f).AddComponent<tk2dSprite>();
			});
	}

	// What every act scene holds: the main camera, the GUI with its camera, cursor and input, the logic manager, the sound objects.
	public static void ActCore()
	{
		GameObject cam = Make("Main Camera", typeof(Camera), typeof(BlurEffect));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.GetComponent<BlurEffect>().enabled = false;
		GameObject guiCam = Make("_GUI_camera", typeof(Camera));
		guiCam.transform.position = new Vector3(0, 0, -20);
		Make("Cursor", typeof(tk2dSprite), typeof(Cursor));
		GameObject gui = Make("_GUI", typeof(Interface));
		Make("InputManager", typeof(InputManager)).GetComponent<InputManager>()._gui = gui.GetComponent<Interface>();
		GameObject logic = Make("LogicManager", typeof(XMLReader), typeof(LogicManager));
		logic.GetComponent<LogicManager>().xmlReader = logic.GetComponent<XMLReader>();
		logic.GetComponent<LogicManager>()._interface = gui.GetComponent<Interface>();
		Make("OneshotSound", typeof(AudioSource));
		Make("VoiceSound", typeof(AudioSource));
		Make("BackgroundSound", typeof(AudioSource));
	}

	// An act scene with its HUD, inventory and dialogue manager, and the logic of one location holding the given
	// elements (inventory items go to the act's item list, active ones into the inventory).
	public static LE_Ambiente Location(params LogicElement[] elements)
	{
		ActCore();
		Act.Prefabs();
		// The puzzles here are laid out for a camera of size 5, the size the logic's camera reset gives back.
		Camera.main.gameObject.AddComponent<CameraZoomPinch>().MAXSCALE = 5;
		GameObject logic = GameObject.Find("LogicManager");
		DialogueManager dialogues = logic.AddComponent<DialogueManager>();
		dialogues._interface = Interface._instance;
		dialogues.GuiText_text = Make("GuiText", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		dialogues.currentActMonologues = new Dictionary<string, fraseDialogo>();
		logic.GetComponent<LogicManager>()._dialogueManager = dialogues;
		TranslationManager.NamesList = new Dictionary<string, string>();
		TranslationManager.InterfaceList = new Dictionary<string, string>();
		PlayerLoop.Frames(1);
		Interface._instance.InitGui();

		LE_Ambiente here = new LE_Ambiente
		{
			id = "AM", hiddenObjects = new List<LE_HiddenObject>(), exits = new List<LE_Exit>(), minigames = new List<LE_Minigame>(),
			visteRavvicinate = new List<LE_VistaRavvicinata>(), objects = new List<LE_Object>(), triggers = new List<LE_Trigger>(),
			dialogues = new List<LE_Dialogue>(), monologues = new List<LE_Monologue>(), actions = new List<LE_Action>(), states = new List<LogicElement>()
		};
		LogicManager.currentAct = new Atto { currentAmbiente = here, Ambienti = new List<LE_Ambiente> { here } };
		LogicManager.ActLogicElemetsList = new List<LogicElement> { here };
		LogicManager.ActInventoryItemList = new List<InventoryItem>();
		foreach (LogicElement le in elements)
		{
			if (le is InventoryItem) { LogicManager.ActInventoryItemList.Add((InventoryItem)le); continue; }
			le.parent = here;
			LogicManager.ActLogicElemetsList.Add(le);
			if (le is LE_Trigger) here.triggers.Add((LE_Trigger)le);
			if (le is LE_Minigame) here.minigames.Add((LE_Minigame)le);
			if (le is LE_Monologue)
			{
				here.monologues.Add((LE_Monologue)le);
				dialogues.currentActMonologues[le.id] = new fraseDialogo { id = le.id, character = "Omar", frase = "Words of " + le.id };
			}
		}
		Interface.InitInventory();
		LogicManager.currentActiveLogicElement = here;
		PlayerLoop.Frames(1);
		return here;
	}

	// Opens a minigame of the location as the logic does (LogicManager.StartMinigame, the location's first active one
	// not done; one not in the logic is put there, active) from its prefab, built here unless build is null; its scripts start.
	public static GameObject OpenMinigame(string id, Action<GameObject> build)
	{
		if (build != null) Prefab("Prefabs/Minigames/" + id, build);
		LE_Ambiente here = LogicManager.currentAct.currentAmbiente;
		if (!here.minigames.Exists(m => m.id == id))
		{
			LE_Minigame element = new LE_Minigame { id = id, active = true, parent = here };
			here.minigames.Add(element);
			LogicManager.ActLogicElemetsList.Add(element);
		}
		LogicManager.InstanceLogicManager().StartMinigame();
		PlayerLoop.Frames(2);
		return Interface.minigameInstance;
	}

	// Success has reached the logic: after its delay the minigame's element is done and the minigame closed.
	public static void AssertSolved(string id)
	{
		PlayerLoop.Seconds(2.5f);
		Assert.True(LogicManager.FindLeInLogic(id).done);
		Assert.False(Interface.minigameInstance);
	}
}
