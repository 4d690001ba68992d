using System.Linq;
using UnityEngine;
using Xunit;

public class ActTests : GameTest
{
	[Fact]
	public void J08_StartAct_LoadsTheActItsDataAndHud_AndOpensTheStartingLocation()
	{
		Act.Start();

		Assert.Equal("ACT01", Application.loadedLevelName);
		Assert.NotNull(LogicManager.currentAct);
		Assert.Equal(2, LogicManager.currentAct.Ambienti.Count);
		Assert.Equal("AMCEN01N", LogicManager.currentEnvironmentName);
		Assert.Same(LogicManager.currentAct.currentAmbiente, LogicManager.currentActiveLogicElement);
		Assert.Equal(new[] { "ITEM_CHIAVE", "ITEM_FOTO" }, LogicManager.ActInventoryItemList.Select(i => i.id));
		Assert.Equal(3, LogicManager.NewHintsList.Count);
		Assert.Equal("Key", TranslationManager.GetTranslatedName("ITEM_CHIAVE"));
		Assert.NotNull(GameObject.Find("Inventory_gui"));
		Assert.NotNull(Camera.main.GetComponent<CameraZoomPinch>());
		Assert.True(GameObject.Find("Ariel").audio.isPlaying);
		// The act's start is saved for the profile.
		Assert.Equal("ACT01", PlayerPrefs.GetString("profile01Act"));
	}
}
