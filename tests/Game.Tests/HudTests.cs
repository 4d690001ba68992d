using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
	static LogicManager Logic { get { return LogicManager.InstanceLogicManager(); } }

	// Logic elements of the act unlocked, then the scheduler run, as a step of the act would.
	static void Unlock(params string[] ids)
	{
		foreach (string id in ids) Logic.UnlockLogic(id);
		Logic.StartByLogicPriority();
	}

	static GameObject Part(string path) { return GameObject.Find(path); }

	[Fact]
	public void Minigame_OpensItsPrefab_SkipComesAfterTheDifficultysTime_ResetRestartsIt_SkipSucceeds()
	{
		Act.Start();
		Unlock("AMCEN03_MG01");
		Click(Part("AMCEN03_MG01"));
		Frames(1);
		Assert.Equal(LayerMask.NameToLayer("MG"), InputManager.currentLayer.value);
		Click(Part("AMCEN03_MG01(Clone)/Info"));
		Assert.Equal("Solve the puzzle.", Part("WINDOW_INSTRUCTION(Clone)/Text").GetComponent<TextMesh>().text);
		// Once that window is gone, an instruction whose first word is longer than a line gives that word a line of its own.
		string word = new string('x', 130);
		TranslationManager.NamesList["AMCEN03_MG01"] = word + " Solve";
		Seconds(9.5f);
		Click(Part("AMCEN03_MG01(Clone)/Info"));
		Assert.Equal(word + " \nSolve ", Part("WINDOW_INSTRUCTION(Clone)/Text").GetComponent<TextMesh>().text);
		Click(Part("AMCEN03_MG01(Clone)/Quit"));
		Assert.Null(Part("AMCEN03_MG01(Clone)"));
		Assert.Equal(LayerMask.NameToLayer("AM"), InputManager.currentLayer.value);

		// Easy: the skip button is ready after a minute, and not before.
		Click(Part("AMCEN03_MG01"));
		Seconds(30f);
		Click(Part("AMCEN03_MG01(Clone)/Skip"));
		Seconds(2.5f);
		Assert.NotNull(Part("AMCEN03_MG01(Clone)"));
		Seconds(30f);
		Assert.Equal("Skip", Part("SKIP_text").GetComponent<TextMesh>().text);

		// A reset starts the minigame again, and the wait with it. Its reward, the photo, now unlocks logic of its own,
		// and the logic makes a pass before the success is done.
		Click(Part("AMCEN03_MG01(Clone)/Reset"));
		Frames(1);
		Assert.Equal("Skip 59", Part("SKIP_text").GetComponent<TextMesh>().text);
		LogicManager.AddLeInLogic("ITEM_FOTO", false, false, new[] { "AMCEN02N_HO01" });
		Seconds(60f);
		Click(Part("AMCEN03_MG01(Clone)/Skip"));
		Seconds(1f);
		Logic.StartByLogicPriority();
		Seconds(1.5f);
		LogicElement minigame = LogicManager.FindLeInLogic("AMCEN03_MG01");
		Assert.True(minigame.done);
		Assert.Null(Part("AMCEN03_MG01(Clone)"));
		Assert.False(Part("AMCEN03_MG01").collider.enabled);
		Assert.Equal("ITEM_FOTO", Interface.InventoryItemsObjs.Single().name);
		Assert.True(LogicManager.FindLeInLogic("AMCEN02N_HO01").active);
		Assert.False(LogicManager.currentAct.currentAmbiente.done);
		Assert.Same(LogicManager.currentAct.currentAmbiente, LogicManager.currentActiveLogicElement);
	}

	[Fact]
	public void InputEvents_AClientDisabledNoLongerHearsADragEnd()
	{
		Act.Start();
		GameObject piece = Scene.Clickable(Part("AMCEN01N"), "Piece", "AM", new Vector3(0, 0.2f, 0), 0.2f);
		piece.tag = "Draggable";
		// A second piece lies under it: only one is lifted, and both end at their own depth.
		GameObject under = Scene.Clickable(Part("AMCEN01N"), "Under", "AM", new Vector3(0, 0.2f, 0.1f), 0.2f);
		under.tag = "Draggable";
		GameObject client = Scene.Make("Client", typeof(InputClient_Test));
		client.SetActive(false);
		Click(piece);
		Assert.Null(client.GetComponent<iTween>());
		Assert.Equal(0f, piece.transform.position.z);
		Assert.Equal(0.1f, under.transform.position.z);
	}

	// A monologue shown, then closed by a click.
	static void ClickThroughMonologue()
	{
		Seconds(1f);
		Click(Part("AMCEN01N"));
		Seconds(1f);
	}

	[Fact]
	public void CloseUps_ADropAndAClickSucceed_GivingTheirItemsOnce_AndQuitLeavesOneOpenToReturn()
	{
		Act.Start();
		Unlock("AMCEN01N_Scrivania", "AMCEN01N_Cassaforte");
		// The safe's cell, which its script gives, and the safe's own reward, the key, each unlock logic of their own.
		LogicManager.AddLeInLogic("ITEM_CELLAENERGIA", false, false, new[] { "AMCEN02N_HO02" });
		LogicManager.FindLeInLogic("AMCEN01N_Cassaforte").unlockItem = new[] { "ITEM_CHIAVE" };

		// The safe: opened and quit, then opened again and its cell taken.
		Click(Part("Cassaforte"));
		Assert.Equal(LayerMask.NameToLayer("VR"), InputManager.currentLayer.value);
		Click(Part("AMCEN01N_Cassaforte/Window/Esci"));
		Assert.Null(Part("AMCEN01N_Cassaforte/AMOCT07_VR01"));
		Assert.False(LogicManager.FindLeInLogic("AMCEN01N_Cassaforte").done);
		Assert.Equal(LayerMask.NameToLayer("AM"), InputManager.currentLayer.value);
		Click(Part("Cassaforte"));
		Click(Part("Cella"));
		Seconds(2.5f);
		Assert.True(LogicManager.FindLeInLogic("AMCEN01N_Cassaforte").done);
		Assert.True(LogicManager.FindItemInLogic("ITEM_CHIAVE").active);
		Assert.Null(Part("AMCEN01N_Cassaforte/AMOCT07_VR01"));
		Assert.False(Part("Cassaforte").collider.enabled);

		// The desk: the keys are looked at, then the loaded blowpipe is dropped on the boulder.
		Logic.GiveItem("ITEM_CERBOTTANACARICA");
		Seconds(1.5f);
		Click(Part("Scrivania"));
		ClickThroughMonologue();
		Click(Part("Chiavi"));
		ClickThroughMonologue();
		Assert.True(LogicManager.FindLeInLogic("AMIND02_ML03").done);
		Drag(Interface.InventoryItemsObjs.Single(i => i.name == "ITEM_CERBOTTANACARICA"), Part("Massone"));
		Assert.True(Part("MACELLAIOMorto").renderer.enabled);
		Seconds(2.5f);
		Assert.True(LogicManager.FindLeInLogic("AMCEN01N_Scrivania").done);
		Assert.Equal(new[] { "ITEM_CELLAENERGIA", "ITEM_CHIAVE", "ITEM_FOTO" }, Interface.InventoryItemsObjs.Select(i => i.name));
		Assert.False(LogicManager.currentAct.currentAmbiente.done);
	}

	[Fact]
	public void CloseUps_AVaultContinuedAtItsLastStageOpensThere_AndCanBeFinished()
	{
		Act.Start();
		foreach (string done in new[] { "AMOCT02_ML03", "AMOCT02_VR02_STATE1", "AMOCT02_VR02_STATE2", "AMOCT02_VR02_STATE3" })
			LogicManager.AddLeInLogic(done, false, true);
		Click(Part("AMCEN01NToAMCEN02N"));
		Click(Part("Caveau"));
		Frames(1);
		Assert.NotNull(Part("AMOCT02_VR02_STATE4"));
		Click(Part("AMOCT02_VR02_STATE4"));
		Seconds(2.5f);
		Assert.True(LogicManager.FindLeInLogic("AMCEN02N_Caveau").done);
	}

	[Fact]
	public void CloseUps_TheCellTakenIsNotThereToTakeAgainBeforeTheSafeCloses()
	{
		Act.Start();
		Unlock("AMCEN01N_Cassaforte");
		Click(Part("Cassaforte"));
		Click(Part("Cella"));
		// The in-game menu gives input back before the close-up closes.
		Input.TapKey(KeyCode.Escape);
		Frames(2);
		Click(Part("InGameMenu(Clone)/Continue"), Part("IGMENU_Camera").camera);
		Click(Part("Cella"));
		Seconds(2.5f);
		Assert.Equal("ITEM_CELLAENERGIA", Interface.InventoryItemsObjs.Single().name);
	}

	[Fact]
	public void CloseUps_AClickOnEmptySpaceInTheLaptopCloseUpChangesNothing()
	{
		// The laptop close-up opened past its password stage.
		Act.Start();
		LogicManager.AddLeInLogic("AMOCT01_VR02_STATE1", false, true);
		GameObject laptop = Scene.Make("AMOCT01_VR02");
		laptop.SetActive(false);
		AMOCT01_VR02 vr = laptop.AddComponent<AMOCT01_VR02>();
		vr.portatile = Scene.Clickable(laptop, "Portatile", "VR", Vector3.zero, 0.2f);
		vr.state1 = Scene.Child(laptop, "AMOCT01_VR02_STATE1");
		vr.state2 = Scene.Clickable(laptop, "AMOCT01_VR02_STATE02_CAMERA", "VR", Vector3.zero, 0.2f);
		vr.state3 = Scene.Child(laptop, "AMOCT01_VR02_STATE03");
		vr.state4 = Scene.Child(laptop, "AMOCT01_VR02_STATE04_DOOR");
		laptop.SetActive(true);
		Frames(1);
		Input.mousePosition = new Vector3(5, 5, 0);
		Input.Press(0);
		Frames(1);
		Input.Release(0);
		Frames(1);
		Assert.True(vr.state2.activeSelf);
	}

	[Fact]
	public void Dialogues_ADialoguePlaysToItsEndByClicks_AMonologueToo_AndTheJournalShowsTheDoneMonologue()
	{
		Act.Start();
		DialogueManager dialogues = Part("DialogueManager").GetComponent<DialogueManager>();
		// An earlier dialogue of the location, still locked, is not the one played; nor is a pass before the start in the way.
		LogicManager.currentAct.currentAmbiente.dialogues.Insert(0, new LE_Dialogue { id = "AMCEN01N_DL00" });
		Unlock("AMCEN01N_DL01");
		Seconds(0.5f);
		Logic.StartByLogicPriority();
		Seconds(0.6f);
		Assert.Equal("AMCEN01N_DL01_01 hello", dialogues.GuiText_text.text.Trim());
		Assert.Equal("AMCEN01N_DL01_01", Part("VoiceSound").audio.clip.name);
		Seconds(0.6f);
		Assert.True(Part("char_Detective(Clone)/Mouth").renderer.enabled);
		Click(Part("AMCEN01N"));
		Assert.Equal("AMCEN01N_DL01_02 hello", dialogues.GuiText_text.text.Trim());
		Assert.Equal("AMCEN01N_DL01_02", Part("VoiceSound").audio.clip.name);
		Seconds(2f);
		Assert.True(LogicManager.FindLeInLogic("AMCEN01N_DL01").done);
		Assert.False(dialogues.isDialogueActive);
		Assert.True(InputManager.raycastEnabled);

		// Two monologues unlocked at once play one after the other: the second on the logic's next pass.
		Unlock("AMCEN01N_ML01", "AMIND02_ML02");
		Seconds(1f);
		Assert.Equal("Someone has been here before me.", dialogues.GuiText_text.text.Trim());
		Click(Part("AMCEN01N"));
		Seconds(1f);
		Assert.True(LogicManager.FindLeInLogic("AMCEN01N_ML01").done);
		Logic.StartByLogicPriority();
		Seconds(1f);
		Assert.Equal("That boulder is hanging by a thread.", dialogues.GuiText_text.text.Trim());
		Click(Part("AMCEN01N"));
		Seconds(1f);
		Assert.True(LogicManager.FindLeInLogic("AMIND02_ML02").done);

		// The journal, behind the menu's screen, shows the monologues done so far.
		Click(Part("GUI_Dsx_portaSchermo"), GuiCamera);
		Click(Part("GUI_Dsx_portaSchermo"), GuiCamera);
		Assert.Equal("<< Someone has been here before me.>>\n\n<< That boulder is hanging by a thread.>>", Part("Window_Data(Clone)/Cube/Page0").GetComponent<TextMesh>().text.Trim());
		Click(Part("Window_Data(Clone)/Continue"), Part("IGMENU_Camera").camera);
		Assert.Null(Part("Window_Data(Clone)"));

		// A line of two letters is shown and voiced like any other.
		dialogues.currentDialogo = new System.Collections.Generic.List<fraseDialogo> { new fraseDialogo { id = "AMCEN01N_DL01_01", character = "Detective", frase = "Oh" } };
		dialogues.StartDialogue();
		Frames(1);
		Assert.Equal("Oh", dialogues.GuiText_text.text.Trim());
		Assert.Equal("AMCEN01N_DL01_01", Part("VoiceSound").audio.clip.name);
	}

	// The hint launcher's shots still loaded.
	static int Shots() { return Enumerable.Range(1, 7).Count(i => Part("GUI_DDx_proiettile" + i).renderer.enabled); }

	[Fact]
	public void Hints_AHintRoutesThroughAnExit_TheShotRechargesByDifficulty_AndTheHelpSparkleShows()
	{
		Act.Start();
		HOEngine._instance.SetDifficilty(Difficulty.NORMAL);
		Click(Part("ITEM_CHIAVE"));
		Seconds(1.5f);
		Click(Part("Hint_gui"), GuiCamera);
		Click(Part("Hint_gui"), GuiCamera);
		// The key is taken, so the hint is the search in the archive: it marks the exit that leads there.
		Assert.Equal("AMCEN02N_HO01", LogicManager.NewHintsList[0].id);
		Assert.Equal(Part("AMCEN01NToAMCEN02N").collider.bounds.center.x, Part("HintMarker(Clone)").transform.position.x);
		Assert.Equal(6, Shots());
		Seconds(5.1f);
		Assert.Null(Part("HintMarker(Clone)"));

		// Normal: the shot is back after two minutes, not one.
		Seconds(56f);
		Click(Part("AMCEN01N"));
		Assert.Equal(6, Shots());
		Seconds(60f);
		Click(Part("AMCEN01N"));
		Assert.Equal(7, Shots());
		// Meanwhile, with nothing else going on, the help sparkle has shown on something to do.
		Assert.NotNull(Part("AMCEN01N/_Day_helpParticle(Clone)"));
	}

	[Fact]
	public void Hints_ALastObserveHintOrAnUnreachableOneShootsNothing_AndTheRouteIsFoundOnceTheWayOpens()
	{
		Act.Start();
		Click(Part("Hint_gui"), GuiCamera);
		LogicManager.NewHintsList.Clear();
		LogicManager.NewHintsList.Add(new LogicElement { id = "OBSERVE_Scrivania" });
		Click(Part("Hint_gui"), GuiCamera);
		Assert.Empty(LogicManager.NewHintsList);

		// A third location, reached from the archive by a way still shut.
		LE_Exit way = new LE_Exit { id = "AMCEN02NToAMCEN03" };
		LogicManager.AddLeInLogic(way);
		LogicManager.AddLeInLogic("AMCEN03_HO01");
		LogicManager.NewHintsList.Add(new LogicElement { id = "AMCEN03_HO01", name = "AMCEN03" });
		Click(Part("Hint_gui"), GuiCamera);
		Assert.Null(Part("HintMarker(Clone)"));
		Assert.Equal(7, Shots());
		way.active = true;
		Click(Part("Hint_gui"), GuiCamera);
		Assert.Equal(Part("AMCEN01NToAMCEN02N").collider.bounds.center.x, Part("HintMarker(Clone)").transform.position.x);
		Assert.Equal(6, Shots());
	}

	[Fact]
	public void Hints_InASearchTheShotMarksAListedObjectThatTheLocationHolds()
	{
		Act.Start();
		Logic.UnlockLogic("AMCEN02N_HO01");
		Click(Part("AMCEN01NToAMCEN02N"));
		Seconds(2f);
		// The list names a lighter where the location holds none.
		((LE_HiddenObject)LogicManager.currentActiveLogicElement).hiddenObjects[0].id = "Accendino";
		Click(Part("Hint_gui"), GuiCamera);
		Click(Part("Hint_gui"), GuiCamera);
		Assert.Equal(Part("Tazza").collider.bounds.center.x, Part("HintMarker(Clone)").transform.position.x);
	}

	[Fact]
	public void InGameMenu_EscapeOpensIt_ContinueGoesBack_TheMenuButtonOpensIt_AndSaveGoesToTheMenu()
	{
		Act.Start();
		Input.TapKey(KeyCode.Escape);
		Frames(2);
		Assert.NotNull(Part("InGameMenu(Clone)"));
		Assert.False(InputManager.raycastEnabled);
		Click(Part("InGameMenu(Clone)/Continue"), Part("IGMENU_Camera").camera);
		Assert.Null(Part("InGameMenu(Clone)"));
		Assert.True(InputManager.raycastEnabled);

		Click(Part("Menu_gui"), GuiCamera);
		Click(Part("Menu_gui"), GuiCamera);
		Frames(1);
		Click(Part("InGameMenu(Clone)/Menu"), Part("IGMENU_Camera").camera);
		Seconds(1.5f);
		Assert.Equal("MENU", Application.loadedLevelName);
		Assert.Null(LogicManager.currentAct);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(saveDir, HOEngine.profileList[0].profileName + ".xml")));
		Assert.Equal("ACT01", PlayerPrefs.GetString("profile01Act"));
	}
}
