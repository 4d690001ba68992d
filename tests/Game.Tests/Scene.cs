using System;
using UnityEngine;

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
}
