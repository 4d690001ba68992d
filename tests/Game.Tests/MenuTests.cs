using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static Camera GuiCamera { get { return GameObject.Find("_GUI_camera").camera; } }

	// A click on a window's control, on the GUI layer; the window's opening animation is let finish first.
	static void Press(string window, string control)
	{
		Seconds(0.5f);
		foreach (Transform t in GameObject.Find(window).GetComponentsInChildren<Transform>())
			if (t.name == control) { Click(t.gameObject, GuiCamera); break; }
		Seconds(0.5f);
	}

	static void Type(string name)
	{
		TouchScreenKeyboard.last.text = name;
		TouchScreenKeyboard.last.done = true;
		Frames(1);
	}

	[Fact]
	public void J03_Profiles_CreateSelectDelete_AndARestartReadsWhatIsLeft()
	{
		Menu.Start();
		Assert.True(HOEngine.firstPlay);
		Assert.True(GameObject.Find("Window_FirstDialogue").activeSelf);
		Type("Anna");
		Press("Window_FirstDialogue", "Ok_button");
		Assert.Equal("Anna", PlayerPrefs.GetString("profile01Name"));
		Assert.False(HOEngine.firstPlay);
		Assert.Null(GameObject.Find("Window_FirstDialogue"));

		// A second profile in slot 2, typed and sent with Return: an empty name becomes the default one.
		Click(Menu.main.bProfileList);
		Seconds(0.5f);
		Vector3 opener = GameObject.Find("Checkbox2").transform.position;
		Press("Window_ProfileList", "Checkbox2");
		Type("");
		Input.TapKey(KeyCode.Return);
		Seconds(0.5f);
		Assert.Equal("BlackGuest", PlayerPrefs.GetString("profile02Name"));
		Assert.Equal(1, HOEngine.currentProfile);
		// The window shrinks back to the button it was opened from.
		Assert.False(Menu.main.wProfile.activeSelf);
		Assert.True(Vector3.Distance(Menu.main.wProfile.transform.localPosition, opener) < 0.1f);

		// Select Anna, then delete her after confirming.
		Click(Menu.main.bProfileList);
		Press("Window_ProfileList", "Checkbox1");
		Assert.Equal(0, HOEngine.currentProfile);
		Assert.Equal("Anna", Menu.main.profileText2.text);
		Press("Window_ProfileList", "DeleteProfile1_button");
		Press("Window_Confirm", "Ok_button");
		Assert.Equal(1, HOEngine.currentProfile);
		Assert.Equal("null", PlayerPrefs.GetString("profile01Name"));

		// The game is started again: the engine reads the profile left.
		PlayerLoop.Reset();
		ResetGameStatics();
		Application.persistentDataPath = saveDir;
		Menu.Start();
		Assert.False(HOEngine.firstPlay);
		Assert.Equal(1, HOEngine.currentProfile);
		Assert.Equal("null", HOEngine.profileList[0].profileName);
		Assert.Equal("BlackGuest", HOEngine.profileList[1].profileName);
		Assert.Equal("BlackGuest", Menu.main.profileText2.text);
	}
}
