/*
 * Drives whole play-throughs of the first act through the GameTest harness and checks the game's
 * static state afterwards: LogicManager's act, location and logic elements, the Interface
 * inventory, HOEngine's search type and profiles, and PlayerPrefs. Every test calls Act.Start
 * before giving any input, and the assertions show that this loads ACT01 with its data, HUD and
 * starting location. Each test then clicks, drags or points, or drives the logic directly with
 * UnlockLogic, GiveItem and StartByLogicPriority. It lets game time run with Seconds or Frames
 * before asserting. Several tests add their own logic elements and spawned objects to the running
 * act to reach cases the act data lacks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ActTests : GameTest
{
	[Fact]
	public void StartAct_LoadsTheActItsDataAndHud_AndOpensTheStartingLocation()
	{
		Act.Start();

		Assert.Equal("ACT01", Application.loadedLevelName);
		Assert.NotNull(LogicManager.currentAct);
		// The count of two locations pins the parsed act file itself, not just its presence.
		Assert.Equal(2, LogicManager.currentAct.Ambienti.Count);
		Assert.Equal("AMCEN01N", LogicManager.currentEnvironmentName);
		// Same, not Equal: the active logic element must be the very location object the act
		// holds.
		Assert.Same(LogicManager.currentAct.currentAmbiente, LogicManager.currentActiveLogicElement);
		// Assert.Equal on sequences compares element by element, so the inventory list must keep
		// the act data's order.
		Assert.Equal(new[] { "ITEM_CHIAVE", "ITEM_FOTO", "ITEM_CERBOTTANACARICA", "ITEM_CELLAENERGIA" }, LogicManager.ActInventoryItemList.Select(i => i.id));
		Assert.Equal(3, LogicManager.NewHintsList.Count);
		Assert.Equal("Key", TranslationManager.GetTranslatedName("ITEM_CHIAVE"));
		Assert.NotNull(GameObject.Find("Inventory_gui"));
		Assert.NotNull(Camera.main.GetComponent<CameraZoomPinch>());
		Assert.True(GameObject.Find("Ariel").audio.isPlaying);
		// The act's start is saved for the profile.
		Assert.Equal("ACT01", PlayerPrefs.GetString("profile01Act"));
	}

	[Fact]
	public void Locations_AnExitClickMovesThere_AndUnlockTokensDriveTheLogicToTheActEnd()
	{
		Act.Start();
		Click(GameObject.Find("AMCEN01NToAMCEN02N"));
		// GameObject.Find only sees active objects, so the missing key below shows the first
		// location's objects were switched off by the move.
		Assert.Equal("AMCEN02N", LogicManager.currentEnvironmentName);
		Assert.NotNull(GameObject.Find("AMCEN02NToAMCEN01N"));
		Assert.Null(GameObject.Find("ITEM_CHIAVE"));

		LogicManager logic = LogicManager.InstanceLogicManager();
		// An unlock token made of GOTO_ and a location id moves the player there without any
		// click.
		logic.UnlockLogic("GOTO_AMCEN01N");
		Assert.Equal("AMCEN01N", LogicManager.currentEnvironmentName);
		LogicElement exit = LogicManager.FindLeInLogic("AMCEN01NToAMCEN02N");
		// The LOCK_ token deactivates the exit's logic element at once; its collider is checked
		// only after the next StartByLogicPriority pass.
		logic.UnlockLogic("LOCK_AMCEN01NToAMCEN02N");
		Assert.False(exit.active);
		logic.StartByLogicPriority();
		Assert.False(GameObject.Find("AMCEN01NToAMCEN02N").collider.enabled);
		// An exit leads to the whole name after its "To", an 'o' in it too.
		Scene.Make("Ufficio");
		Scene.Clickable(GameObject.Find("AMCEN01N"), "AMCEN01NToUfficio", "AM", new Vector3(0, 0.2f, 0), 0.2f).tag = "Exits";
		Click(GameObject.Find("AMCEN01NToUfficio"));
		Assert.Equal("Ufficio", LogicManager.currentEnvironmentName);

		// ActEnd ends the act: after the wait the next cut-scene level is loaded and the current
		// act is cleared.
		logic.UnlockLogic("ActEnd");
		Seconds(3.5f);
		Assert.Equal("CS02", Application.loadedLevelName);
		Assert.Null(LogicManager.currentAct);
	}

	[Fact]
	public void Items_PickingUpAnItemPutsItInTheInventory_AndUnlocksItsLogic()
	{
		Act.Start();
		Click(GameObject.Find("ITEM_CHIAVE"));
		// The 1.5 s wait lets the pickup finish before the inventory and logic are checked.
		Seconds(1.5f);
		Assert.True(LogicManager.FindItemInLogic("ITEM_CHIAVE").active);
		GameObject item = Interface.InventoryItemsObjs.Single();
		Assert.Equal("ITEM_CHIAVE", item.name);
		Assert.Equal("Key", item.GetComponentInChildren<TextMesh>().text);
		// The key's own unlocks activate the first search of the archive, AMCEN02N_HO01.
		Assert.True(LogicManager.FindLeInLogic("AMCEN02N_HO01").active);
	}

	[Fact]
	public void Items_TheNameShowsOnHover_AndAnItemDroppedOnNothingGoesBack()
	{
		Act.Start();
		// GiveItem adds the photo to the inventory without any click in the world.
		LogicManager.InstanceLogicManager().GiveItem("ITEM_FOTO");
		Seconds(1.5f);
		GameObject photo = Interface.InventoryItemsObjs.Single();
		TextMesh name = photo.GetComponentInChildren<TextMesh>();
		Assert.Equal("Photo", name.text);

		// With the button held the pointer comes over the item: its name fades in, and out when the pointer leaves.
		Input.mousePosition = new Vector3(100, 100, 0);
		Input.Press(0);
		Seconds(1f);
		Point(photo, GuiCamera);
		Seconds(1f);
		// An alpha of exactly 1 after a second means the fade-in has finished, not merely started.
		Assert.Equal(1f, name.renderer.material.color.a);
		// Moving the pointer back off the item starts the fade-out while the button is still held.
		Input.mousePosition = new Vector3(100, 100, 0);
		Seconds(1f);
		Assert.Equal(0f, name.renderer.material.color.a);
		Input.Release(0);
		// One frame after the release lets it be handled before the drag starts.
		Frames(1);

		// The key in the world is no target for the photo, so the drag ends, the photo returns to
		// the inventory and is not spent.
		Drag(photo, GameObject.Find("ITEM_CHIAVE"));
		Assert.Null(Interface.draggedObj);
		Assert.Contains(photo, Interface.InventoryItemsObjs);
		Assert.False(LogicManager.FindItemInLogic("ITEM_FOTO").done);
	}

	[Fact]
	public void Triggers_TheDoorOpensOnlyWithItsItem_AndCombiningItemsRunsATrigger()
	{
		Act.Start();
		LogicElement door = LogicManager.FindLeInLogic("Trigger_AMCEN01N_porta");
		// The door gives the key, whose own unlocks run the logic while the door finishes.
		door.unlockItem = new[] { "ITEM_CHIAVE" };
		Click(GameObject.Find("Trigger_AMCEN01N_porta"));
		// The first click carries no item, so the door stays undone.
		Assert.False(door.done);

		LogicManager.InstanceLogicManager().GiveItem("ITEM_FOTO");
		Seconds(1.5f);
		// Dragging the photo onto the door completes it and spends the photo; the key it gives
		// becomes the inventory's only item.
		Drag(Interface.InventoryItemsObjs.Single(), GameObject.Find("Trigger_AMCEN01N_porta"));
		Assert.True(door.done);
		Assert.True(LogicManager.FindItemInLogic("ITEM_FOTO").done);
		Assert.Equal("ITEM_CHIAVE", Interface.InventoryItemsObjs.Single().name);
		// Right after the door the location is not yet done; only after 3.5 s has the logic
		// reached the CS02 level.
		Assert.False(LogicManager.currentAct.currentAmbiente.done);
		Seconds(3.5f);
		Assert.Equal("CS02", Application.loadedLevelName);
	}

	[Fact]
	public void Triggers_HoldingEveryItemOfACombinationRunsIt()
	{
		Act.Start();
		// The safe trigger is built by hand: registered in the act's logic, listed in the
		// location's triggers, and given a scene object whose Trigger_AM names the two items to
		// combine.
		LE_Trigger safe = new LE_Trigger { id = "Trigger_cassaforte", unlockLogic = new[] { "AMCEN02N_HO01" } };
		LogicManager.AddLeInLogic(safe);
		LogicManager.currentAct.currentAmbiente.triggers.Add(safe);
		Boot.Spawn("Trigger_cassaforte", GameObject.Find("AMCEN01N"), go => go.AddComponent<Trigger_AM>().combineObjects = new System.Collections.Generic.List<string> { "ITEM_CHIAVE", "ITEM_FOTO" });
		LogicManager.InstanceLogicManager().GiveItem("ITEM_FOTO");
		Seconds(1.5f);
		// Holding only the photo leaves the safe untouched; it runs once the key arrives as the
		// second item.
		Assert.False(safe.done);
		Click(GameObject.Find("ITEM_CHIAVE"));
		Seconds(1.5f);
		Assert.True(safe.done);
		// Running the combination spends both items, leaving the inventory empty.
		Assert.Empty(Interface.InventoryItemsObjs);
		Assert.True(LogicManager.FindItemInLogic("ITEM_CHIAVE").done);
		Assert.True(LogicManager.FindLeInLogic("AMCEN02N_HO01").active);
	}

	// Every object of the search, clicked as the player finds it (the cup twice: it is listed x2).
	static void FindAll(params string[] names)
	{
		// Five frames between clicks let each find register before the next; the final seven
		// seconds let the search end and the next one begin.
		foreach (string name in names) { Click(GameObject.Find(name)); Frames(5); }
		Seconds(7f);
	}

	[Fact]
	public void HiddenObjects_ObjectProfileAndMaskSearchesRunInTurn_ThenGiveTheirReward()
	{
		Act.Start();
		LogicManager logic = LogicManager.InstanceLogicManager();
		// Unlocking the first search before the move makes the archive open on it.
		logic.UnlockLogic("AMCEN02N_HO01");
		Click(GameObject.Find("AMCEN01NToAMCEN02N"));
		Seconds(1.5f);
		// The cast only holds while a search is the active logic element.
		LE_HiddenObject list = (LE_HiddenObject)LogicManager.currentActiveLogicElement;
		Assert.Equal("object", list.type);
		Assert.Equal(HiddenObjectType.HO, HOEngine.currentHiddenObjectType);
		// The header counts two list entries, pen and cup, while the cup needs two finds, as its
		// x2 label says.
		Assert.Equal("Find 2", GameObject.Find("Inventory_text").GetComponent<TextMesh>().text);
		Assert.Contains("Cup x2", Interface.itemListInstance.GetComponentsInChildren<TextMesh>().Select(t => t.text));

		// The zoom lens opens on the wheel and closes on the way back.
		Input.scrollWheel = 1f;
		Frames(1);
		Assert.NotNull(InputManager._instance.zoomInstance);
		Input.scrollWheel = -1f;
		Frames(2);
		// The == null check uses Unity's overloaded comparison, which also counts a destroyed lens
		// as gone where Assert.Null would not.
		Assert.True(InputManager._instance.zoomInstance == null);

		FindAll("Penna", "Tazza", "Tazza");
		Assert.True(list.done);
		LE_HiddenObject profiles = (LE_HiddenObject)LogicManager.currentActiveLogicElement;
		Assert.Equal("AMCEN02N_HO02", profiles.id);
		// Each finished search hands over to the next type in turn: the object list, then profiles
		// (HP), then the mask (HM).
		Assert.Equal(HiddenObjectType.HP, HOEngine.currentHiddenObjectType);

		FindAll("Pistola", "Orologio");
		Assert.True(profiles.done);
		Assert.Equal(HiddenObjectType.HM, HOEngine.currentHiddenObjectType);

		FindAll("Impronta");
		Assert.True(LogicManager.FindLeInLogic("AMCEN02N_HO03").done);
		// The reward window hands the photo over on a click.
		Click(GameObject.Find("Inventory_gui"));
		Seconds(1.5f);
		Assert.True(LogicManager.FindItemInLogic("ITEM_FOTO").active);
		Assert.Equal("ITEM_FOTO", Interface.InventoryItemsObjs.Single().name);
	}

	[Fact]
	public void HiddenObjects_ClicksOnNothingInQuickSuccessionArePenalised()
	{
		Act.Start();
		LogicManager.InstanceLogicManager().UnlockLogic("AMCEN02N_HO01");
		Click(GameObject.Find("AMCEN01NToAMCEN02N"));
		Seconds(2f);
		Input.mousePosition = new Vector3(100, 100, 0);
		// Five press and release pairs a frame apart on empty space count as spam, start the
		// penalty and turn raycasting off.
		for (int i = 0; i < 5; i++) { Input.Press(0); Frames(1); Input.Release(0); Frames(1); }
		Assert.True(InputManager._instance.isSpamCounterActive);
		Assert.False(InputManager.raycastEnabled);
		Click(GameObject.Find("Penna"));
		// During the penalty a click on a real object is ignored and the pen stays.
		Assert.NotNull(GameObject.Find("Penna"));
		Seconds(3.5f);
		// After 3.5 s the penalty has lapsed and the next click on the pen finds it.
		Assert.False(InputManager._instance.isSpamCounterActive);
		Click(GameObject.Find("Penna"));
		Frames(2);
		Assert.True(GameObject.Find("Penna") == null);
	}

	[Fact]
	public void SaveAndContinue_AFreshStartContinuesTheSavedAct()
	{
		// A named profile is needed because the save files are named after it, Anna.xml and
		// Anna_items.xml.
		PlayerPrefs.SetString("profile01Name", "Anna");
		PlayerPrefs.Save();
		Act.Start();
		// The drawer takes the player to the archive and counts one of the safe's two unlocks; back in the office.
		LogicManager.InstanceLogicManager().UnlockLogic("Trigger_AMCEN01N_cassetto");
		LogicManager.InstanceLogicManager().StartByLogicPriority();
		Click(GameObject.Find("AMCEN02NToAMCEN01N"));
		Assert.Equal(1, LogicManager.FindLeInLogic("Trigger_AMCEN01N_cassaforte").activationCount);
		Click(GameObject.Find("ITEM_CHIAVE"));
		Seconds(1.5f);
		// The exit lock is applied before saving so that the continued game can be checked for it.
		LogicManager.InstanceLogicManager().UnlockLogic("LOCK_AMCEN01NToAMCEN02N");
		HOEngine.SaveGame();
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(saveDir, "Anna.xml")));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(saveDir, "Anna_items.xml")));

		// The game is closed and started again, then continued from the menu.
		PlayerLoop.Reset();
		// The player loop and statics are cleared so that nothing of the running game survives,
		// and the data path is set back to saveDir so the menu reads the saved files.
		ResetGameStatics();
		Application.persistentDataPath = saveDir;
		Act.Start("MENU");
		// The menu has already read the profile's saved act before LoadGame is called.
		Assert.Equal("ACT01", HOEngine.profileList[0].profileAct);
		HOEngine.LoadGame();
		Frames(2);

		Assert.Equal("ACT01", Application.loadedLevelName);
		Assert.Equal("AMCEN01N", LogicManager.currentEnvironmentName);
		Assert.True(LogicManager.FindItemInLogic("ITEM_CHIAVE").active);
		Assert.Equal("ITEM_CHIAVE", Interface.InventoryItemsObjs.Single().name);
		// The key is either gone from the world or no longer tagged Item, so it can't be picked up
		// a second time.
		Assert.True(GameObject.Find("ITEM_CHIAVE") == null || GameObject.Find("ITEM_CHIAVE").tag != "Item");
		Assert.True(LogicManager.FindLeInLogic("AMCEN02N_HO01").active);
		Assert.False(LogicManager.FindLeInLogic("AMCEN01NToAMCEN02N").active);
		Assert.True(LogicManager.FindLeInLogic("Trigger_AMCEN01N_cassetto").done);
		LogicElement safe = LogicManager.FindLeInLogic("Trigger_AMCEN01N_cassaforte");
		Assert.Equal(1, safe.activationCount);
		// The safe keeps its one counted unlock but stays inactive, since it needs two.
		Assert.False(safe.active);
		Assert.False(HOEngine.isLoadingAct);

		// Reaching the act's end clears the saved game.
		HOEngine.SaveEndGame();
		// The saved act is set to the string "null", not removed.
		Assert.Equal("null", PlayerPrefs.GetString("profile01Act"));
	}

	[Fact]
	public void Logic_AnActionStartedOnceIsNotStartedAgainByTheNextPass()
	{
		Act.Start();
		// The spawned object gives the action a component to run once the logic starts it.
		Boot.Spawn("AMCEN01N_AC01", GameObject.Find("AMCEN01N"), go => go.AddComponent<AMCEN01N_AC01>());
		// An earlier action of the location, still locked, is not the one run; nor is a pass before the start in the way.
		LogicManager.currentAct.currentAmbiente.actions.Insert(0, new LE_Action { id = "AMCEN01N_AC00" });
		LogicManager logic = LogicManager.InstanceLogicManager();
		logic.UnlockLogic("AMCEN01N_AC01");
		logic.StartByLogicPriority();
		Seconds(0.5f);
		// Three passes, 0.5 s and 1 s apart while the action still runs, must log only one start
		// between them.
		logic.StartByLogicPriority();
		Seconds(1f);
		logic.StartByLogicPriority();
		Seconds(1.2f);
		// The logic logs each start of the action.
		Assert.Single(Debug.logs, l => l == "Starting actionAMCEN01N_AC01");
	}

	[Fact]
	public void StartAct_AnUnknownElementInTheActFileIsSkipped()
	{
		// The replacement act file has one exit and an unknown lamp element in the first scene,
		// and an empty second scene.
		Resources.Add("Data/Act/ACT01", new TextAsset("<atto starting=\"AMCEN01N\" time=\"night\"><scene id=\"AMCEN01N\"><exit id=\"AMCEN01NToAMCEN02N\" active=\"true\"/><lamp id=\"x\"/></scene><scene id=\"AMCEN02N\"/></atto>"));
		Act.Start();
		Assert.Single(LogicManager.currentAct.Ambienti[0].exits);
		// Three logic elements, the two scenes and the one exit: the lamp adds none.
		Assert.Equal(1 + 1 + 1, LogicManager.ActLogicElemetsList.Count);
		// The night value of the time attribute turns daytime off.
		Assert.False(LogicManager.daytime);
	}

	[Fact]
	public void Triggers_TheLightsOutTriggerDarkensTheRoomWhenTheLogicRunsIt()
	{
		Act.Start();
		// The trigger is made active up front, so the next StartByLogicPriority pass runs it
		// without any unlock.
		LE_Trigger lights = new LE_Trigger { id = "Trigger_AMMIS06_luci", active = true };
		LogicManager.AddLeInLogic(lights);
		LogicManager.currentAct.currentAmbiente.triggers.Add(lights);
		Shader dark = Shader.Find("Unlit/Dark");
		Trigger_AM_AMMIS06_spegniluci trigger = Boot.Spawn("Trigger_AMMIS06_luci", GameObject.Find("AMCEN01N"), go =>
		{
			Trigger_AM_AMMIS06_spegniluci t = go.AddComponent<Trigger_AM_AMMIS06_spegniluci>();
			t.root = Scene.Child(go, "Room");
			Scene.Child(t.root, "Flare", typeof(LensFlare));
			t.rootBg = Scene.Child(go, "Background", typeof(MeshRenderer));
			t.rootHo = Scene.Child(go, "Objects", typeof(MeshRenderer));
			t.monitor1 = Scene.Child(go, "Monitor1", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			t.monitor2 = Scene.Child(go, "Monitor2", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			t.monitor3 = Scene.Child(go, "Monitor3", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			t.monitor4 = Scene.Child(go, "Monitor4", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			t.monitor5 = Scene.Child(go, "Monitor5", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			t.monitor6 = Scene.Child(go, "Monitor6", typeof(tk2dSprite)).GetComponent<tk2dSprite>();
			t.newShader = dark;
		}).GetComponent<Trigger_AM_AMMIS06_spegniluci>();

		LogicManager.InstanceLogicManager().StartByLogicPriority();
		Assert.True(lights.done);
		Assert.Equal("AMMIS06_ITEM08b", trigger.monitor6.GetCurrentSpriteDef().name);
		Assert.False(GameObject.Find("Flare").GetComponent<LensFlare>().enabled);
		// Same, not Equal: the background must carry the exact shader object handed in as
		// newShader.
		Assert.Same(dark, GameObject.Find("Background").renderer.material.shader);
	}
}
