using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CutsceneCameraTests : GameTest
{
	static GameObject Sprite(GameObject parent, string name) { return Scene.Child(parent, name, typeof(tk2dSprite)); }

	// A cut-scene scene: the act core, the main camera's cameraman and bloom, the cut-scene GUI camera,
	// the reader of the dialogue files, the Gui with its subtitle text and skip button; then the scene's own object.
	static T CutScene<T>(string level) where T : MonoBehaviour
	{
		Application.LoadLevel(level);
		Frames(1);
		Scene.ActCore();
		Camera.main.gameObject.AddComponent<Cameraman>();
		Camera.main.gameObject.AddComponent<BloomAndLensFlares>();
		GameObject csCam = Scene.Make("CsGuiCamera", typeof(Camera));
		csCam.transform.position = new Vector3(0, 0, -30);
		csCam.camera.orthographicSize = 1;
		Scene.Make("XMLReader", typeof(XMLReader));
		Scene.Make("Cursore", typeof(tk2dSprite));
		if (Resources.Load("Prefabs/Cutscenes/Skip") == null) Scene.Prefab("Prefabs/Cutscenes/Skip", p => p.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.2f, 1));
		GameObject gui = Scene.Make("Gui", typeof(Gui));
		gui.GetComponent<Gui>().GuiText_text = Scene.Child(gui, "GuiText", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>();
		return Scene.Make(level, typeof(T)).GetComponent<T>();
	}

	static string Subtitle { get { return GameObject.Find("GuiText").GetComponent<TextMesh>().text; } }

	// An act scene as StartAct leaves it: the act core with the dialogue manager and the pinch camera, and the act's
	// logic holding one location with these actions and triggers. The location's root object is returned.
	static GameObject ActLocation(string id, params LogicElement[] elements)
	{
		Scene.ActCore();
		LogicManager logic = GameObject.Find("LogicManager").GetComponent<LogicManager>();
		logic._dialogueManager = logic.gameObject.AddComponent<DialogueManager>();
		Camera.main.gameObject.AddComponent<CameraZoomPinch>();
		LE_Ambiente amb = new LE_Ambiente { id = id, hiddenObjects = new List<LE_HiddenObject>(), exits = new List<LE_Exit>(), minigames = new List<LE_Minigame>(),
			visteRavvicinate = new List<LE_VistaRavvicinata>(), objects = new List<LE_Object>(), dialogues = new List<LE_Dialogue>(),
			monologues = new List<LE_Monologue>(), actions = elements.OfType<LE_Action>().ToList(), states = new List<LogicElement>() };
		amb.triggers = elements.OfType<LE_Trigger>().ToList();
		LogicManager.currentAct = new Atto { Ambienti = new List<LE_Ambiente> { amb } };
		LogicManager.ActLogicElemetsList = new List<LogicElement>(elements);
		Scene.Make("EFFECTS", typeof(AudioSource));
		return Scene.Make(id);
	}

	// Switches a location's parts off, as a location is before LoadAmbiente enters it.
	static void Leave(GameObject location)
	{
		location.SetActiveRecursively(false);
		location.SetActive(true);
	}

	// The AMIND01 location's gas action: trapdoor, elevator and its glass, gas, the mask to pick up (hidden and off, as the scene sets them).
	static AMIND01_AC01 GasAction(GameObject location)
	{
		AMIND01_AC01 gas = Scene.Child(location, "AMIND01_AC01", typeof(AMIND01_AC01)).GetComponent<AMIND01_AC01>();
		gas.botola = Sprite(location, "Botola").GetComponent<tk2dSprite>();
		gas.ascensore = Sprite(location, "Ascensore").GetComponent<tk2dSprite>();
		gas.vetroAscensore = Sprite(location, "VetroAscensore").GetComponent<tk2dSprite>();
		gas.ascensore.renderer.enabled = gas.vetroAscensore.renderer.enabled = false;
		gas.smokeParticle = Scene.Child(location, "Gas", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		gas.gasMask = Scene.Clickable(location, "ITEM_GASMASK", "AM", Vector3.zero, 0.3f);
		gas.gasMask.collider.enabled = false;
		Leave(location);
		return gas;
	}

	[Fact]
	public void Actions_RunOneAfterTheOtherToEndAction_AndAContinuedGameRestoresTheEnd()
	{
		LE_Action gasLe = new LE_Action { id = "AMIND01_AC01", active = true }, fadeLe = new LE_Action { id = "AMMIS01_AC01", active = true };
		GameObject location = ActLocation("AMIND01", gasLe, fadeLe);
		Scene.Child(location, "AMMIS01_AC01", typeof(AMMIS01_AC01));
		AMIND01_AC01 gas = GasAction(location);
		Frames(1);
		LogicManager.LoadAmbiente("AMIND01");
		Seconds(6.5f);
		Assert.True(gasLe.done);
		Assert.True(gas.ascensore.renderer.enabled && gas.vetroAscensore.renderer.enabled && gas.gasMask.collider.enabled && gas.smokeParticle.isPlaying);
		Assert.False(fadeLe.done);
		Seconds(8f);
		Assert.True(fadeLe.done);
		Assert.Equal(LayerMask.NameToLayer("AM"), InputManager.currentLayer.value);

		// The game is continued in a fresh scene: the done action is not run again, its end state is put back at once.
		Application.LoadLevel(Application.loadedLevel);
		Frames(1);
		gasLe = new LE_Action { id = "AMIND01_AC01", active = true, done = true };
		gas = GasAction(ActLocation("AMIND01", gasLe));
		Frames(1);
		LogicManager.LoadAmbienteContinue();
		Assert.Equal("AMIND02_TRIGGER01", gas.botola.GetCurrentSpriteDef().name);
		Assert.True(gas.ascensore.renderer.enabled && gas.vetroAscensore.renderer.enabled && gas.gasMask.collider.enabled && gas.smokeParticle.isPlaying);
	}

	[Fact]
	public void CutScene_HoldsReleasedByClicks_PlaysToTheNextActWithSubtitleAndUnlock_AndAnExtraIsSkippedToTheMenu()
	{
		// CS01: the pool (CS01_01) holds the timeline until its object is clicked, the phone (CS01_02) until it is answered.
		Scene.Prefab("Prefabs/Cutscenes/CS01/CS01_01", p => p.AddComponent<CS01_01>().oggetti = Scene.Clickable(p, "Oggetto", "AM", new Vector3(0, -0.5f, 0), 0.5f));
		Scene.Prefab("Prefabs/Cutscenes/CS01/CS01_02", p =>
		{
			CS01_02 phone = p.AddComponent<CS01_02>();
			phone.smart1 = Scene.Child(p, "BG_SMARTPHONE", typeof(MeshRenderer), typeof(AudioSource));
			phone.smart2 = Scene.Child(p, "Smart2", typeof(MeshRenderer));
			phone.smart3 = Scene.Child(p, "Smart3", typeof(MeshRenderer));
			phone.smart4 = Scene.Child(p, "Smart4", typeof(MeshRenderer));
			phone.rispondi = Scene.Clickable(p, "Rispondi", "AM", new Vector3(-0.3f, 0.8f, 0), 0.2f);
			phone.annulla = Scene.Clickable(p, "Annulla", "AM", new Vector3(0.3f, 0.8f, 0), 0.2f);
		});
		CS01 cs01 = CutScene<CS01>("CS01");
		Seconds(8f);
		Assert.True(cs01.reader.stop);
		Click(GameObject.Find("Oggetto"));
		Assert.False(cs01.reader.stop);
		Seconds(1f);
		Assert.Null(GameObject.Find("CS01_01(Clone)"));
		Assert.True(cs01.reader.stop);
		Seconds(3.5f);
		Click(GameObject.Find("Rispondi"));
		Assert.False(cs01.reader.stop);
		Seconds(2.5f);
		Assert.Equal("CS01_PISCINA_01 hello", Subtitle);
		Seconds(6f);
		Assert.True(HOEngine.CS01_unlocked);
		Assert.Equal("true", PlayerPrefs.GetString("CS01_unlocked"));
		Assert.Equal("ACT01", Application.loadedLevelName);

		// CS02, the car, replayed from the extras: a click shows the skip button, the button goes back to the menu.
		HOEngine.isVideoExtra = true;
		Scene.Prefab("Prefabs/Cutscenes/CS02/CS02_01", p => Scene.Child(p, "Ferrari", typeof(AudioSource), typeof(Ferrari)).GetComponent<Ferrari>().Dust = Scene.Child(p, "Dust", typeof(ParticleEmitter)).GetComponent<ParticleEmitter>());
		CutScene<CS02>("CS02");
		Seconds(2f);
		Input.mousePosition = Vector3.zero;
		Input.Press(0); Frames(1); Input.Release(0);
		Seconds(1f);
		Click(GameObject.Find("Skip(Clone)"), GameObject.Find("CsGuiCamera").camera);
		Assert.Equal("MENU", Application.loadedLevelName);
	}

	// The act camera as StartAct leaves it: home position, full size, the pinch zoom attached for the current ratio.
	static Cameraman PinchCamera(AspectRatioType ratio)
	{
		HOEngine.currentAspectRatio = ratio;
		Scene.ActCore();
		Camera.main.transform.position = new Vector3(0, 1, -10);
		Camera.main.orthographicSize = 1;
		Camera.main.gameObject.AddComponent<CameraZoomPinch>();
		Frames(1);
		return Camera.main.GetComponent<Cameraman>();
	}

	// One frame of fingers on the screen, each at a position and moved by a delta since the last frame, then lifted.
	static void Touch(params Vector2[] posAndDelta)
	{
		for (int i = 0; i < posAndDelta.Length; i += 2)
			Input.touches.Add(new Touch { fingerId = i / 2, position = posAndDelta[i], deltaPosition = posAndDelta[i + 1], deltaTime = 0.02f, phase = TouchPhase.Moved });
		Frames(1);
		Input.touches.Clear();
	}

	// Two fingers moving apart (spread) or together, around the screen point given.
	static void Pinch(Vector2 at, float spread)
	{
		Input.mousePosition = at;
		Touch(at - new Vector2(100, 0), new Vector2(-spread, 0), at + new Vector2(100, 0), new Vector2(spread, 0));
		Seconds(0.6f);
	}

	// One finger dragged from a point by the given offset: the first frame starts the move, the second pans.
	static void Pan(Vector2 from, Vector2 by)
	{
		Input.touches.Add(new Touch { position = from, deltaTime = 0.02f, phase = TouchPhase.Moved });
		Frames(1);
		Input.touches[0] = new Touch { position = from + by, deltaPosition = by, deltaTime = 0.02f, phase = TouchPhase.Moved };
		Frames(1);
		Input.touches.Clear();
		Frames(1);
	}

	[Fact]
	public void Camera_PinchZoomsInAndPansAndBackOut_AndAnObjectIsAdaptedForTwoRatios()
	{
		Cameraman cameraman = PinchCamera(AspectRatioType.Aspect_16_9);
		// The zoom goes to the world point under the pinch.
		Pinch(new Vector2(704, 480), 20);
		Assert.Equal(0.5f, Camera.main.orthographicSize);
		Assert.False(cameraman._isZooming);
		Vector3 zoomed = Camera.main.transform.position;
		Assert.Equal(0.5f, zoomed.x, 3);
		Assert.Equal(1.25f, zoomed.y, 3);
		Pan(new Vector2(500, 400), new Vector2(-200, 100));
		Assert.Equal(zoomed.x + 0.2f, Camera.main.transform.position.x, 3);
		Assert.Equal(zoomed.y - 0.1f, Camera.main.transform.position.y, 3);
		Pinch(new Vector2(512, 384), -20);
		Assert.Equal(1f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(0, 1, -10), Camera.main.transform.position);

		// A right-anchored HUD part: on 4:3 the offset and scale tables move and narrow it, on 16:10 its authored place is taken.
		GameObject hud = Scene.Prefab("Prefabs/GUI/HudPart", p =>
		{
			AdaptForAspectRatio adapt = p.AddComponent<AdaptForAspectRatio>();
			adapt.anchor = AdaptForAspectRatio.ANCHOR.RIGHT;
			adapt.scaleToFit = true;
			adapt.repos_16_10 = new Vector3(1.2f, 0.3f, 0);
			p.transform.position = new Vector3(1.5f, 0, 2);
		});
		HOEngine.currentAspectRatio = AspectRatioType.Aspect_4_3;
		GameObject on43 = (GameObject)UnityEngine.Object.Instantiate(hud);
		Frames(1);
		Assert.Equal(new Vector3(1.5f - 0.44f, 0, 2), on43.transform.position);
		Assert.Equal(0.751f, on43.transform.localScale.x);
		HOEngine.currentAspectRatio = AspectRatioType.Aspect_16_10;
		GameObject on1610 = (GameObject)UnityEngine.Object.Instantiate(hud);
		Frames(1);
		Assert.Equal(new Vector3(1.2f, 0.3f, 2), on1610.transform.position);
		Assert.Equal(0.905f, on1610.transform.localScale.x);
	}

	[Fact]
	public void Ambience_ALocationSetsTheBloomAndSwingsIt_ALightFlickers_AndACharacterFadesOutWithItsParts()
	{
		GameObject location = ActLocation("AMCEN03");
		BloomAndLensFlares bloom = Camera.main.gameObject.AddComponent<BloomAndLensFlares>();
		Scene.Child(location, "AMCEN03_Effects", typeof(AMCEN03_Effects));
		tk2dSprite light = Sprite(Sprite(location, "Zucca"), "Luce").AddComponent<LightTremble>().GetComponent<tk2dSprite>();
		GameObject lee = Sprite(location, "CHAR_LEE");
		tk2dSprite face = Sprite(lee, "CHAR_LEE_face").GetComponent<tk2dSprite>();
		lee.AddComponent<FadeObject>();
		Leave(location);
		Frames(1);
		LogicManager.LoadAmbiente("AMCEN03");
		Assert.Equal(LensflareStyle34.Combined, bloom.lensflareMode);
		Assert.Equal(2f, bloom.lensflareIntensity);
		Assert.Equal(0.5f, bloom.bloomThreshhold);

		float lowAlpha = 1, highAlpha = 0, lowBloom = 1, highBloom = 0;
		for (int i = 0; i < 400; i++)
		{
			Frames(1);
			lowAlpha = Mathf.Min(lowAlpha, light.color.a); highAlpha = Mathf.Max(highAlpha, light.color.a);
			lowBloom = Mathf.Min(lowBloom, bloom.bloomThreshhold); highBloom = Mathf.Max(highBloom, bloom.bloomThreshhold);
		}
		Assert.InRange(lowAlpha, 0.6f, 0.85f);
		Assert.InRange(highAlpha, 0.87f, 1f);
		Assert.InRange(lowBloom, 0.44f, 0.5f);
		Assert.InRange(highBloom, 0.55f, 0.61f);

		lee.GetComponent<FadeObject>().FadeOut(1f, true);
		Seconds(1.2f);
		Assert.True(lee.GetComponent<tk2dSprite>().color.a <= 0 && face.color.a <= 0);
	}

	[Fact]
	public void DialogueCutScene_ShowsItsLinesInTurn_AndEndsAfterThem()
	{
		// The prison cut-scene's dialogue, its two portraits and its voice clips of 2 s each.
		foreach (string c in new[] { "Lee", "Sophia" }) Scene.Prefab("Prefabs/Characters/char_" + c, p => p.AddComponent<tk2dSprite>());
		for (int i = 1; i <= 4; i++) Resources.Add("Audio/Voice/ENG/DL/CS02_PRIGIONI_0" + i, new AudioClip { length = 2f });
		CutScene<CS02_PRIGIONI>("CS02_PRIGIONI");
		// A line whose first word is longer than a row: that word takes a row of its own, the rest the next.
		List<CutSceneState> rows = new List<CutSceneState>();
		new CutSceneUtility().PlayFullDialogue(0f, new List<fraseDialogo> { new fraseDialogo { id = "CS02_PRIGIONI_01", character = "Lee", frase = new string('x', 70) + " hello" } }, rows);
		Assert.Equal(2, rows.Count);
		// A fade-in, 3 s, four 2 s lines, 2 s, the fade-out, 3 s: the last fade-in at 16 s ends it.
		Seconds(3.5f);
		Assert.Equal("CS02_PRIGIONI_01 hello", Subtitle);
		Seconds(6f);
		Assert.Equal("CS02_PRIGIONI_04 hello", Subtitle);
		Seconds(6f);
		Assert.Equal("CS02_PRIGIONI", Application.loadedLevelName);
		Seconds(1f);
		Assert.Equal("ACT03", Application.loadedLevelName);
		Assert.True(HOEngine.CS03_unlocked);
	}

	[Fact]
	public void AZoomByLerpEnds_SoThePinchWorksAgain()
	{
		Cameraman cameraman = PinchCamera(AspectRatioType.Aspect_16_9);
		// As AMCEN06_AC01 zooms in on a detail and back.
		cameraman.ChangeOrthoSize(0.5f, 0.02f, 0.01f);
		Seconds(8f);
		cameraman.ChangeOrthoSize(1f, 0.01f, 0f);
		Seconds(12f);
		Assert.False(cameraman._isZooming);
		Assert.Equal(1f, Camera.main.orthographicSize);
		Pinch(new Vector2(512, 384), 20);
		Assert.Equal(0.5f, Camera.main.orthographicSize);
	}

	[Fact]
	public void RatioRules_PanStopsAtThe5to4Edge_AndA43CopyTakesItsHint()
	{
		PinchCamera(AspectRatioType.Aspect_5_4);
		Pinch(new Vector2(512, 384), 20);
		Pan(new Vector2(900, 400), new Vector2(-2000, 0));
		Assert.Equal(0.625f, Camera.main.transform.position.x, 4);

		// The 4:3 copy of an item is named "43_" and the item's id: the hint that aimed at the item now aims at the copy.
		LogicElement hint = new LE_Object { id = "ITEM_KEY3" };
		LogicManager.NewHintsList = new List<LogicElement> { hint };
		HOEngine.currentAspectRatio = AspectRatioType.Aspect_4_3;
		Scene.Make("43_ITEM_KEY3", typeof(AdaptForAspectRatio)).GetComponent<AdaptForAspectRatio>().hackLogic = true;
		Frames(1);
		Assert.Equal("43_ITEM_KEY3", hint.id);
	}

	[Fact]
	public void LightRules_AFlickerStaysBetweenItsColours_AndAFlareBrightensAsItsObjectComesClose()
	{
		LightTremble2 tremble = Scene.Make("Neon", typeof(Light)).AddComponent<LightTremble2>();
		tremble.startColor = new Color(1f, 0.8f, 0.2f);
		tremble.endColor = new Color(0.6f, 0.3f, 0.1f);
		tremble.usePositionTremble = false;
		for (int i = 0; i < 500; i++)
		{
			Frames(1);
			Color c = tremble.light.color;
			Assert.InRange(c.r, 0.599f, 1.001f);
			Assert.InRange(c.g, 0.299f, 0.801f);
			Assert.InRange(c.b, 0.099f, 0.201f);
		}

		LensProximity lens = Scene.Make("Flare", typeof(LensFlare), typeof(LensProximity)).GetComponent<LensProximity>();
		lens.movingObj = Scene.Make("Torch");
		lens.minDistance = 0.5f;
		lens.maxDistance = 2f;
		lens.movingObj.transform.position = new Vector3(1.6f, 0, 0);
		Frames(1);
		float far = lens.GetComponent<LensFlare>().brightness;
		lens.movingObj.transform.position = new Vector3(0.8f, 0, 0);
		Frames(1);
		Assert.Equal(0.8f, lens.GetComponent<LensFlare>().brightness, 3);
		Assert.True(far < 0.8f);

		// A siren's own flare fades, and its light sways about where it stands.
		LensPolice siren = Scene.Make("Siren", typeof(LensFlare), typeof(LensPolice)).GetComponent<LensPolice>();
		siren.redLens = Scene.Child(siren.gameObject, "Red", typeof(LensFlare)).GetComponent<LensFlare>();
		siren.blueLens = Scene.Child(siren.gameObject, "Blue", typeof(LensFlare)).GetComponent<LensFlare>();
		siren.GetComponent<LensFlare>().brightness = 0.5f;
		siren.transform.position = new Vector3(5f, 0, 0);
		Frames(1);
		siren.FadeIn();
		Assert.True(siren.GetComponent<LensFlare>().brightness > 0.5f);
		for (int i = 0; i < 100; i++) siren.MoveLight();
		Assert.InRange(siren.transform.position.x, 4.998f, 5.002f);
	}

	[Fact]
	public void FadeRules_AFadeStartedOnCompletionKeepsItsCallback_AndAColourFadeEndsOnItsGoal()
	{
		FadeObject fade = Scene.Make("Sign", typeof(tk2dSprite), typeof(FadeObject)).GetComponent<FadeObject>();
		tk2dSprite sprite = fade.GetComponent<tk2dSprite>();
		Frames(1);
		bool shown = false;
		fade.FadeOut(0.2f, false, () => fade.FadeIn(0.2f, () => shown = true));
		Seconds(1f);
		Assert.True(shown);

		// Green kept while red and blue go; then a fade short enough that green steps past any window round its goal.
		sprite.color = Color.white;
		fade.FadeColor(0.5f, new Color(0f, 1f, 0f));
		Seconds(1f);
		Assert.Equal(0f, sprite.color.r, 3);
		fade.FadeColor(0.15f, Color.black);
		Seconds(1f);
		Assert.Equal(0f, sprite.color.g, 3);
	}

	[Fact]
	public void ThePrototypeTrigger_ShowsItsBrokenPartsWithTheirSparks()
	{
		GameObject location = ActLocation("AMIND05", new LE_Trigger { id = "AMIND05_PROTOTIPO", active = true });
		GameObject whole = Scene.Child(location, "Prototipo", typeof(MeshRenderer));
		GameObject broken = Scene.Clickable(location, "PrototipoRotto", "AM", Vector3.zero, 0.5f);
		GameObject sparks = Scene.Child(location, "Scintille", typeof(ParticleSystemRenderer), typeof(ParticleSystem));
		broken.renderer.enabled = broken.collider.enabled = sparks.renderer.enabled = sparks.particleSystem.enableEmission = false;
		Trigger_AM_AMIND05_prototipo trigger = Scene.Child(location, "AMIND05_PROTOTIPO", typeof(Trigger_AM_AMIND05_prototipo)).GetComponent<Trigger_AM_AMIND05_prototipo>();
		trigger.PartiIntegre = new List<GameObject> { whole };
		trigger.PartiRotte = new List<GameObject> { broken };
		trigger.Particellari = new List<GameObject> { sparks };
		Leave(location);
		Frames(1);
		LogicManager.LoadAmbiente("AMIND05");
		Assert.False(whole.renderer.enabled);
		Assert.True(broken.renderer.enabled && broken.collider.enabled);
		Assert.True(sparks.renderer.enabled && sparks.particleSystem.enableEmission);
		Assert.True(LogicManager.FindLeInLogic("AMIND05_PROTOTIPO").done);
	}
}
