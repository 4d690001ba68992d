using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Locations AMCEN01N to AMIND06: each puzzle opened as the game opens it, played through Interface.Update, and its success
// followed to LogicManager.
public class PuzzlesAMCENToAMIND06Tests : GameTest
{
	static T Part<T>(GameObject parent, string name, Vector3 localPosition) where T : Component
	{
		GameObject go = Scene.Child(parent, name);
		go.transform.localPosition = localPosition;
		return go.AddComponent<T>();
	}

	// A clickable sprite of a minigame.
	static tk2dSprite Button(GameObject parent, string name, Vector3 localPosition, float size)
	{
		return Scene.Clickable(parent, name, "MG", localPosition, size).AddComponent<tk2dSprite>();
	}

	// The window the minigame prefabs hold: skip, info, reset and quit buttons, and the texts it looks up.
	static void Window(GameObject root)
	{
		GameObject go = Scene.Child(root, "MinigameWindow");
		MinigameWindow window = go.AddComponent<MinigameWindow>();
		window.skipButton = Button(go, "SKIP", new Vector3(5, 4, 0), 0.5f).gameObject;
		window.infoButton = Button(go, "INFO", new Vector3(5, 3, 0), 0.5f).gameObject;
		window.resetButton = Button(go, "RESET", new Vector3(5, 2, 0), 0.5f).gameObject;
		window.quitButton = Button(go, "QUIT", new Vector3(5, 1, 0), 0.5f).gameObject;
		Part<TextMesh>(go, "SKIP_text", Vector3.zero);
		Part<TextMesh>(go, "INFO_text", Vector3.zero);
	}

	static string SpriteName(tk2dSprite sprite) { return sprite.GetCurrentSpriteDef().name; }

	[Fact]
	public void SymbolPairs_AWrongPairReshuffles_SixRightPairsSucceed()
	{
		LE_Minigame element = new LE_Minigame { id = "AMCEN02N_MG01", active = true };
		Scene.Location(element);
		GameObject minigame = Scene.OpenMinigame(element.id, root =>
		{
			AMCEN02N_MG01 game = root.AddComponent<AMCEN02N_MG01>();
			game.ButtonsList = new List<tk2dSprite>();
			for (int i = 0; i < 12; i++)
			{
				tk2dSprite button = Button(root, "Button" + i, new Vector3(i % 4 * 1.5f - 2.25f, i / 4 * 1.5f - 3.5f, 0), 0.8f);
				Part<tk2dSprite>(button.gameObject, "ButtonSymbol", Vector3.zero);
				game.ButtonsList.Add(button);
			}
			game.rotator = Scene.Child(root, "Rotator");
		});
		AMCEN02N_MG01 puzzle = minigame.GetComponent<AMCEN02N_MG01>();
		// The two buttons of a pair show symbols 0k and 1k, one in each group.
		Func<string, tk2dSprite> showing = symbol => puzzle.ButtonsList.Find(b => SpriteName(b.transform.Find("ButtonSymbol").GetComponent<tk2dSprite>()) == "AMCEN02N_MG01_SYMBOL" + symbol);
		// A click while the buttons are still being shuffled picks nothing.
		Click(showing("01").gameObject);
		Seconds(2f);
		Assert.All(puzzle.ButtonsList, b => { Assert.True(b.collider.enabled); Assert.NotEqual(Color.black, b.color); });

		Click(showing("01").gameObject);
		Assert.Equal(Color.black, showing("01").color);
		Click(showing("12").gameObject);
		Seconds(2f);
		Assert.All(puzzle.ButtonsList, b => { Assert.True(b.collider.enabled); Assert.NotEqual(Color.black, b.color); });

		for (int k = 1; k <= 6; k++)
		{
			Click(showing("0" + k).gameObject);
			Click(showing("1" + k).gameObject);
		}
		Assert.All(puzzle.ButtonsList, b => Assert.False(b.collider.enabled));
		Scene.AssertSolved(element.id);
	}

	[Fact]
	public void AMCEN03_HasNoRules_SkipIsRefusedUntilItsTime_ThenFinishesIt()
	{
		LE_Minigame element = new LE_Minigame { id = "AMCEN03_MG01", active = true };
		Scene.Location(element);
		GameObject minigame = Scene.OpenMinigame(element.id, root =>
		{
			root.AddComponent<AMCEN03_MG01>();
			Window(root);
		});
		GameObject skip = minigame.GetComponentInChildren<MinigameWindow>().skipButton;

		Click(skip);
		Seconds(2.5f);
		Assert.False(element.done);

		Seconds(HOEngine.SKIPTIMER_EASY * 60f);
		Click(skip);
		Scene.AssertSolved(element.id);
	}

	// Drags with the button held: pressed on the object, moved to the point, released there.
	static void Drag(GameObject from, Vector3 to) { Drag(from.transform.position, to); }
	static void Drag(Vector3 from, Vector3 to)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(from);
		Input.Press(0);
		Frames(2);
		Input.mousePosition = Camera.main.WorldToScreenPoint(to);
		Frames(2);
		Input.Release(0);
		Frames(1);
	}

	[Fact]
	public void Reassemble_APieceDroppedOffItsGoalFloatsBack_EightPlacedSucceed()
	{
		LE_Minigame element = new LE_Minigame { id = "AMCEN04_MG01", active = true };
		Scene.Location(element);
		GameObject minigame = Scene.OpenMinigame(element.id, root =>
		{
			AMCEN04_MG01 game = root.AddComponent<AMCEN04_MG01>();
			game.animatedSphere = Scene.Child(root, "Sphere");
			game.trueParticle = Part<ParticleSystem>(root, "TrueParticle", Vector3.zero);
			game.goalParticle = Part<ParticleSystem>(root, "GoalParticle", Vector3.zero);
			game.ListaPezzi = new List<GameObject>();
			game.ListaStartPos = new List<GameObject>();
			game.ListaFloatingPos = new List<GameObject>();
			for (int i = 1; i <= 8; i++)
			{
				game.ListaPezzi.Add(Button(root, "PART0" + i, Vector3.zero, 0.4f).gameObject);
				Scene.Child(root, "PART0" + i + "_GOAL").transform.localPosition = new Vector3(i % 4 * 0.6f + 1f, i / 4 * 0.6f - 1f, 0);
				game.ListaStartPos.Add(Scene.Child(root, "Start" + i));
				game.ListaFloatingPos.Add(Scene.Child(root, "Float" + i));
				game.ListaFloatingPos[i - 1].transform.localPosition = new Vector3(-4f, i * 0.7f - 3.5f, 0);
			}
		});
		AMCEN04_MG01 puzzle = minigame.GetComponent<AMCEN04_MG01>();
		Func<int, GameObject> piece = i => puzzle.ListaPezzi[i - 1];
		Func<int, Vector3> goal = i => GameObject.Find("PART0" + i + "_GOAL").transform.position;

		// The first click only sets the pieces floating to their spots.
		Click(piece(1));
		Seconds(6f);
		Assert.True(Vector3.Distance(piece(1).transform.position, puzzle.ListaFloatingPos[0].transform.position) < 0.1f);

		// Dropped on another piece's goal, a piece is not taken: it floats back among the others.
		Drag(piece(1), goal(2));
		Assert.True(piece(1).collider.enabled);
		Seconds(6f);
		Assert.True(Vector3.Distance(piece(1).transform.position, goal(2)) > 1f);

		for (int i = 1; i <= 8; i++)
		{
			Drag(piece(i), goal(i));
			Assert.Equal(goal(i), piece(i).transform.position);
			Assert.False(piece(i).collider.enabled);
		}
		Scene.AssertSolved(element.id);
	}

	[Fact]
	public void PhotoScanner_OnlyEvidencePicturesAreFound_FindingAllSucceeds()
	{
		LE_Minigame element = new LE_Minigame { id = "AMCENT01_MG01", active = true };
		Scene.Location(element);
		GameObject minigame = Scene.OpenMinigame(element.id, root =>
		{
			AMCENT01_MG01 game = root.AddComponent<AMCENT01_MG01>();
			game.hudMaterial = new Material((Shader)null);
			game.picMaterial = new Material((Shader)null);
			game.MGCamera = Part<Camera>(root, "MGCamera", new Vector3(0, 0, -3));
			// The container lays its pictures out in pixels, 1/640 of a unit each, near the scanner frame: the game's
			// screen is two units high, and the scanner's fade is reckoned in those units.
			GameObject container = Scene.Clickable(root, "picContainer", "MG", new Vector3(-1.6f, 0.3f, 0), 1f);
			container.transform.localScale = Vector3.one / 640f;
			container.GetComponent<BoxCollider>().size = new Vector3(1024, 640, 1);
			container.GetComponent<BoxCollider>().center = new Vector3(512, -320, 10);
			game.picContainer = container.transform;
			for (int i = 0; i < 4; i++)
			{
				tk2dSprite pic = Button(container, "pic0" + i, Vector3.zero, 128f);
				pic.transform.localScale = Vector3.one;
				pic.GetComponent<BoxCollider>().center = new Vector3(64, -64, 0);
			}
			game.evidences = new List<AMCENT01_MG01Evidence>();
			foreach (int id in new[] { 10, 12 })
				game.evidences.Add(new AMCENT01_MG01Evidence { spriteID = id, thumbnail = Part<tk2dSprite>(root, "Evidence" + id, Vector3.zero).transform });
			Vector3 scanner = new Vector3(1, -0.2f, 0);
			for (int i = 1; i <= 9; i++) Part<MeshRenderer>(root, "HudCircle0" + i, scanner);
			Scene.Clickable(root, "PicFrame", "MG", scanner, 0.5f);
			foreach (string name in new[] { "PicThumb", "hudLoading", "hudPicScan" }) Part<tk2dSprite>(root, name, scanner);
		});
		AMCENT01_MG01 puzzle = minigame.GetComponent<AMCENT01_MG01>();
		Func<int, Vector3> pic = i => GameObject.Find("pic0" + i).collider.bounds.center;
		Vector3 frame = GameObject.Find("PicFrame").transform.position;
		Seconds(1.5f);

		// A picture that is no evidence is scanned and given back.
		Drag(pic(1), frame);
		Seconds(3.5f);
		Assert.True(GameObject.Find("pic01"));
		Assert.DoesNotContain(puzzle.evidences, e => e.found);

		// Let go away from the frame, a picture is not scanned; a click on the container grabs nothing.
		Drag(pic(3), pic(3) + new Vector3(0.1f, 0, 0));
		Area enlarged = puzzle.areas.Find(a => a.pic.name == "pic03");
		Assert.Equal(384f, enlarged.rect.width);
		Vector3 empty = puzzle.picContainer.TransformPoint(new Vector3(900, -500, 0));
		Drag(empty, empty);
		Assert.Equal(384f, enlarged.rect.width);
		// With the board moved three units further from the scanner, a picture let go there is not scanned either.
		puzzle.picContainer.position -= new Vector3(3, 0, 0);
		Drag(pic(3), pic(3) + new Vector3(0.1f, 0, 0));
		Seconds(3.5f);
		Assert.Equal(384f, enlarged.rect.width);
		puzzle.picContainer.position += new Vector3(3, 0, 0);

		Drag(pic(0), frame);
		Seconds(3.5f);
		Assert.False(GameObject.Find("pic00"));
		Assert.True(puzzle.evidences[0].found);
		Assert.False(element.done);
		Drag(pic(2), frame);
		Seconds(3.5f);
		Assert.True(puzzle.evidences[1].found);
		Scene.AssertSolved(element.id);
	}

	[Fact]
	public void ClipAndPins_MovesPastTheLimitsDoNothing_EveryPieceAtItsGoalSucceeds()
	{
		LE_Minigame element = new LE_Minigame { id = "AMIND01_MG01", active = true };
		Scene.Location(element);
		GameObject minigame = Scene.OpenMinigame(element.id, root =>
		{
			AMIND01_MG01 game = root.AddComponent<AMIND01_MG01>();
			// Four pads, the first two fixed: the clip shifts by 0 to 2, so pieces 1 and 2 turn; 3 and 4 already sit right.
			game.fixedPieces = 2;
			game.clipGameObject = Scene.Child(root, "Clip");
			int[] goals = { 0, 2, -1, 0, 0 };
			game.clipPieces = new ClipPiece[5];
			for (int i = 0; i < 5; i++) game.clipPieces[i] = new ClipPiece { transform = Scene.Child(game.clipGameObject, "Piece" + i).transform, rotationGoal = goals[i] };
			game.padPieces = new PadPiece[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject pin = Scene.Child(root, "Pin" + i);
				Part<tk2dSprite>(pin, "PinHead", Vector3.zero);
				game.padPieces[i] = new PadPiece { pin = pin.transform, spin = Scene.Child(root, "Spin" + i).transform };
			}
			GameObject buttons = Scene.Child(root, "btContainer");
			buttons.transform.localPosition = new Vector3(0, -2, 0);
			string[] names = { "btLeft", "btDown", "btUp", "btRight" };
			for (int i = 0; i < 4; i++) Button(buttons, names[i], new Vector3(i * 1.2f - 2.8f, 0, 0), 0.4f);
		});
		AMIND01_MG01 puzzle = minigame.GetComponent<AMIND01_MG01>();
		Seconds(0.6f);
		Action<string> press = name => Click(GameObject.Find(name));

		// Piece 0 never turns, and the clip shifts no further than its ends.
		press("btUp");
		press("btLeft");
		Assert.Equal(0, puzzle.clipPieces[0].rotationIndex);
		Assert.Equal(0, puzzle.index);
		press("btRight");
		foreach (string name in new[] { "btUp", "btUp", "btUp" }) press(name);
		Assert.Equal(2, puzzle.clipPieces[1].rotationIndex);
		press("btRight");
		press("btRight");
		Assert.Equal(2, puzzle.index);
		Assert.False(element.done);

		press("btDown");
		Assert.Equal(-1, puzzle.clipPieces[2].rotationIndex);
		Scene.AssertSolved(element.id);
	}

	// The laser player's look-ahead over the queued steps: the lowest score is a win soonest, else the nearest
	// approach to both lasers at 95.
	static int Best(int l1, int l2, int[] q1, int[] q2, int k)
	{
		if (l1 < 0 || l2 < 0 || l1 > 120 || l2 > 120) { l1 = 20; l2 = 20; }
		if ((l1 == 90 || l1 == 100) && (l2 == 90 || l2 == 100)) return k - 1000;
		if (k == q1.Length) return Math.Abs(l1 - 95) + Math.Abs(l2 - 95);
		return Math.Min(Best(l1 + q1[k], l2 - q2[k], q1, q2, k + 1), Best(l1 - q1[k], l2 + q2[k], q1, q2, k + 1));
	}

	[Fact]
	public void LaserPower_AShotOffTargetResetsBoth_BothAt90Or100DestroysIt()
	{
		LE_Minigame element = new LE_Minigame { id = "AMIND05_MG01", active = true, unlockItem = new[] { "ITEM_PROTOTIPO" } };
		Scene.Location(element, new InventoryItem { id = "ITEM_PROTOTIPO" });
		GameObject minigame = Scene.OpenMinigame(element.id, root =>
		{
			AMIND05_MG01 game = root.AddComponent<AMIND05_MG01>();
			Func<string, TextMesh> text = name => { TextMesh t = Part<TextMesh>(root, name, Vector3.zero); t.gameObject.AddComponent<MeshRenderer>(); return t; };
			Func<string, ParticleSystem> particles = name => Part<ParticleSystem>(root, name, Vector3.zero);
			game.PartiIntegre = new List<GameObject> { Part<MeshRenderer>(root, "Prototipo", Vector3.zero).gameObject };
			game.PartiRotte = new List<GameObject> { Scene.Clickable(root, "PrototipoRotto", "AM", Vector3.zero, 0.1f) };
			game.PartiRotte[0].renderer.enabled = game.PartiRotte[0].collider.enabled = false;
			game.Particellari = new List<GameObject> { particles("Fumo").gameObject };
			game.Particellari[0].AddComponent<MeshRenderer>();
			game.PowerList1 = new List<TextMesh>(); game.PowerList2 = new List<TextMesh>();
			game.PowerList1Pos = new List<GameObject>(); game.PowerList2Pos = new List<GameObject>();
			game.Laser01Particles = new List<ParticleSystem>(); game.Laser02Particles = new List<ParticleSystem>();
			for (int i = 0; i < 6; i++)
			{
				game.PowerList1.Add(text("Power1_" + i)); game.PowerList2.Add(text("Power2_" + i));
				game.PowerList1Pos.Add(Scene.Child(root, "Power1Pos" + i)); game.PowerList2Pos.Add(Scene.Child(root, "Power2Pos" + i));
			}
			for (int i = 0; i < 10; i++) { game.Laser01Particles.Add(particles("Laser01Light" + i)); game.Laser02Particles.Add(particles("Laser02Light" + i)); }
			game.incrementLaser01 = Button(root, "Laser01Up", new Vector3(-2, -1.5f, 0), 0.5f).gameObject;
			game.incrementLaser02 = Button(root, "Laser02Up", new Vector3(2, -1.5f, 0), 0.5f).gameObject;
			game.startButton = Button(root, "Fire", new Vector3(0, -3.5f, 0), 0.5f).gameObject;
			game.textLaser01 = text("Laser01"); game.textLaser02 = text("Laser02");
			game.textLaser01add = text("Laser01add"); game.textLaser02add = text("Laser02add");
			game.laser01Bolt = particles("Bolt01").gameObject; game.laser02Bolt = particles("Bolt02").gameObject;
			game.laser01Charge = particles("Charge01").gameObject; game.laser02Charge = particles("Charge02").gameObject;
			game.laserHit = particles("Hit").gameObject;
			game.laser01Lens = Part<LensFlare>(root, "Lens01", Vector3.zero); game.laser02Lens = Part<LensFlare>(root, "Lens02", Vector3.zero);
		});
		AMIND05_MG01 puzzle = minigame.GetComponent<AMIND05_MG01>();
		Func<TextMesh, int> level = t => int.Parse(t.text.TrimEnd('%'));
		Func<List<TextMesh>, int[]> steps = list => list.ConvertAll(t => Math.Abs(int.Parse(t.text))).ToArray();
		Action<GameObject> press = button => { Click(button); Seconds(0.3f); };
		Seconds(2f);

		// A first tap moves the lasers by the first pair shown (10 and 30): up for the laser given 30, also when the
		// pointer comes to its button straight from the laser-2 button.
		int[] q1 = steps(puzzle.PowerList1), q2 = steps(puzzle.PowerList2);
		GameObject up = q1[0] == 30 ? puzzle.incrementLaser01 : puzzle.incrementLaser02;
		Point(puzzle.incrementLaser02, Camera.main);
		Frames(2);
		Point(up, Camera.main);
		Frames(2);
		press(up);
		Assert.Equal(q1[0] == 30 ? new[] { 50, 10 } : new[] { 10, 50 }, new[] { level(puzzle.textLaser01), level(puzzle.textLaser02) });

		// Fired off target, the shot misses and both lasers fall back to 20.
		press(puzzle.startButton);
		Seconds(1.5f);
		Assert.Equal("20%", puzzle.textLaser01.text);
		Assert.Equal("20%", puzzle.textLaser02.text);
		Assert.True(puzzle.PartiIntegre[0].renderer.enabled);

		for (int moves = 0; moves < 100; moves++)
		{
			int l1 = level(puzzle.textLaser01), l2 = level(puzzle.textLaser02);
			if ((l1 == 90 || l1 == 100) && (l2 == 90 || l2 == 100)) break;
			q1 = steps(puzzle.PowerList1); q2 = steps(puzzle.PowerList2);
			press(Best(l1 + q1[0], l2 - q2[0], q1, q2, 1) <= Best(l1 - q1[0], l2 + q2[0], q1, q2, 1) ? puzzle.incrementLaser01 : puzzle.incrementLaser02);
		}
		Assert.False(element.done);
		// Fired twice in a row, it is destroyed once and its reward given once.
		Click(puzzle.startButton);
		press(puzzle.startButton);
		Seconds(1.5f);
		Assert.False(puzzle.PartiIntegre[0].renderer.enabled);
		Assert.True(puzzle.PartiRotte[0].collider.enabled);
		Scene.AssertSolved(element.id);
		Assert.Single(Interface.InventoryItemsObjs, i => i.name == "ITEM_PROTOTIPO");
	}

	// Drags an inventory item onto an object: held on the item past the click-to-pick-up time, carried over the
	// object, let go there.
	static void DragItem(string item, GameObject target)
	{
		Input.mousePosition = Interface.guiCamera.WorldToScreenPoint(Interface.InventoryItemsObjs.Find(o => o.name == item).transform.position);
		Input.Press(0);
		Seconds(0.3f);
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		Frames(2);
		Input.Release(0);
		Frames(1);
	}

	[Fact]
	public void PrisonerExchanges_AnItemBeforeTheHandoverIsRefused_EachExchangeSucceedsAndOpensTheNext()
	{
		string[] ids = { "AMIND02_MG01", "AMIND02_MG02", "AMIND02_MG03" };
		string[] items = { "ITEM_CASACCA", "ITEM_REVOLVER", "ITEM_POZIONEPRIGIONIERO" };
		List<LogicElement> logic = new List<LogicElement> { new LE_Trigger { id = "AMIND02_TRCASACCA" }, new LE_Trigger { id = "AMIND02_TRREVOLVER" }, new LE_Monologue { id = "AMIND02_ML05" } };
		for (int i = 0; i < 3; i++)
		{
			logic.Add(new LE_Minigame { id = ids[i], active = true });
			logic.Add(new InventoryItem { id = items[i], active = true });
		}
		Scene.Location(logic.ToArray());
		// The location's ways into the second and third exchange, shut until the one before succeeds.
		GameObject location = Scene.Make("Location");
		for (int i = 1; i < 3; i++) Scene.Clickable(location, ids[i], "AM", new Vector3(i, -4, 0), 0.3f).collider.enabled = false;
		foreach (string id in ids)
			Scene.Prefab("Prefabs/Minigames/" + id, root =>
			{
				Component game = root.AddComponent(typeof(LogicManager).Assembly.GetType(id));
				Action<string, object> set = (field, value) => game.GetType().GetField(field).SetValue(game, value);
				set("prigioniero_collider", Scene.Clickable(root, "Prigioniero", "MG", new Vector3(-3, -1, 0), 1f));
				set("prigioniero_anim", Part<Animation>(root, "PrigionieroAnim", Vector3.zero).gameObject);
				GameObject given = Part<tk2dSprite>(root, "Oggetto", Vector3.zero).gameObject;
				given.AddComponent<FadeObject>();
				given.renderer.enabled = false;
				set("item_collider", given);
				Window(root);
			});

		for (int i = 0; i < 3; i++)
		{
			LE_Minigame element = (LE_Minigame)LogicManager.FindLeInLogic(ids[i]);
			GameObject minigame = Scene.OpenMinigame(element.id, null);
			GameObject prisoner = GameObject.Find("Prigioniero");
			if (i == 0)
			{
				// Before he has handed his over, the prisoner takes nothing: the item goes back to the inventory.
				DragItem(items[0], prisoner);
				Seconds(2.5f);
				Assert.True(LogicManager.InstanceLogicManager().FindItemIninventory(items[0]));
				Assert.False(element.done);
			}
			// The handover plays; in the first exchange the prisoner's monologue follows, ended by a click.
			Click(prisoner);
			Seconds(2.5f);
			Click(prisoner);
			Seconds(2f);
			Assert.True(GameObject.Find("Oggetto").renderer.enabled);
			DragItem(items[i], prisoner);
			Assert.False(LogicManager.InstanceLogicManager().FindItemIninventory(items[i]));
			if (i < 2) Assert.True(GameObject.Find(ids[i + 1]).collider.enabled);
			Scene.AssertSolved(element.id);
		}
		Assert.True(LogicManager.FindLeInLogic("AMIND02_ML05").done);
		Assert.True(LogicManager.FindLeInLogic("AMIND02_TRCASACCA").active && LogicManager.FindLeInLogic("AMIND02_TRREVOLVER").active);
	}

	// A trigger of the location as the scene holds it: named as its logic element, its fields set before it wakes.
	static T Trigger<T>(string id, Action<T> set) where T : Trigger_AM
	{
		return Boot.Spawn(id, null, go => set(go.AddComponent<T>())).GetComponent<T>();
	}

	// The pointer held at a point of the scene for a frame, then, if asked, a click there.
	static void Point(Vector3 world, bool click)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		Frames(1);
		if (!click) return;
		Input.Press(0);
		Frames(1);
		Input.Release(0);
		Frames(1);
	}

	[Fact]
	public void HexagonPath_BlockedOrMissingHexagonsAreNotEntered_ReachingTheGoalRunsTheTrigger()
	{
		LE_Trigger element = new LE_Trigger { id = "AMCEN01N_TR_PERCORSO" };
		Scene.Location(element, new LE_Trigger { id = "AMCEN01N_TR_PERCORSOpre", done = true });
		// Rows A to C, columns 5 to 7, even rows set half a step right; red hexagons can't be entered.
		List<tk2dSprite> hexagons = new List<tk2dSprite>();
		for (int r = 1; r <= 3; r++)
			for (int c = 5; c <= 7; c++)
			{
				tk2dSprite hex = Scene.Make("EXAGON_" + "ZABC"[r] + c, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
				hex.transform.position = new Vector3(1f + c * 0.3f + (r % 2 == 0 ? 0.15f : 0f), 1f + r * 0.5f, 0);
				hex.color = r == 2 && c == 6 ? Color.red : new Color(0, 0.5f, 1f);
				hexagons.Add(hex);
			}
		Func<string, tk2dSprite> hexagon = name => GameObject.Find("EXAGON_" + name).GetComponent<tk2dSprite>();
		Trigger_AM_AMCEN01N_percorso path = Trigger<Trigger_AM_AMCEN01N_percorso>(element.id, t =>
		{
			t.Exagons = hexagons;
			t.currentExagon = hexagon("A6");
			t.goalExagon = hexagon("C6");
		});
		Frames(1);

		Point(hexagon("B6").transform.position, true);
		Assert.Equal(hexagon("A6"), path.currentExagon);
		// Pointed at B5, then off the board below: the release enters nothing.
		Point(hexagon("B5").transform.position, false);
		Point(hexagon("A6").transform.position + new Vector3(0, -0.5f, 0), true);
		Assert.Equal(hexagon("A6"), path.currentExagon);

		Point(hexagon("B5").transform.position, true);
		Assert.Equal(hexagon("B5"), path.currentExagon);
		Assert.False(element.done);
		Point(hexagon("C6").transform.position, true);
		Assert.Equal(hexagon("C6"), path.currentExagon);
		Assert.True(element.done);
		Assert.False(path.enabled);
	}

	[Fact]
	public void NumberSequence_AWrongNumberStartsAgain_OneToFiveInOrderRunsTheTrigger()
	{
		LE_Trigger element = new LE_Trigger { id = "AMIND03_TR_NUMERI" };
		LogicElement video = new LE_VistaRavvicinata { id = "AMIND04_VR01", active = true };
		Scene.Location(element, video);
		GameObject[] numbers = new GameObject[7];
		for (int i = 1; i <= 6; i++) numbers[i] = Scene.Clickable(Scene.Make("Numeri"), "Numero" + i, "AM", new Vector3(i * 0.6f - 3f, -1.5f, 0), 0.4f);
		Trigger<Trigger_AM_AMIND03_numeri>(element.id, t =>
		{
			t.numero1 = numbers[1]; t.numero2 = numbers[2]; t.numero3 = numbers[3];
			t.numero4 = numbers[4]; t.numero5 = numbers[5]; t.numero6 = numbers[6];
		});
		Frames(1);
		Action<int[]> click = sequence => { foreach (int n in sequence) Click(numbers[n]); };

		click(new[] { 1, 2, 4, 3, 4, 5 });
		Assert.False(element.done);
		// Numero6 takes no part: it neither counts nor breaks the sequence.
		click(new[] { 1, 2, 3, 6, 4, 5 });
		Assert.True(element.done);
		Assert.False(video.active);
		Assert.False(numbers[1].collider.enabled);
	}

	[Fact]
	public void GuardAndCigarettes_PutDownWhileHeLooksAwayOnly_ThenHeSmokesDiesAndTheTriggerRuns()
	{
		LE_Trigger element = new LE_Trigger { id = "AMIND06_TR_GUARDIA" };
		LogicElement monologue = new LE_Monologue { id = "AMIND06_ML10" };
		Scene.Location(element, monologue, new InventoryItem { id = "ITEM_SIGARETTEAVVELENATE", active = true });
		tk2dSprite guard = Scene.Clickable(Scene.Make("Cella"), "Guardia", "AM", new Vector3(-2.5f, -1f, 0), 1f).AddComponent<tk2dSprite>();
		int idle = guard.GetSpriteIdByName("AMIND06_TR_OMARINO_01"), idle2 = guard.GetSpriteIdByName("AMIND06_TR_OMARINO_02");
		guard.spriteId = idle;
		GameObject cigarettes = Scene.Make("Sigarette", typeof(MeshRenderer));
		cigarettes.renderer.enabled = false;
		Trigger<Trigger_AM_AMIND06_guardia>(element.id, t => { t.guardia = guard; t.sigarette = cigarettes; });
		Action<int, int> waitTurn = (from, to) => { for (int n = 0; n < 1000 && guard.spriteId != from; n++) Frames(1); for (int n = 0; n < 1000 && guard.spriteId != to; n++) Frames(1); };

		// Offered while he faces the cell, the cigarettes only bring a remark, ended by a click.
		waitTurn(idle, idle2);
		DragItem("ITEM_SIGARETTEAVVELENATE", guard.gameObject);
		Seconds(1.5f);
		Point(new Vector3(2, -4, 0), true);
		Seconds(1f);
		Assert.True(monologue.done);
		Assert.True(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_SIGARETTEAVVELENATE"));
		Assert.False(cigarettes.renderer.enabled);

		waitTurn(idle2, idle);
		DragItem("ITEM_SIGARETTEAVVELENATE", guard.gameObject);
		Assert.True(cigarettes.renderer.enabled);
		Assert.False(LogicManager.InstanceLogicManager().FindItemIninventory("ITEM_SIGARETTEAVVELENATE"));
		Seconds(25f);
		Assert.Equal(guard.GetSpriteIdByName("AMIND06_TR_OMARINO_05"), guard.spriteId);
		Assert.False(element.done);
		Seconds(10f);
		Assert.True(element.done);
	}
}
