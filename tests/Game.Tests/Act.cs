using UnityEngine;

// The act ACT01 as its scene holds it (src/Resources/Data/Act/ACT01), with the HUD prefabs the GUI loads,
// started the way the engine starts it: the engine boots with ACT01 as its starting scene.
public static class Act
{
	public static void Start() { Start("ACT01"); }

	public static void Start(string startingScene)
	{
		Prefabs();
		Application.sceneContent = Locations;
		Application.StartAt("_Engine");
		Boot.Spawn("HOEngine", null, root =>
		{
			Boot.Engine(root);
			root.GetComponent<HOEngine>().StartingSceneName = startingScene;
			root.GetComponent<HOEngine>().helpParticle = Resources.Load("Prefabs/Particles/_Day_helpParticle") as GameObject;
			Interface gui = root.GetComponentsInChildren<Interface>(true)[0];
			gui.hoParticleContainer = Resources.Load("Prefabs/Particles/HOParticle") as GameObject;
			root.GetComponentsInChildren<InputManager>(true)[0].zoomTemplate = Resources.Load("Prefabs/GUI/Zoom") as GameObject;
		});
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
			go.AddComponent<Window_GiveItems>().item_template = Scene.Prefab("Prefabs/GUI/GiveItem", i => i.AddComponent<tk2dSprite>());
			Scene.Child(go, "GiveItem_text", typeof(MeshRenderer), typeof(TextMesh));
		});
		Scene.Prefab("Prefabs/GUI/Zoom", go => go.AddComponent<MeshRenderer>());
		foreach (string particle in new[] { "HOParticle", "RechargeParticle", "_Day_helpParticle", "_Night_helpParticle", "SpamCounter01", "SpamCounter02", "SpamCounter03", "SpamCounter04", "SpamCounter05", "ExplosionSimple" })
			Scene.Prefab("Prefabs/Particles/" + particle, go => go.AddComponent<ParticleSystem>());
	}

	// The two locations of ACT01, each a root holding its clickable parts; only the starting one is shown.
	public static void Locations(string scene)
	{
		if (scene != "ACT01") return;
		GameObject office = Scene.Make("AMCEN01N");
		Part(office, "AMCEN01NToAMCEN02N", "Exits", "AM", -0.8f, 0.5f);
		Part(office, "ITEM_CHIAVE", "Item", "AM", 0f, 1f);
		GameObject door = Part(office, "Trigger_AMCEN01N_porta", "Trigger", "AM", 0.8f, 1.2f);
		door.SetActive(false);
		door.AddComponent<Trigger_AM>().unlockWithObj = "ITEM_FOTO";
		door.SetActive(true);
		Part(office, "Scrivania", "VrTrigger", "AM", 0.4f, 0.4f);
		Part(office, "AMCEN03_MG01", "MgTrigger", "AM", -0.4f, 1.5f);

		GameObject archive = Scene.Make("AMCEN02N");
		Part(archive, "AMCEN02NToAMCEN01N", "Exits", "AM", 0.8f, 0.5f);
		Part(archive, "Penna", "HO", "HO", -0.6f, 1.4f);
		Part(archive, "Tazza", "HO", "HO", -0.2f, 1.4f);
		Part(archive, "Tazza", "HO", "HO", 0.2f, 1.4f);
		Part(archive, "Pistola", "HO", "HO", -0.6f, 0.6f);
		Part(archive, "Orologio", "HO", "HO", -0.2f, 0.6f);
		Part(archive, "Impronta", "HO", "HO", 0.2f, 0.6f);
		Scene.Child(archive, "MaskCamera", typeof(Camera), typeof(MaskCamera));
		archive.SetActiveRecursively(false);
		archive.SetActive(true);
	}

	static GameObject Part(GameObject location, string name, string tag, string layer, float x, float y)
	{
		GameObject go = Scene.Clickable(location, name, layer, new Vector3(x, y, 0), 0.2f);
		go.tag = tag;
		return go;
	}
}
