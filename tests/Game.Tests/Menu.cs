/*
 * Builds the MENU and CREDITS scenes out of plain objects whenever the engine loads them, and
 * boots the engine into the menu. Start hooks Build, followed by the act's locations, into scene
 * loading, so a level loaded later from the menu gets its content too. Build wires each button,
 * text, slider and window straight into the spawned MainMenu's fields and keeps that component in
 * main for the tests to reach. Each window is built in full and then switched off, so it starts
 * hidden until the menu opens it.
 */
using System;
using UnityEngine;

// The MENU scene as it holds the main menu: the buttons in the world, the windows on the GUI layer.
public static class Menu
{
	public static MainMenu main;

	// Boots the engine with the menu as its starting scene; the act scene can follow from it.
	public static void Start()
	{
		Act.Prefabs();
		// Every scene load first builds the menu parts, which add nothing outside MENU and
		// CREDITS, and then the act's locations for the same scene name.
		Application.sceneContent = scene => { Build(scene); Act.Locations(scene); };
		Application.StartAt("_Engine");
		Boot.Spawn("HOEngine", null, root =>
		{
			Boot.Engine(root);
			root.GetComponent<HOEngine>().StartingSceneName = "MENU";
		});
		PlayerLoop.Frames(3);
	}

	public static void Build(string scene)
	{
		// CREDITS gets its Credits object and a Back button, then falls through to the MENU check
		// and returns; any other scene gets nothing here.
		if (scene == "CREDITS")
		{
			Scene.Make("Credits", typeof(MeshRenderer), typeof(Credits));
			Button(Scene.Make("CreditsButtons"), "Back", 1f, 0.2f);
		}
		if (scene != "MENU") return;
		Scene.Make("SubMenu");
		Scene.Make("MENU");
		// The gamma overlay goes on the camera before the menu is spawned, because the spawn
		// callback reads the menu's gamma field from this camera.
		Camera.main.gameObject.AddComponent<GammaCorrection>();
		GameObject windows = Scene.Make("Windows");
		windows.transform.position = new Vector3(0, 0.7f, 0);
		main = Boot.Spawn("MainMenu", null, go =>
		{
			MainMenu m = go.AddComponent<MainMenu>();
			m.bPlay = Button(go, "Play_button", 0, 1.5f);
			Scene.Child(m.bPlay, "Play_text", typeof(MeshRenderer), typeof(TextMesh));
			m.bOptions = Button(go, "Options_button", -0.8f, 1.5f);
			m.bExit = Button(go, "Exit_button", 0.8f, 1.5f);
			m.bExtra = Button(go, "Extra_button", -0.8f, 0.5f);
			m.bProfileList = Button(go, "ProfileList_button", 0.8f, 0.5f);
			m.bFacebook = Button(go, "Facebook_button", -1.1f, 0.2f);
			m.bTwitter = Button(go, "Twitter_button", 1.1f, 0.2f);
			m.profileText2 = Scene.Child(go, "Profile_text", typeof(MeshRenderer), typeof(TextMesh)).GetComponent<TextMesh>();
			m.logo = Scene.Child(go, "Logo", typeof(MeshRenderer)).renderer;
			m.ckeckParticle = Scene.Prefab("Prefabs/Menu/CheckParticle", p => p.AddComponent<ParticleSystem>());
			m.difficultyParticle = Scene.Child(go, "DifficultyParticle");
			m.gamma = Camera.main.GetComponent<GammaCorrection>();

			m.wFirstDialogue = Window(windows, "Window_FirstDialogue", w =>
			{
				m.label3D = m.textInput3D = Text(w, "Profile_name", 0, 0.3f);
				Ok(w);
				Key(w, "Keyboard_button", 0, -0.3f);
			});
			m.wProfile = Window(windows, "Window_Profile", w => { Text(w, "Profile_name2", 0, 0.3f); Ok(w); Cancel(w); });
			m.wProfileList = Window(windows, "Window_ProfileList", w =>
			{
				// Three slot columns: x = -1 + 0.5·i puts slots 1, 2 and 3 at -0.5, 0 and 0.5,
				// each with its checkbox, name, delete button and delete text stacked in that
				// column.
				for (int i = 1; i <= 3; i++)
				{
					Key(w, "Checkbox" + i, -1f + 0.5f * i, 0.4f);
					Text(w, "Profile0" + i + "_name_text", -1f + 0.5f * i, 0.6f);
					Key(w, "DeleteProfile" + i + "_button", -1f + 0.5f * i, 0f);
					Text(w, "DeleteProfile" + i + "_text", -1f + 0.5f * i, -0.1f);
				}
				Scene.Child(w, "Checkbox_diamond", typeof(MeshRenderer));
				Ok(w); Cancel(w);
			});
			m.wConfirm = Window(windows, "Window_Confirm", w => { Ok(w); Cancel(w); });
			m.wPlay = Window(windows, "Window_Play", w =>
			{
				string[] levels = { "Easy", "Normal", "Hard" };
				// The three difficulty checkboxes share one name and differ only by tag, which is
				// how the tests pick Hard.
				for (int i = 0; i < 3; i++) Key(w, "Checkbox", -0.5f + 0.5f * i, 0.3f).tag = levels[i];
				m.easyText = Text(w, "Easy_text", -0.5f, 0.5f);
				m.normalText = Text(w, "Normal_text", 0f, 0.5f);
				m.hardText = Text(w, "Hard_text", 0.5f, 0.5f);
				Scene.Child(w, "Checkbox_diamond", typeof(MeshRenderer));
				Ok(w); Cancel(w);
			});
			m.wOptions = Window(windows, "Window_Options", w =>
			{
				m.sliderBackground = Slider(w, "Background", 0.5f);
				m.sliderSfx = Slider(w, "Sfx", 0.2f);
				m.sliderVoice = Slider(w, "Voice", -0.1f);
				Key(w, "Checkbox", 0.8f, -0.3f).tag = "Mute";
				Scene.Child(w, "Checkbox_diamond_mute", typeof(MeshRenderer));
				Ok(w); Cancel(w);
			});
			m.wExtra = Window(windows, "Window_Extra", w =>
			{
				Key(w, "CSintro_icon", -1f, 0.6f);
				Key(w, "CScredits_icon", -0.6f, 0.6f);
				// Two rows of six: x steps by 0.35 from -1, so CS06 sits at 0.75 and CS07 starts
				// the second row back at -1, with y at 0.3 for CS01 to CS06 and 0 for the rest.
				// The tests read each icon's sprite alpha.
				for (int i = 1; i <= 12; i++) Key(w, "CS" + i.ToString("00") + "_icon", -1f + 0.35f * ((i - 1) % 6), i <= 6 ? 0.3f : 0f).AddComponent<tk2dSprite>();
				Cancel(w);
			});
			m.wExit = Window(windows, "Window_Exit", w => { Ok(w); Cancel(w); });
		}).GetComponent<MainMenu>();
	}

	static GameObject Button(GameObject menu, string name, float x, float y)
	{
		return Scene.Clickable(menu, name, "AM", new Vector3(x, y, 0), 0.2f);
	}

	static GameObject Window(GameObject windows, string name, Action<GameObject> build)
	{
		GameObject w = Scene.Child(windows, name);
		build(w);
		w.SetActiveRecursively(false);
		return w;
	}

	static GameObject Key(GameObject window, string name, float x, float y) { return Scene.Clickable(window, name, "GUI", new Vector3(x, y, 0), 0.15f); }
	static void Ok(GameObject window) { Key(window, "Ok_button", 0.5f, -0.6f); }
	static void Cancel(GameObject window) { Key(window, "Cancel_button", -0.5f, -0.6f); }

	static TextMesh Text(GameObject window, string name, float x, float y)
	{
		GameObject t = Scene.Child(window, name, typeof(MeshRenderer), typeof(TextMesh));
		t.transform.localPosition = new Vector3(x, y, 0);
		return t.GetComponent<TextMesh>();
	}

	// A slider: its bar, one unit wide, and the knob on it tagged with what it sets.
	static GameObject Slider(GameObject window, string tag, float y)
	{
		GameObject bar = Scene.Child(window, "SliderBar_" + tag, typeof(MeshRenderer));
		bar.transform.localPosition = new Vector3(0, y, 0);
		bar.transform.localScale = new Vector3(1, 0.1f, 1);
		GameObject knob = Scene.Clickable(bar, "Slider_pomello", "GUI", Vector3.zero, 0.15f);
		// The knob is the bar's child, so this y-scale of 10 undoes the bar's 0.1 (0.1 × 10 = 1);
		// Slide finds the bar again as the knob's parent.
		knob.transform.localScale = new Vector3(1, 10, 1);
		knob.tag = tag;
		return knob;
	}
}
