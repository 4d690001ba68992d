/*
 * Puzzle tests for several locations. Each test builds a minimal location with Scene.Location,
 * gives a minigame or trigger the children and fields it reads, then drives Input's pointer and
 * button frame by frame so the game's own per-frame code handles every click and drag. The helpers
 * turn scene objects into screen points, and Tap, TapScreen and DragItem hold each input state for
 * a set number of frames. Each test checks the states it passes through and ends with
 * Scene.AssertSolved or with the trigger's logic element done. SlideSolution computes a shortest
 * move list for the sliding-tile puzzle from the tiles' current rows and columns.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Locations AMIND08 to AMTAN01: each puzzle opened as the game opens it, played by clicks and drags through Interface.Update.
public class PuzzlesAMIND08ToAMTANTests : GameTest
{
	// ---- The player's hand ----

	// MinigameSuccess turns the raycast off until the minigame closes.
	static bool Reported { get { return !InputManager.raycastEnabled; } }

	/// <summary>
	/// GameObject.Find returns null when no active object has the name, and the evidence test uses
	/// that to show a scanned picture is gone.
	/// </summary>
	static GameObject Go(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Only valid for objects the main camera draws; inventory items sit under the GUI camera, so
	/// DragItem projects them through Interface.guiCamera instead.
	/// </summary>
	static Vector3 OnScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }
	/// <summary>
	/// Reflection on a public field by name, used for numbered fields such as slot1 to slot7.
	/// GetField finds only public fields, so a misspelt name gives null and SetValue then throws
	/// NullReferenceException.
	/// </summary>
	static void Set(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }

	/// <summary>
	/// Aims at the centre of the collider's bounds, so the object needs a collider. After a piece
	/// moves, the next Tap follows it to its new place.
	/// </summary>
	static void Tap(GameObject go) { TapScreen(OnScreen(go.collider.bounds.center)); }
	static void TapScreen(Vector3 screen)
	{
		Input.mousePosition = screen;
		// The button is held down for one full frame and then left up for one, so per-frame input
		// checks see the press and the release in separate updates.
		Input.Press(0);
		Frames(1);
		Input.Release(0);
		Frames(1);
	}

	// Drags an inventory item, button held, from its slot onto a point of the scene.
	static void DragItem(string item, Vector3 target)
	{
		// Matched by name; if the item is not in the inventory, Find returns null and the next
		// line throws.
		GameObject go = Interface.InventoryItemsObjs.Find(i => i.name == item);
		Input.mousePosition = Interface.guiCamera.WorldToScreenPoint(go.collider.bounds.center);
		Input.Press(0);
		// The pointer stays on the slot with the button down for 15 frames, then moves to the
		// target for 3 frames before release, and 2 more frames follow the release.
		Frames(15);
		Input.mousePosition = OnScreen(target);
		Frames(3);
		Input.Release(0);
		Frames(2);
	}

	/// <summary>
	/// The `i &amp;&amp;` test uses Unity's object truth value, so a destroyed item left in the
	/// list counts as absent.
	/// </summary>
	static bool InInventory(string item) { return Interface.InventoryItemsObjs.Exists(i => i && i.name == item); }

	// A trigger object of the location, on the AM layer, named as its logic element.
	static T Trigger<T>(string id) where T : Trigger_AM
	{
		// The trigger object gets a renderer and a box collider before its component is added, so
		// clicks and drops can hit it.
		GameObject go = Scene.Make(id, typeof(MeshRenderer), typeof(BoxCollider));
		go.layer = LayerMask.NameToLayer("AM");
		return go.AddComponent<T>();
	}

	// ---- Minigames ----

	[Fact]
	public void NumberGrid_CellsCycleOneToFive_ALatinSquareSolvesIt()
	{
		Scene.Location();
		// Starting digits, indexed [row, column]; cell CELL_rc shows start[r, c].
		int[,] start = { { 1, 1, 1, 1, 1 }, { 1, 4, 5, 2, 1 }, { 1, 1, 1, 5, 1 }, { 1, 2, 4, 1, 1 }, { 1, 1, 2, 1, 1 } };
		Scene.OpenMinigame("AMIND08_MG01", root =>
		{
			root.AddComponent<AMIND08_MG01>();
			for (int r = 0; r < 5; r++)
				for (int c = 0; c < 5; c++)
				{
					// Row 0 is the top line: cell (r, c) sits at x = c - 2, y = 2 - r, so CELL_00
					// is at (-2, 2) and CELL_44 at (2, -2).
					GameObject cell = Scene.Clickable(root, "CELL_" + r + c, "MG", new Vector3(c - 2, 2 - r, 0), 0.8f);
					// The digit lives in a child TextMesh, and the test reads that text as the
					// cell's value.
					Scene.Child(cell, "num", typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>().text = start[r, c].ToString();
				}
		});

		// Five clicks take a cell round 2, 3, 4, 5 and back to 1; the grid is not solved.
		for (int i = 0; i < 5; i++) Tap(Go("CELL_00"));
		Assert.Equal("1", Go("CELL_00").GetComponentInChildren<TextMesh>().text);
		Assert.False(Reported);

		// A Latin square: every row and every column holds 1 to 5 once (column 0 reads 1, 3, 2, 5,
		// 4).
		string[] square = { "15342", "34521", "23154", "52413", "41235" };
		for (int r = 0; r < 5; r++)
			for (int c = 0; c < 5; c++)
			{
				// Each cell is tapped until it shows its target. CELL_11 starts at 4 and needs no
				// taps; CELL_01 goes 1 to 5 in four taps. The loop relies on the 1-to-5 cycle and
				// would never end if a target were missing from it.
				GameObject cell = Go("CELL_" + r + c);
				while (cell.GetComponentInChildren<TextMesh>().text != square[r][c].ToString()) Tap(cell);
			}
		Scene.AssertSolved("AMIND08_MG01");
	}

	[Fact]
	public void MemoryPairs_AMismatchTurnsBack_SevenPairsSolveIt()
	{
		Scene.Location();
		Scene.OpenMinigame("AMIND09_MG01", root =>
		{
			AMIND09_MG01 memory = root.AddComponent<AMIND09_MG01>();
			GameObject panel = Scene.Child(root, "Tiles");
			// The panel's offset and scale place the 16 tiles one world unit apart: tile 0 at
			// local (0.4, 0.4) lands at (-3.5 + 2, -4 + 2) = (-1.5, -2), and tile 15 at (1.5, 1).
			panel.transform.localPosition = new Vector3(-3.5f, -4, 0);
			panel.transform.localScale = new Vector3(5, 5, 1);
			memory.tilesContainer = panel.transform;
			for (int i = 0; i < 16; i++)
				Scene.Clickable(panel, "Tile" + i, "MG", new Vector3(0.4f + 0.2f * (i % 4), 0.4f + 0.2f * (i / 4), 0), 0.015f).transform.localScale = Vector3.one * 8;
		});
		// The component builds game.tiles itself. The test expects 14 of the 16 tiles to carry a
		// symbol index of 0 or more, forming seven pairs, and the other two to carry a negative
		// index.
		AMIND09_MG01 game = Interface.minigameInstance.GetComponentInChildren<AMIND09_MG01>();
		List<AMIND09_MG01Tile> paired = game.tiles.FindAll(t => t.connectedIndex >= 0);
		Assert.Equal(14, paired.Count);

		// Two different symbols: the next click turns both back.
		AMIND09_MG01Tile a = paired[0], b = paired.Find(t => t.connectedIndex != paired[0].connectedIndex);
		// b is the first paired tile whose symbol differs from a's. The third tap, on a again, is
		// the click that turns the mismatched pair back.
		Tap(a.transform.gameObject);
		Tap(b.transform.gameObject);
		Tap(a.transform.gameObject);
		Assert.False(a.matched || b.matched);
		// The material offset is checked as well as the flags, so a tile whose face is still
		// showing would fail here.
		Assert.NotEqual(0.25f, a.transform.renderer.material.GetTextureOffset("_MainTex").y);

		// Symbol indices are taken as 0 to 6. The third tap in each round is the click after the
		// pair is shown, and the matched flags are checked after it.
		for (int s = 0; s < 7; s++)
		{
			List<AMIND09_MG01Tile> pair = paired.FindAll(t => t.connectedIndex == s);
			Tap(pair[0].transform.gameObject);
			Tap(pair[1].transform.gameObject);
			Tap(pair[0].transform.gameObject);
			Assert.True(pair[0].matched && pair[1].matched);
		}
		// The pause gives the last matched pair time to be handled before the solved check.
		Seconds(2.5f);
		Scene.AssertSolved("AMIND09_MG01");
	}

	[Fact]
	public void SwapPuzzle_ClickingThePickedPieceDropsIt_SwapsPutEveryPieceHome()
	{
		Scene.Location();
		Scene.OpenMinigame("AMIND10_MG01", root =>
		{
			root.AddComponent<AudioSource>();
			root.AddComponent<AMIND10_MG01>();
			// Every piece's picture starts at the slot1 corner: its collider sits on its own home cell.
			for (int k = 1; k <= 16; k++)
			{
				// All pieces share the root's position; only the collider centre differs, stepping
				// 0.356 per column and row. Piece k = 6 gets (0.356, -0.356), column 1, row 1.
				GameObject piece = Scene.Clickable(root, "slot" + k, "MG", Vector3.zero, 0.3f);
				piece.AddComponent<tk2dSprite>();
				piece.GetComponent<BoxCollider>().center = new Vector3((k - 1) % 4 * 0.356f, -((k - 1) / 4) * 0.356f, 0);
			}
		});
		// cell maps a piece's collider centre back to a cell index, column + 4 * row. An offset of
		// (0.712, -0.356) gives 2 + 4 * 1 = 6.
		Vector3 origin = Go("AMIND10_MG01(Clone)").transform.position;
		System.Func<int, int> cell = k =>
		{
			Vector3 p = Go("slot" + k).collider.bounds.center - origin;
			return Mathf.RoundToInt(p.x / 0.356f) + 4 * Mathf.RoundToInt(-p.y / 0.356f);
		};
		// On opening, the component has moved slot6 into cell 0; the rest of the test depends on
		// this exact starting layout.
		Assert.Equal(0, cell(6));

		// The second click on the picked piece only drops it.
		Tap(Go("slot1"));
		// slot1 starts in cell 6 and is still there after the second tap, and its tint returns to
		// white, so the pick highlight is cleared.
		Tap(Go("slot1"));
		Assert.Equal(6, cell(1));
		Assert.Equal(Color.white, Go("slot1").GetComponent<tk2dSprite>().color);

		// Cells are filled in order 0 to 15. `there` is the piece now in cell `home`; if that is
		// not piece home + 1, the two are swapped. Earlier cells already hold their own pieces, so
		// a swap never disturbs them.
		for (int home = 0; home < 16; home++)
		{
			int there = 1;
			while (cell(there) != home) there++;
			if (there == home + 1) continue;
			Tap(Go("slot" + (home + 1)));
			Tap(Go("slot" + there));
			Assert.Equal(home, cell(home + 1));
		}
		Scene.AssertSolved("AMIND10_MG01");
	}

	[Fact]
	public void PartsSwap_OnlyLikeKindsSwap_EveryPartUnderItsSocketSolvesIt()
	{
		Scene.Location();
		// Socket and part names match by kind and number. The parts start with EXT01 and EXT02
		// swapped and INT01 to INT03 rotated; all others are home.
		string[] sockets = { "EXT01", "EXT02", "EXT03", "EXT04", "EXT05", "EXT06", "INT01", "INT02", "INT03", "INT04", "INT05", "INT06" };
		string[] parts = { "EXT02", "EXT01", "EXT03", "EXT04", "EXT05", "EXT06", "INT02", "INT03", "INT01", "INT04", "INT05", "INT06" };
		Scene.OpenMinigame("AMIND11_MG01", root =>
		{
			root.AddComponent<AMIND11_MG01>();
			for (int i = 0; i < 12; i++)
			{
				GameObject socket = Scene.Child(root, "SOCKET_" + sockets[i]);
				// EXT sockets form the top row (y = 1) and INT sockets the bottom row (y = -1),
				// with x running from -2.5 to 2.5.
				socket.transform.localPosition = new Vector3(i % 6 - 2.5f, i < 6 ? 1 : -1, 0);
				Scene.Clickable(socket, parts[i], "MG", Vector3.zero, 0.6f);
			}
		});

		// An EXT part cannot take an INT place: the second click only drops the first.
		Tap(Go("EXT02"));
		// EXT02 and INT03 are of different kinds, so the test expects no swap.
		Tap(Go("INT03"));
		// The wait covers any swap movement before parents are compared; a completed swap shows up
		// as a change of parent socket.
		Seconds(1.2f);
		Assert.Equal("SOCKET_EXT01", Go("EXT02").transform.parent.name);
		Assert.Equal("SOCKET_INT02", Go("INT03").transform.parent.name);
		Assert.Equal(Color.white, Go("EXT02").renderer.material.color);

		// For each socket, the part with the socket's name is tapped, then the socket's current
		// child. SOCKET_INT01 holds INT02, so INT01 and INT02 swap; that leaves INT02 under
		// SOCKET_INT03, and the next round swaps it with INT03. Each socket is assumed to hold one
		// child.
		foreach (string part in sockets)
		{
			GameObject socket = Go("SOCKET_" + part);
			if (socket.transform.GetChild(0).name == part) continue;
			Tap(Go(part));
			Tap(socket.transform.GetChild(0).gameObject);
			Seconds(1.2f);
			Assert.Same(socket.transform, Go(part).transform.parent);
		}
		Scene.AssertSolved("AMIND11_MG01");
	}

	[Fact]
	public void FingerprintSlide_PiecesFollowThePointerInSteps_AllBackInPlaceSolvesIt()
	{
		Scene.Location();
		int[] offX = { 0, 1, 0, -1, 0, 0, 0 }, offY = { 2, -3, 1, 2, -2, 3, -1 };
		Scene.OpenMinigame("AMIND13_MG01", root =>
		{
			root.AddComponent<AudioSource>();
			AMIND13_MG01 game = root.AddComponent<AMIND13_MG01>();
			game.fingerprint = Scene.Child(root, "fingerprint");
			game.slotStartOffsetsX = offX;
			game.slotStartOffsetsY = offY;
			for (int i = 0; i < 7; i++)
			{
				// Home places lie in a row 1.2 apart, x from -3.6 to 3.6. The four edge children
				// sit 0.4 from the centre and are the points the frame limits apply to.
				GameObject piece = Scene.Clickable(root, "slot" + (i + 1), "MG", new Vector3(i * 1.2f - 3.6f, 0, 0), 0.8f);
				piece.AddComponent<tk2dSprite>();
				Scene.Child(piece, "top").transform.localPosition = new Vector3(0, 0.4f, 0);
				Scene.Child(piece, "bottom").transform.localPosition = new Vector3(0, -0.4f, 0);
				Scene.Child(piece, "left").transform.localPosition = new Vector3(-0.4f, 0, 0);
				Scene.Child(piece, "right").transform.localPosition = new Vector3(0.4f, 0, 0);
				Set(game, "slot" + (i + 1), piece);
			}
			// The anchors mark the frame edges: 3 above and below the origin, 4.5 left and right.
			game.AnchorTop = Scene.Child(root, "AnchorTop");
			game.AnchorTop.transform.localPosition = new Vector3(0, 3, 0);
			game.AnchorBottom = Scene.Child(root, "AnchorBottom");
			game.AnchorBottom.transform.localPosition = new Vector3(0, -3, 0);
			game.AnchorLeft = Scene.Child(root, "AnchorLeft");
			game.AnchorLeft.transform.localPosition = new Vector3(-4.5f, 0, 0);
			game.AnchorRight = Scene.Child(root, "AnchorRight");
			game.AnchorRight.transform.localPosition = new Vector3(4.5f, 0, 0);
		});
		Vector3 origin = Go("AMIND13_MG01(Clone)").transform.position;
		Assert.Equal(origin + new Vector3(-3.6f, 2 * 0.237f, 0), Go("slot1").transform.position);

		// Picked, a piece follows the pointer in whole steps; let go one step off its place, nothing is solved.
		System.Action<int, float> slide = (i, stepsOff) =>
		{
			// A tap picks the piece, the pointer moves to its home x and stepsOff steps up, and a
			// second tap drops it. stepsOff 0 puts the piece back in place.
			GameObject piece = Go("slot" + (i + 1));
			Tap(piece);
			// The piece follows the cursor, which the GUI camera places.
			Input.mousePosition = GuiCamera.WorldToScreenPoint(origin + new Vector3(i * 1.2f - 3.6f, stepsOff * 0.237f, 0));
			Frames(2);
			Tap(piece);
		};
		slide(0, 1);
		Assert.Equal(origin + new Vector3(-3.6f, 0.237f, 0), Go("slot1").transform.position);
		Assert.False(Reported);
		// A fast drag, 28 steps up in one frame, stops the piece at the frame's top edge.
		slide(1, 25);
		// The limit applies to the piece's top edge child, not its centre, and is compared to
		// three decimals.
		Assert.Equal(origin.y + 3, Go("slot2").transform.FindChild("top").position.y, 3);

		// Every piece, including slot2 stopped at the edge, goes back to offset 0; Reported turns
		// true only after the last one.
		for (int i = 0; i < 7; i++) slide(i, 0);
		Assert.True(Reported);
		Scene.AssertSolved("AMIND13_MG01");
	}

	[Fact]
	public void Disguise_ArrowsCycleEachFeatureWithWrap_TheRightTripleSolvesIt()
	{
		Scene.Location();
		Scene.OpenMinigame("AMIND14_MG01", root =>
		{
			root.AddComponent<AudioSource>();
			AMIND14_MG01 game = root.AddComponent<AMIND14_MG01>();
			// The winning triple the test sets; the component is expected to report success only
			// when all three sprites match it.
			game.winEyes = EyesTypes.Eyes02;
			game.winMustache = MustachesTypes.Mustache03;
			game.winBeard = BeardTypes.beard01;
			game.eyesSprite = Scene.Child(root, "eyesSprite", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			game.mustachesSprite = Scene.Child(root, "mustachesSprite", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			game.beardSprite = Scene.Child(root, "beardSprite", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			for (int i = 1; i <= 3; i++)
			{
				Scene.Clickable(root, "btArrowLeft" + i, "MG", new Vector3(-2, 2 - i, 0), 0.5f);
				Scene.Clickable(root, "btArrowRight" + i, "MG", new Vector3(2, 2 - i, 0), 0.5f);
			}
		});
		AMIND14_MG01 disguise = Interface.minigameInstance.GetComponentInChildren<AMIND14_MG01>();
		// The mustache sprite starts inactive, which is the no-mustache state the next step starts
		// from.
		Assert.False(disguise.mustachesSprite.gameObject.activeSelf);

		// Left from no mustache wraps round to the last one.
		Tap(Go("btArrowLeft2"));
		Assert.True(disguise.mustachesSprite.gameObject.activeSelf);
		// Mustache03 is also winMustache, so this feature is already right.
		Assert.Equal("AMIND14_MG01_Mustache03", disguise.mustachesSprite.GetCurrentSpriteDef().name);
		// Two right clicks on row 1 move the eyes; the test relies on them ending on Eyes02.
		Tap(Go("btArrowRight1"));
		Tap(Go("btArrowRight1"));
		// Two of three right is not enough.
		Tap(Go("btArrowLeft3"));
		Tap(Go("btArrowLeft3"));
		// Two left clicks from the start reach beard02, one short of winBeard.
		Assert.Equal("AMIND14_MG01_beard02", disguise.beardSprite.GetCurrentSpriteDef().name);
		Assert.False(Reported);
		// The third left click brings the beard to beard01, so Eyes02, Mustache03 and beard01 all
		// match.
		Tap(Go("btArrowLeft3"));
		Scene.AssertSolved("AMIND14_MG01");
	}

	[Fact]
	public void Statues_PartsSwapWithinTheirKind_AWholeStatueStopsTrembling_FourWholeStatuesSolveIt()
	{
		Scene.Location();
		string[] kinds = { "Leg", "Body", "Arms", "Head" };
		Scene.OpenMinigame("AMMIS03_MG01", root =>
		{
			root.AddComponent<AudioSource>();
			root.AddComponent<AMMIS03_MG01>();
			for (int s = 1; s <= 4; s++)
			{
				// Statue s has its anchor at x = 2s - 5, so statues 1 to 4 stand at -3, -1, 1 and
				// 3. statueOf inverts this: x = -3 gives (-3 + 5) / 2 = 1.
				Scene.Child(root, "Statue" + s + "Anchor").transform.localPosition = new Vector3(2 * s - 5, -2, 0);
				foreach (string kind in kinds)
				{
					GameObject part = Scene.Clickable(root, "bt_" + kind + s, "MG", Vector3.zero, 0.5f);
					part.AddComponent<tk2dSprite>();
					part.AddComponent<Animation>();
					Scene.Child(part, "top").transform.localPosition = new Vector3(0, 0.6f, 0);
				}
			}
		});
		// Rounding makes statueOf tolerate small offsets in a part's x position; parts are only
		// expected to line up on their statue's anchor x.
		System.Func<string, int> statueOf = part => Mathf.RoundToInt((Go(part).transform.position.x + 5) / 2);

		// A leg then a head: the head is picked instead, nothing moves. Pointing at another leg meanwhile darkens it, then restores it.
		Vector3 leg = Go("bt_Leg1").transform.position, head = Go("bt_Head1").transform.position;
		Tap(Go("bt_Leg1"));
		Input.mousePosition = OnScreen(Go("bt_Leg2").transform.position);
		Frames(2);
		// While a leg is picked, hovering another leg darkens it (green channel 0.4); moving the
		// pointer away to (0, 3) brings it back to 1.
		Assert.Equal(0.4f, Go("bt_Leg2").GetComponent<tk2dSprite>().color.g, 3);
		Input.mousePosition = OnScreen(new Vector3(0, 3, 0));
		Frames(2);
		Assert.Equal(1f, Go("bt_Leg2").GetComponent<tk2dSprite>().color.g, 3);
		Tap(Go("bt_Head1"));
		Seconds(1.1f);
		Assert.Equal(leg, Go("bt_Leg1").transform.position);
		Assert.Equal(head, Go("bt_Head1").transform.position);

		bool legSwapped = false;
		foreach (string kind in kinds)
			for (int s = 1; s <= 4; s++)
			{
				// For each kind and statue, `there` is the part of that kind standing on statue s.
				// If it is not the wanted part, the wanted part is tapped first, then `there`.
				string wanted = "bt_" + kind + s, there = wanted;
				for (int k = 1; k <= 4; k++) if (statueOf("bt_" + kind + k) == s) there = "bt_" + kind + k;
				if (there == wanted) continue;
				Tap(Go(wanted));
				// A picked leg trembles while it stays off its own statue.
				if (kind == "Leg") Assert.True(Go(wanted).animation.isPlaying);
				Tap(Go(there));
				// The leg now on its own statue stops trembling.
				if (kind == "Leg") { Assert.False(Go(wanted).animation.isPlaying); legSwapped = true; }
				Seconds(1.1f);
				Assert.Equal(s, statueOf(wanted));
			}
		// Ensures at least one leg swap ran, so the trembling checks above were really made.
		Assert.True(legSwapped);
		Scene.AssertSolved("AMMIS03_MG01");
	}

	[Fact]
	public void LighterAndPassword_AfterTheMonologue_GoalsOnlyInOrderWhileLit_TheFifthSolvesIt()
	{
		LogicElement monologue = new LE_Monologue { id = "AMMIS06_ML06" };
		// ITEM_HDD is declared but not given; it is the minigame's unlockItem, and the last
		// assertion counts it in the inventory.
		Scene.Location(monologue, new LE_Minigame { id = "AMMIS06_MG01", active = true, unlockItem = new[] { "ITEM_HDD" } }, new InventoryItem { id = "ITEM_HDD" });
		DialogueManager talk = GameObject.Find("LogicManager").GetComponent<DialogueManager>();
		// Registers the monologue's line under its id in the dialogue manager's current act, so
		// the monologue can play when the minigame opens.
		talk.currentActMonologues["AMMIS06_ML06"] = new fraseDialogo { id = "AMMIS06_ML06", character = "RAVEN", pos = "left", frase = "The flame shows the code.", show = false };
		Camera.main.gameObject.AddComponent<Bloom>();
		Scene.OpenMinigame("AMMIS06_MG01", root =>
		{
			AMMIS06_MG01 game = root.AddComponent<AMMIS06_MG01>();
			game.zippo = Scene.Child(root, "zippo");
			Scene.Child(root, "zippo_light", typeof(Light));
			game.goal = Scene.Clickable(root, "goal", "MG", new Vector3(-4, 3, 0), 0.5f);
			game.GoalsList = new List<GameObject>();
			game.PasswordList = new List<GameObject>();
			for (int i = 1; i <= 5; i++)
			{
				GameObject goal = Scene.Clickable(root, "goal" + i, "MG", new Vector3(i * 1.5f - 4.5f, 0, 0), 0.6f);
				// Each goal has a hidden PSW child. Its matching password sprite psw1 to psw5 is
				// also hidden, and the test reads a shown psw renderer as that goal counted.
				Scene.Child(goal, "PSW", typeof(MeshRenderer)).renderer.enabled = false;
				game.GoalsList.Add(goal);
				GameObject password = Scene.Child(root, "psw" + i, typeof(tk2dSprite), typeof(FadeObject));
				password.renderer.enabled = false;
				Scene.Child(password, "sparks", typeof(ParticleSystem));
				game.PasswordList.Add(password);
			}
			foreach (string fx in new[] { "smoke", "fire", "fireDust", "scintille" })
				Set(game, fx, Scene.Child(root, fx, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
		});

		// The monologue the puzzle unlocks plays first; the click that ends it does not reach the puzzle.
		Seconds(1f);
		// The monologue must still be running after a second.
		Assert.True(talk.isMonologueActive);
		Tap(Go("goal1"));
		Seconds(1f);
		Assert.True(monologue.done);
		// psw1 stays hidden, so the tap that ended the monologue did not count as goal 1.
		Assert.False(Go("psw1").renderer.enabled);

		// Out of order: ignored.
		Tap(Go("goal2"));
		// Goal 2 before goal 1 leaves psw2 hidden.
		Assert.False(Go("psw2").renderer.enabled);

		// Goals 1 to 5 in order; each shows its password at once.
		for (int i = 1; i <= 5; i++)
		{
			Tap(Go("goal" + i));
			Assert.True(Go("psw" + i).renderer.enabled);
		}
		// The in-game menu, opened as Escape opens it and continued, gives input back before the puzzle closes: a
		// further lit click reports no second success.
		Object.Instantiate(Resources.Load("Prefabs/GUI/InGameMenu"));
		// One frame lets the instantiated menu start before its Continue button is clicked through
		// the menu's own camera.
		Frames(1);
		Click(Go("InGameMenu(Clone)/Continue"), Go("IGMENU_Camera").camera);
		Tap(Go("goal5"));
		Scene.AssertSolved("AMMIS06_MG01");
		// The unlock item appears exactly once, so success was handled only once.
		Assert.Single(Interface.InventoryItemsObjs, i => i.name == "ITEM_HDD");
	}

	[Fact]
	public void SlidingTiles_OnlyTilesNextToTheHoleMove_AllHomeSolvesIt()
	{
		Scene.Location();
		Scene.OpenMinigame("AMOCT01N_MG01", root =>
		{
			// The root is scaled by 3. The tiles' places come from the component, which fills each
			// tile's r and c; the test only reads them.
			root.transform.localScale = new Vector3(3, 3, 1);
			AMOCT01N_MG01 puzzle = root.AddComponent<AMOCT01N_MG01>();
			puzzle.tiles = new AMOCT01N_MG01Tile[9];
			for (int i = 0; i < 9; i++)
			{
				puzzle.tiles[i] = new AMOCT01N_MG01Tile { transform = Scene.Clickable(root, "Tile" + i, "MG", Vector3.zero, 0.25f).transform, ID = i, isHole = i == 8 };
				puzzle.tiles[i].transform.localScale = Vector3.one;
			}
		});
		AMOCT01N_MG01 game = Interface.minigameInstance.GetComponentInChildren<AMOCT01N_MG01>();
		// After the opening settles, the shuffled board must not count as solved.
		Seconds(1f);
		Assert.False(Reported);

		AMOCT01N_MG01Tile hole = game.tiles[8];
		// Any tile more than one row-plus-column step from the hole. On a 3 x 3 board one always
		// exists: even with the hole in the centre, the four corners are two steps away.
		AMOCT01N_MG01Tile far = System.Array.Find(game.tiles, t => Mathf.Abs(t.r - hole.r) + Mathf.Abs(t.c - hole.c) > 1);
		int r = far.r, c = far.c;
		Tap(far.transform.gameObject);
		// The far tile's cell is unchanged after the tap.
		Assert.Equal(r * 3 + c, far.r * 3 + far.c);

		foreach (int tile in SlideSolution(game.tiles)) Tap(game.tiles[tile].transform.gameObject);
		Scene.AssertSolved("AMOCT01N_MG01");
	}

	// The fewest moves that bring each tile back to its cell (tile i in cell i, the hole last), by breadth-first search.
	static List<int> SlideSolution(AMOCT01N_MG01Tile[] tiles)
	{
		// The board is encoded as a 9-character string, cell r * 3 + c holding the tile's ID digit
		// and '8' the hole. The hole at row 1, column 2 puts '8' at index 5.
		char[] board = new char[9];
		foreach (AMOCT01N_MG01Tile t in tiles) board[t.r * 3 + t.c] = (char)('0' + t.ID);
		// from maps each reached layout to the one it came from; the start maps to null, which
		// stops the walk back at the end.
		Dictionary<string, string> from = new Dictionary<string, string> { { new string(board), null } };
		Queue<string> queue = new Queue<string>();
		queue.Enqueue(new string(board));
		// If the start is already solved, the loop never runs and no moves are returned. A layout
		// that cannot reach the goal empties the queue, and Dequeue then throws
		// InvalidOperationException.
		while (!from.ContainsKey("012345678"))
		{
			string s = queue.Dequeue();
			int h = s.IndexOf('8');
			// Neighbours of the hole at h: above, below, left unless in column 0, right unless in
			// column 2, with -1 marking an excluded side. For h = 3 this gives 0, 6, -1, 4.
			foreach (int n in new[] { h - 3, h + 3, h % 3 > 0 ? h - 1 : -1, h % 3 < 2 ? h + 1 : -1 })
			{
				// Drops the -1 markers and the rows off the board.
				if (n < 0 || n > 8) continue;
				char[] next = s.ToCharArray();
				// Slides the neighbour's tile into the hole; the hole moves to n.
				next[h] = next[n];
				next[n] = '8';
				// Breadth-first order means the first time a layout is reached is by a shortest
				// path, so later paths to it are not kept.
				if (!from.ContainsKey(new string(next))) { from[new string(next)] = s; queue.Enqueue(new string(next)); }
			}
		}
		List<int> moves = new List<int>();
		// Walking back from the goal, the tile moved at each step is the one standing in s where
		// the hole was in the layout before. For "012345786" to "012345678", the hole was at index
		// 7, and s holds '7' there, so tile 7 is tapped. Insert at 0 reverses the walk.
		for (string s = "012345678"; from[s] != null; s = from[s]) moves.Insert(0, s[from[s].IndexOf('8')] - '0');
		return moves;
	}

	[Fact]
	public void Cylinders_EachClickTurnsNinety_AllOnTheirGoalSolvesIt()
	{
		Scene.Location();
		// Starting and goal angles per cylinder: 0 to 90, 90 to 90, 180 to 0.
		int[] from = { 0, 90, 180 }, goal = { 90, 90, 0 };
		Scene.OpenMinigame("AMOCT04_MG01", root =>
		{
			AMOCT04_MG01 puzzle = root.AddComponent<AMOCT04_MG01>();
			puzzle.cylinders = new AMOCT04_MG01Cylinder[3];
			for (int i = 0; i < 3; i++)
				puzzle.cylinders[i] = new AMOCT04_MG01Cylinder { transform = Scene.Clickable(root, "Cylinder" + i, "MG", new Vector3(i * 1.5f - 1.5f, 0, 0), 1f).transform, rotation = from[i], goalRotation = goal[i] };
			puzzle.gears = new[] { new AMOCT04_MG01Gear { transform = Scene.Child(root, "Gear").transform } };
		});
		AMOCT04_MG01 game = Interface.minigameInstance.GetComponentInChildren<AMOCT04_MG01>();

		// Cylinder 1 turned off its goal; the other two put on theirs: not solved.
		Tap(Go("Cylinder1"));
		// Cylinder1 goes 90 to 180, Cylinder0 0 to 90, and Cylinder2 twice, 180 to 270 and then
		// back to 0; the test expects the angle to wrap to 0, not 360.
		Tap(Go("Cylinder0"));
		Tap(Go("Cylinder2"));
		Tap(Go("Cylinder2"));
		Assert.Equal(new[] { 90, 180, 0 }, System.Array.ConvertAll(game.cylinders, c => c.rotation));
		Assert.False(Reported);

		// Three more turns bring it round to its goal.
		for (int i = 0; i < 3; i++) Tap(Go("Cylinder1"));
		// Three more turns take Cylinder1 from 180 through 270 and 0 to 90, its goal.
		Scene.AssertSolved("AMOCT04_MG01");
	}

	// The minigame frame a prefab holds: skip, info, reset and quit buttons and their texts.
	static void Window(GameObject root)
	{
		MinigameWindow window = Scene.Child(root, "MinigameWindow").AddComponent<MinigameWindow>();
		// The window starts not skippable; the rings test expects the correct key to change this.
		window.notSkippable = true;
		window.skipButton = Scene.Clickable(window.gameObject, "SKIP", "MG", new Vector3(5, -4, 0), 0.5f);
		window.skipButton.AddComponent<tk2dSprite>();
		Scene.Child(window.skipButton, "SKIP_text", typeof(TextMesh));
		window.infoButton = Scene.Clickable(window.gameObject, "INFO", "MG", new Vector3(4, -4, 0), 0.5f);
		Scene.Child(window.infoButton, "INFO_text", typeof(TextMesh));
		window.resetButton = Scene.Clickable(window.gameObject, "RESET", "MG", new Vector3(3, -4, 0), 0.5f);
		window.quitButton = Scene.Clickable(window.gameObject, "QUIT", "MG", new Vector3(2, -4, 0), 0.5f);
	}

	[Fact]
	public void RingsAndKeys_ALockedRingStays_TheKeyOnItsLockFreesIt_AllRingsAtZeroSolveIt()
	{
		List<LogicElement> logic = new List<LogicElement> { new LogicElement { id = "AMOCT08_ML02", done = true }, new InventoryItem { id = "ITEM_IRONMAIDENKEY1", active = true } };
		// Keys 2 to 5 were used on an earlier visit.
		for (int k = 2; k <= 5; k++) logic.Add(new LogicElement { id = "AMOCT09_MG01_KEY" + k, done = false });
		// Key 1 is an active item, and the earlier monologue is done.
		Scene.Location(logic.ToArray());
		Scene.OpenMinigame("AMOCT09_MG01", root =>
		{
			AMOCT09_MG01 puzzle = root.AddComponent<AMOCT09_MG01>();
			puzzle.circles = new AMOCT09_MG01Circle[5];
			for (int i = 0; i < 5; i++)
			{
				// All five rings share one centre at local (2, 0, 0); ring 4's position is used as
				// the click centre.
				puzzle.circles[i] = new AMOCT09_MG01Circle { transform = Scene.Child(root, "circle" + i).transform };
				puzzle.circles[i].transform.localPosition = new Vector3(2, 0, 0);
			}
			// Locks 1 to 5 are stacked at x = -3, y = 2.3, 1.1, -0.1, -1.3 and -2.5, assigned to
			// keyColliders1 to keyColliders5.
			for (int k = 1; k <= 5; k++) Set(puzzle, "keyColliders" + k, Scene.Clickable(root, "lock" + k, "MG", new Vector3(-3, 3.5f - 1.2f * k, 0), 0.8f));
			Window(root);
		});
		AMOCT09_MG01 game = Interface.minigameInstance.GetComponentInChildren<AMOCT09_MG01>();
		// The turn helper taps right of the centre, mid-ring: ring 0 at 5% of the screen height,
		// ring r at (10.5 + 5r)%, so ring 1 at 15.5%, between 13% and 18%, and ring 4 at 30.5%.
		Vector3 center = OnScreen(Go("circle4").transform.position);
		// A click's ring is its distance from the centre: 13% of the screen height, then 5% a ring.
		System.Action<int> turn = ring => TapScreen(center + new Vector3((ring == 0 ? 0.05f : (10.5f + 5 * ring) / 100f) * Screen.height, 0, 0));
		Seconds(0.6f);

		turn(0);
		Assert.Equal(90f, game.circles[0].rotation);
		// Key 1 on lock 2 leaves ring 0 locked and the key in the inventory.
		DragItem("ITEM_IRONMAIDENKEY1", Go("lock2").transform.position);
		Assert.True(game.circles[0].locked);
		Assert.True(InInventory("ITEM_IRONMAIDENKEY1"));

		// Key 1 on its own lock frees ring 0, uses up the key and makes the window skippable; the
		// test expects the AMOCT09_MG01_KEY1 element to stay not done.
		DragItem("ITEM_IRONMAIDENKEY1", Go("lock1").transform.position);
		Assert.False(game.circles[0].locked);
		Assert.False(InInventory("ITEM_IRONMAIDENKEY1"));
		Assert.False(LogicManager.FindLeInLogic("AMOCT09_MG01_KEY1").done);
		Assert.False(Go("MinigameWindow").GetComponent<MinigameWindow>().notSkippable);

		// At most four quarter turns per ring, which covers any multiple of 90; the cap also ends
		// the loop if a ring does not move.
		for (int ring = 0; ring < 5; ring++)
			for (int i = 0; i < 4 && game.circles[ring].rotation % 360 != 0; i++) turn(ring);
		Seconds(1f);
		Scene.AssertSolved("AMOCT09_MG01");
	}

	[Fact]
	public void GlobeCities_OnlyTheNextCityCounts_TheLastNameTypedSolvesIt()
	{
		Scene.Location();
		string[] names = { "LONDON", "CAIRO", "TOKYO" };
		Scene.OpenMinigame("AMOCT10_MG01", root =>
		{
			AMOCT10_MG01 globe = root.AddComponent<AMOCT10_MG01>();
			GameObject earth = Scene.Child(root, "earth");
			// The component's parts are wired by hand. The cities are children of the earth at x =
			// -2, 0 and 2, placed in front of it at z = -1.
			globe.globalSphere = earth.transform;
			globe.cloudsSphere = Scene.Child(root, "clouds").transform;
			globe.lineSphere = Scene.Child(root, "lines").transform;
			globe.halo = Scene.Child(root, "halo").transform;
			globe.directionalLight = Scene.Child(root, "sun", typeof(Light)).GetComponent<Light>();
			globe.cityText = Scene.Child(root, "cityText", typeof(TextMesh)).GetComponent<TextMesh>();
			globe.lastCityText = Scene.Child(root, "lastCityText", typeof(TextMesh)).GetComponent<TextMesh>();
			globe.cities = new AMOCT10_MG01City[3];
			for (int i = 0; i < 3; i++)
				globe.cities[i] = new AMOCT10_MG01City { transform = Scene.Clickable(earth, "city" + i, "MG", new Vector3(2 * i - 2, 0, -1), 0.5f).transform, textID = names[i] };
		});
		AMOCT10_MG01 game = Interface.minigameInstance.GetComponentInChildren<AMOCT10_MG01>();
		// On opening, cityIndex is 1 and city0 is shown, so the first city already counts.
		Assert.Equal(1, game.cityIndex);
		Assert.True(Go("city0").renderer.enabled);

		// city2 is not next in order: the index stays 1 and city2 stays hidden.
		Tap(Go("city2"));
		Assert.Equal(1, game.cityIndex);
		Assert.False(Go("city2").renderer.enabled);

		Tap(Go("city1"));
		Tap(Go("city2"));
		Assert.Equal(3, game.cityIndex);
		// With cityIndex at 3 success is not yet reported; after two seconds the text shows the
		// last city's name and the puzzle is solved.
		Assert.False(Reported);
		Seconds(2f);
		Assert.Equal("TOKYO", game.cityText.text);
		Scene.AssertSolved("AMOCT10_MG01");
	}

	[Fact]
	public void EvidenceBoard_ADropShortOfTheFrameAndABoardClickDoNothing_AWrongPictureIsSentBack_BothEvidencesSolveIt()
	{
		Scene.Location();
		Scene.OpenMinigame("AMTAN01_MG01", root =>
		{
			AMTAN01_MG01 board = root.AddComponent<AMTAN01_MG01>();
			// Materials for pictures and HUD come from shaders found by name.
			board.picMaterial = new Material(Shader.Find("Pictures"));
			board.hudMaterial = new Material(Shader.Find("Hud"));
			// The board: a 16 x 10 grid of 64 pixel tiles, its background clickable behind the pictures.
			GameObject box = Scene.Clickable(root, "picContainer", "MG", new Vector3(-3, 2.5f, 0), 1);
			// The collider is set in board pixels, 1024 by 640 centred at (512, -320), and the
			// 0.003 scale makes it 3.072 by 1.92 world units.
			box.transform.localScale = new Vector3(0.003f, 0.003f, 1);
			box.GetComponent<BoxCollider>().center = new Vector3(512, -320, 10);
			box.GetComponent<BoxCollider>().size = new Vector3(1024, 640, 1);
			board.picContainer = box.transform;
			tk2dSpriteCollectionData atlas = new tk2dSpriteCollectionData();
			for (int i = 0; i < 60; i++) atlas.GetSpriteIdByName("img" + i);
			// Pictures get sprite ids 47, 49 and 51; each covers its 128 pixel square down and right of its corner.
			for (int i = 0; i < 3; i++)
			{
				// Every picture starts at the board's corner with a 120 box centred at (64, -64)
				// pixels.
				GameObject pic = Scene.Clickable(box, "pic" + i, "MG", Vector3.zero, 120f);
				pic.transform.localScale = Vector3.one;
				pic.AddComponent<tk2dSprite>().collection = atlas;
				pic.GetComponent<BoxCollider>().center = new Vector3(64, -64, 0);
			}
			// The nine HUD circles and the PicFrame drop target share the point (-1, 0, 0).
			for (int i = 1; i <= 9; i++) Scene.Child(root, "HudCircle0" + i, typeof(MeshRenderer)).transform.localPosition = new Vector3(-1, 0, 0);
			Scene.Clickable(root, "PicFrame", "MG", new Vector3(-1, 0, 0), 1f);
			foreach (string hud in new[] { "PicThumb", "hudLoading", "hudPicScan" }) Scene.Child(root, hud, typeof(tk2dSprite));
			board.MGCamera = Scene.Child(root, "MGCamera", typeof(Camera)).GetComponent<Camera>();
			// Only sprite ids 47 and 51 are evidence, so pic0 and pic2 are wanted and pic1, id 49,
			// is the decoy.
			board.evidences = new List<AMCENT01_MG01Evidence>();
			foreach (int id in new[] { 47, 51 })
				board.evidences.Add(new AMCENT01_MG01Evidence { thumbnail = Scene.Child(root, "evidence" + id, typeof(tk2dSprite)).transform, spriteID = id });
		});
		AMTAN01_MG01 game = Interface.minigameInstance.GetComponentInChildren<AMTAN01_MG01>();
		// The component builds game.areas itself, one per picture.
		Area decoy = game.areas.Find(a => a.pic.name == "pic1");
		Seconds(1f);
		System.Action<string, Vector3> drop = (pic, to) =>
		{
			// The picture is pressed for 2 frames, dragged for 3, then released.
			Input.mousePosition = OnScreen(Go(pic).collider.bounds.center);
			Input.Press(0);
			Frames(2);
			Input.mousePosition = OnScreen(to);
			Frames(3);
			Input.Release(0);
			Frames(1);
		};

		// Let go short of the frame: no scan, the picture stays large; a click on the bare board changes nothing.
		drop("pic1", Go("pic1").collider.bounds.center + Vector3.right);
		Seconds(0.5f);
		TapScreen(OnScreen(new Vector3(-0.3f, 0.8f, -7)));
		Assert.Equal(384f, decoy.rect.width);

		// Scanned and refused: back to the board.
		drop("pic1", Go("PicFrame").transform.position);
		// The wait covers the scan and its result.
		Seconds(3.5f);
		Assert.False(game.evidences[0].found || game.evidences[1].found);
		Assert.True(Go("pic1").activeSelf);
		Assert.Equal(128f, decoy.rect.width);

		drop("pic0", Go("PicFrame").transform.position);
		Seconds(3.5f);
		Assert.True(game.evidences[0].found);
		// A found picture is gone from the scene and from the areas, yet success waits for the
		// second evidence.
		Assert.Null(Go("pic0"));
		Assert.DoesNotContain(game.areas, a => a.pic.name == "pic0");
		Assert.False(Reported);
		drop("pic2", Go("PicFrame").transform.position);
		Seconds(3.5f);
		Scene.AssertSolved("AMTAN01_MG01");
	}

	// ---- Triggers ----

	[Fact]
	public void ColouredKeys_AKeyDroppedElsewhereStays_TheLastLampLitEndsTheTrigger()
	{
		// Colour names are used as they stand in the lamp, flare and logic element names.
		string[] colours = { "Blu", "Arancio", "Rosso", "Verde", "Magenta", "Ciano", "Giallo" };
		LE_Trigger le = new LE_Trigger { id = "AMIND08_TR_COBRA" };
		List<LogicElement> logic = new List<LogicElement> { le, new InventoryItem { id = "ITEM_COBRAKEY_BLU", active = true }, new InventoryItem { id = "ITEM_COBRAKEY_ROSSO", active = true } };
		// Five lamps were lit on an earlier visit.
		foreach (string colour in colours) logic.Add(new LogicElement { id = "AMIND08_luce" + colour, active = true, done = colour != "Blu" && colour != "Rosso" });
		// Only the Blu and Rosso lamps are still not done.
		Scene.Location(logic.ToArray());
		Trigger_AM_AMIND08_cobra cobra = Trigger<Trigger_AM_AMIND08_cobra>(le.id);
		cobra.transform.position = new Vector3(2, 0, 0);
		foreach (string colour in colours)
		{
			// Each lamp is a child with a LensFlare and starts hidden; its luce and lens fields
			// are set by reflection.
			GameObject lamp = Scene.Child(cobra.gameObject, "AMIND08_luce" + colour, typeof(MeshRenderer), typeof(LensFlare));
			lamp.renderer.enabled = false;
			Set(cobra, "luce" + colour, lamp);
			Set(cobra, "lens" + colour, lamp.GetComponent<LensFlare>());
		}
		// After startup, lamps whose elements are done are shown (Verde) and the others stay
		// hidden (Blu).
		Seconds(0.6f);
		Assert.True(cobra.luceVerde.renderer.enabled);
		Assert.False(cobra.luceBlu.renderer.enabled);

		// Dropped at (-2, -3), away from the trigger at (2, 0): nothing lights and the key is
		// kept.
		DragItem("ITEM_COBRAKEY_BLU", new Vector3(-2, -3, 0));
		Assert.False(cobra.luceBlu.renderer.enabled);
		Assert.True(InInventory("ITEM_COBRAKEY_BLU"));

		DragItem("ITEM_COBRAKEY_BLU", cobra.transform.position);
		Assert.True(cobra.luceBlu.renderer.enabled && cobra.lensBlu.enabled);
		Assert.True(LogicManager.FindLeInLogic("AMIND08_luceBlu").done);
		Assert.False(InInventory("ITEM_COBRAKEY_BLU"));
		// One lamp is still unlit, so the trigger is not yet done.
		Assert.False(le.done);

		DragItem("ITEM_COBRAKEY_ROSSO", cobra.transform.position);
		// The last key finishes the trigger, which turns its component and collider off.
		Assert.True(le.done);
		Assert.False(cobra.enabled);
		Assert.False(cobra.collider.enabled);
	}

	[Fact]
	public void Candles_TheWrongButtonPutsThemBackAndTheHintsOnce_SixBlueCandlesEndTheTrigger()
	{
		LE_Trigger le = new LE_Trigger { id = "AMIND13_TR_CANDELE" };
		Scene.Location(le);
		Trigger_AM_AMIND13_candele candles = Trigger<Trigger_AM_AMIND13_candele>(le.id);
		// Material names are set so the tests can tell the flames apart; renderer.material returns
		// a per-renderer copy whose name ends in " (Instance)".
		candles.flameBlue = new Material(Shader.Find("Particles/Additive")) { name = "FlameBlue" };
		candles.flameOrange = new Material(Shader.Find("Particles/Additive")) { name = "FlameOrange" };
		candles.listabbottoni = new List<GameObject>();
		for (int i = 1; i <= 6; i++)
		{
			// Each candela field holds an array with one ParticleRenderer; each light field is a
			// LightTremble2.
			Set(candles, "candela" + i, new[] { Scene.Child(candles.gameObject, "flame" + i, typeof(ParticleRenderer)).GetComponent<ParticleRenderer>() });
			Set(candles, "light" + i, Scene.Child(candles.gameObject, "light" + i, typeof(Light), typeof(LightTremble2)).GetComponent<LightTremble2>());
		}
		candles.light7a = Scene.Child(candles.gameObject, "light7a", typeof(Light)).GetComponent<Light>();
		candles.light7b = Scene.Child(candles.gameObject, "light7b", typeof(Light)).GetComponent<Light>();
		candles.light7a.enabled = candles.light7b.enabled = false;
		// Six numbered buttons and one wrong button, in a row on the AM layer from x = -3 to 3.
		string[] buttons = { "CANDELABUTTON01", "CANDELABUTTON02", "CANDELABUTTON03", "CANDELABUTTON04", "CANDELABUTTON05", "CANDELABUTTON06", "CANDELAWRONG" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = Scene.Clickable(candles.gameObject, buttons[i], "AM", new Vector3(i - 3, -2, 0), 0.6f);
			Scene.Child(button, "glow", typeof(LensFlare)).GetComponent<LensFlare>().enabled = false;
			candles.listabbottoni.Add(button);
		}
		// After one frame the trigger has added one hint per numbered button: six.
		Frames(1);
		System.Func<int> hints = () => LogicManager.NewHintsList.FindAll(h => h.id.Contains("CANDELABUTTON")).Count;
		Assert.Equal(6, hints());

		Tap(Go("CANDELABUTTON01"));
		Tap(Go("CANDELABUTTON04"));
		Assert.Equal("FlameBlue (Instance)", candles.candela3[0].material.name);
		// Each pressed button removes its hint: two presses take six to four.
		Assert.Equal(4, hints());

		// The wrong button: every candle orange again, each hint back once.
		Tap(Go("CANDELAWRONG"));
		Assert.Equal("FlameOrange (Instance)", candles.candela1[0].material.name);
		Assert.Equal(6, hints());
		Assert.False(le.done);

		// With the candles reset, all six buttons are pressed again.
		for (int i = 0; i < 6; i++) Tap(Go(buttons[i]));
		Assert.True(le.done);
		Assert.True(candles.light7a.enabled);
		Assert.Equal(0, hints());
		// Success leaves no button hints and disables the wrong button's collider.
		Assert.False(Go("CANDELAWRONG").collider.enabled);
	}

	[Fact]
	public void FiveLights_AClickFlipsItsNeighboursAndASecondUndoesIt_AllFiveLitEndTheTrigger()
	{
		LE_Trigger le = new LE_Trigger { id = "AMOCT10_TR_PENTACOLO" };
		Scene.Location(le);
		GameObject world = Scene.Make("WORLD");
		// The altar starts hidden, and finishing the trigger shows it.
		Scene.Child(world, "altar", typeof(MeshRenderer)).renderer.enabled = false;
		Trigger_AM_AMOCT10_pentacolo star = Trigger<Trigger_AM_AMOCT10_pentacolo>(le.id);
		for (int i = 1; i <= 5; i++)
		{
			// Emitters sit on a circle of radius 2 every 72 degrees: emitter 5 at (0, 2), emitter
			// 1 at about (1.90, 0.62).
			float a = i * 2 * Mathf.PI / 5;
			GameObject emitter = Scene.Clickable(star.gameObject, "LightEmitter0" + i, "AM", new Vector3(2 * Mathf.Sin(a), 2 * Mathf.Cos(a), 0), 0.6f);
			emitter.AddComponent<ParticleSystem>();
			emitter.renderer.enabled = false;
			Set(star, "LightEmitterGo0" + i, emitter);
		}
		// One ray per pair of emitters, named by the pair.
		foreach (string ray in new[] { "12", "13", "23", "24", "25", "34", "35", "14", "45", "15" })
			Set(star, "ray" + ray + "Go", Scene.Child(star.gameObject, "ray" + ray, typeof(ParticleSystem), typeof(ParticleSystemRenderer)));
		Frames(1);

		Tap(star.LightEmitterGo01);
		// Emitter 1 lights itself and its circle neighbours 2 and 5, and only ray12 of the rays
		// checked appears; emitter 3 stays dark.
		Assert.True(star.LightEmitterGo01.renderer.enabled && star.LightEmitterGo02.renderer.enabled && star.LightEmitterGo05.renderer.enabled);
		Assert.False(star.LightEmitterGo03.renderer.enabled);
		Assert.True(star.ray12Go.GetComponent<ParticleSystemRenderer>().enabled);
		Assert.False(star.ray13Go.GetComponent<ParticleSystemRenderer>().enabled);
		Tap(star.LightEmitterGo01);
		Assert.False(star.LightEmitterGo01.renderer.enabled || star.LightEmitterGo02.renderer.enabled || star.LightEmitterGo05.renderer.enabled);

		// Tapping each emitter once flips every emitter three times, once by itself and once by
		// each neighbour. Emitter 3 goes off, on, off, on through taps 2, 3 and 4, so all five end
		// lit.
		foreach (GameObject emitter in new[] { star.LightEmitterGo01, star.LightEmitterGo02, star.LightEmitterGo03, star.LightEmitterGo04, star.LightEmitterGo05 })
			Tap(emitter);
		Assert.True(le.done);
		Assert.False(star.enabled);
		// Finishing the trigger disables it and the emitters' colliders and shows the altar.
		Assert.False(star.LightEmitterGo03.collider.enabled);
		Assert.True(Go("altar").renderer.enabled);
	}
}
