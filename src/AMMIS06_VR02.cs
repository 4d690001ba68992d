/*
 * Runs a six-press colour sequence. iCounter counts correct presses, each colour is accepted only
 * at set counter values, and any wrong press resets the count to 0 with a cancel sound. The
 * accepted order is azzurro or verde, then blu, rosso, giallo, rosso, magenta. Reaching 6 sets the
 * six monitor sprites, marks AMMIS06_VR01 done and inactive, and reports success for AMMIS06_VR02.
 */
using UnityEngine;

public class AMMIS06_VR02 : MonoBehaviour {
	
	public GameObject blu;
	public GameObject rosso;
	public GameObject magenta;
	public GameObject azzurro;
	public GameObject giallo;
	public GameObject verde;
	public tk2dSprite monitor1;
	public tk2dSprite monitor2;
	public tk2dSprite monitor3;
	public tk2dSprite monitor4;
	public tk2dSprite monitor5;
	public tk2dSprite monitor6;

	/// <summary>
	/// Number of correct presses so far, from 0 to 6; it starts at 0 because that is the default
	/// value of an int field.
	/// </summary>
	private int iCounter;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnEnable()
	{
		InputManager.Mouse0DownAttach(OnClick);
	}
	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(OnClick);
	}

	public void OnClick(InputEventArgs e)
	{
		// Once the sequence is complete the close-up takes no more presses.
		if(iCounter == 6)
			return;
		// A wrong press sets the count to 0 rather than counting as a new start: verde pressed at
		// count 3 leaves the count at 0, so azzurro or verde must be pressed again. Clicks that
		// hit none of the six objects leave the count unchanged.
		if(e.hit_obj == blu)
		{
			if(iCounter == 1)
			{
				iCounter++;
				Ariel.Play("menuWindowOpen_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
			else
			{
				iCounter = 0;
				Ariel.Play("menuWindowCancel_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
		}
		else if (e.hit_obj == rosso)
		{
			// rosso is accepted twice, at counts 2 and 4, so the presses azzurro, blu, rosso,
			// giallo, rosso, magenta walk the count through 1, 2, 3, 4, 5, 6.
			if(iCounter == 2 || iCounter == 4)
			{
				iCounter++;
				Ariel.Play("menuWindowOpen_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
			else
			{
				iCounter = 0;
				Ariel.Play("menuWindowCancel_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
		}
		else if (e.hit_obj == magenta)
		{
			if(iCounter == 5)
			{
				iCounter++;
				Ariel.Play("menuWindowOpen_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
			else
			{
				iCounter = 0;
				Ariel.Play("menuWindowCancel_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
		}
		else if (e.hit_obj == azzurro)
		{
			if(iCounter == 0)
			{
				iCounter++;
				Ariel.Play("menuWindowOpen_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
			else
			{
				iCounter = 0;
				Ariel.Play("menuWindowCancel_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
		}
		else if (e.hit_obj == giallo)
		{
			if(iCounter == 3)
			{
				iCounter++;
				Ariel.Play("menuWindowOpen_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
			else
			{
				iCounter = 0;
				Ariel.Play("menuWindowCancel_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
		}
		else if (e.hit_obj == verde)
		{
			if(iCounter == 0)
			{
				iCounter++;
				Ariel.Play("menuWindowOpen_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
			else
			{
				iCounter = 0;
				Ariel.Play("menuWindowCancel_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
		}

		// After six correct presses the monitors show the solution sprites and AMMIS06_VR01 is
		// closed out in the logic.
		if(iCounter == 6)
		{
			monitor1.SetSprite("AMMIS06_ITEM01");
			monitor2.SetSprite("AMMIS06_ITEM02");
			monitor3.SetSprite("AMMIS06_ITEM03");
			monitor4.SetSprite("AMMIS06_ITEM04");
			monitor5.SetSprite("AMMIS06_ITEM05");
			monitor6.SetSprite("AMMIS06_ITEM08");
			LogicManager.FindLeInLogic("AMMIS06_VR01").done = true;
			LogicManager.FindLeInLogic("AMMIS06_VR01").active = false;
			LogicManager.VistaRavvicinata_Success("AMMIS06_VR02");
		}
	}
}
