/*
 * Builds the timeline for an intro cutscene and plays it frame by frame. Awake loads the
 * "CS00_INTRO" dialogue lines, then appends timed CutSceneState entries into one list. A running
 * absoluteTime cursor moves through a series of prefab segments, each framed by a fade out and a
 * fade in. The list is handed to a CutSceneReader. Update calls Play on that reader every frame
 * and leaves the scene when Play returns false or the right mouse button is released. It goes to
 * "MENU" when HOEngine.isVideoExtra is set, otherwise to the next logic scene and the next build
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHNO01_SCENE01 : MonoBehaviour {
	
	private XMLReader _xmlReader;
	private CutSceneUtility _utility;
	/// <summary>
	/// Created only at the end of Awake, so Update relies on Awake having finished. A failure
	/// earlier in Awake leaves it null.
	/// </summary>
	public CutSceneReader reader;
	public int idxSceneList=-1;
	private List<fraseDialogo> ListaDialoghiCS;
	
	void Awake(){
		// Needs a scene object named exactly "XMLReader" that carries an XMLReader component.
		// Without it, Awake throws before any state is built.
		_xmlReader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
		// Indexes 0 through 35 are read below, so the returned list must hold at least 36 lines. A
		// shorter list throws partway through Awake and leaves reader unset.
		ListaDialoghiCS = _xmlReader.LoadCSDialogueXml("CS00_INTRO");
		_utility = new CutSceneUtility();
		
		// Trims each line in place, so every dialogue state built below receives the trimmed text.
		foreach(var 
				item in ListaDialoghiCS){
			item.frase = item.frase.Trim();
		}
		
		// Running cursor, in the same unit as the second argument of every state. Each segment
		// reads it, schedules entries relative to it, then advances it by the segment's length.
		// Entries placed before a boundary use negative offsets from it.
		float absoluteTime = 0f;
		List<CutSceneState> scenes= new List<CutSceneState>();
		
		// Both of these sit at time 0 and set the camera before the first fade in. They do not
		// move the cursor.
		scenes.Add(
				new CutSceneState_changeCamera("",0, 0, true));
		scenes.Add(
				new CutSceneState_movecamera("",0, 
		             0, 
		             true, 
		             new Vector3(0,1, -10), 
		             true, 
		             0.9f, null));

		#region Classifica
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime, 3,true));

		// The compound assignment inside the argument runs first. The cursor becomes 0.1, the
		// prefab loads at 0.1, and the move on the next entry is scheduled at 0.1 + 0.1 = 0.2.
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_TICONBLU",absoluteTime += 0.1f,0));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.1f, 
				                             20, 
				                             true, 
				                             new Vector3(0,1, -10), 
				                             true, 
				                             1f, null));
		// The cursor becomes 7.1, the next boundary. The camera change and the snap move below
		// both use 7.1.
		absoluteTime += 7;
		scenes.Add(
			new CutSceneState_changeCamera("",absoluteTime, 0, true));
		scenes.Add(
				new CutSceneState_movecamera("",absoluteTime, 
		             0, 
		             true, 
		             new Vector3(0,1.22f, -10), 
		             true, 
		             0.4f, null));
		// Scheduled at 7.1 - 2 = 5.1 but appended after entries at 7.1. Entries are therefore not
		// appended in time order throughout this method.
		scenes.Add(
				new CutSceneState_fade("fade",absoluteTime - 2, 5,false));
		// Removed at 7.09, before the cursor moves on to 8.1 for the next prefab. The old prefab
		// is gone before the new one loads.
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_TICONBLU",absoluteTime - 0.01f,0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_01_A",absoluteTime += 1,0));

		scenes.Add(
			new CutSceneState_fade("fadein",absoluteTime, 5,true));

		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime, 0,false, 0.77f, 0.1f));

		scenes.Add(
			new CutSceneState_movecamera(
				"", 
				absoluteTime + 0.1f, 
				20, 
				true, 
				new Vector3(0,0.7418308f, -10), 
				true, 
				1f, null));

		// Blink block at the cursor (8.1) + 8 = 16.1. The "open" and "sparkle" objects get true
		// and the plain eyes false. At +8.15 the eye flags flip back, and the sparkles flip at
		// +8.2.
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",absoluteTime+8, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",absoluteTime+8, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",absoluteTime+8, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",absoluteTime+8, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",absoluteTime+8, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",absoluteTime+8, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",absoluteTime+8.15f, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",absoluteTime+8.15f, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",absoluteTime+8.15f, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",absoluteTime+8.15f, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",absoluteTime+8.2f, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",absoluteTime+8.2f, 0.1f,false, false));

		// The same twelve-entry sequence again, at 8.1 + 14 = 22.1 and 22.25 / 22.3.
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",absoluteTime+14, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",absoluteTime+14, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",absoluteTime+14, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",absoluteTime+14, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",absoluteTime+14, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",absoluteTime+14, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",absoluteTime+14.15f, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",absoluteTime+14.15f, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",absoluteTime+14.15f, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",absoluteTime+14.15f, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",absoluteTime+14.2f, 0.1f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",absoluteTime+14.2f, 0.1f,false, false));

		// Only the first half of the sequence, with 0.3 in place of 0.1 for the eye objects and no
		// flip back afterwards.
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right",absoluteTime+18, 0.3f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left",absoluteTime+18, 0.3f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_right",absoluteTime+18, 0.3f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_eye_left",absoluteTime+18, 0.3f,false, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right",absoluteTime+18, 0.1f,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left",absoluteTime+18, 0.1f,true, false));

		scenes.Add(
			new CutSceneState_dialogue("",absoluteTime + 2, 5,ListaDialoghiCS[0].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 6, 7, ListaDialoghiCS[1].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 10, 9, ListaDialoghiCS[2].frase));
		scenes.Add(
			new CutSceneState_dialogue("",absoluteTime + 15, 11, ListaDialoghiCS[3].frase));
		
		// The cursor becomes 8.1 + 22 = 30.1, the boundary where the next segment swaps prefabs.
		absoluteTime += 22;
		#endregion
		
		#region Totoriale
		// Every later segment follows this pattern around its boundary. A fade out starts 3
		// earlier, here at 27.1. Camera and post-process are reset 0.01 or 0.1 before the
		// boundary, and the previous prefab is destroyed at boundary - 0.01. The next prefab loads
		// at the boundary, and the fade in starts 0.1 after it.
		scenes.Add(
			new CutSceneState_fade("fade", absoluteTime -3, 5,false));
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_01_A", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, false));
		scenes.Add(
			new CutSceneState_movecamera("",absoluteTime - 0.1f, 
		             0, 
		             true, 
		             new Vector3(4,1, -10), 
		             true, 
		             1f, null));
		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime - 0.01f, 0,true, 0.77f, 0.1f));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_01_B", absoluteTime,0));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.1f, 
				                             20, 
				                             true, 
				                             new Vector3(-3,1, -10), 
				                             false, 
				                             1f, null));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_dialogue("",absoluteTime + 2, 5, ListaDialoghiCS[4].frase));
		scenes.Add(
			new CutSceneState_dialogue("",absoluteTime + 8, 7, ListaDialoghiCS[5].frase));
		scenes.Add(
			new CutSceneState_dialogue("",absoluteTime + 15, 9, ListaDialoghiCS[6].frase));
		absoluteTime += 20;
		#endregion Totoriale
		
		
		#region pulsanti
		scenes.Add(
			new CutSceneState_fade("fade", absoluteTime - 3,5,false));
		scenes.Add(
			new CutSceneState_destroyprefab("SHNO01_SCENE01_01_B", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, false));
		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime - 0.01f, 0,true, 0.4f, 0.1f));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_01_C", absoluteTime,0));
		
		// Paired moves: one with 0 as third argument to (0, 3.9) at +0.1, then one with 20 toward
		// (0, -0.8) at +0.2. Swapping their times would change the starting position.
		scenes.Add(
			new CutSceneState_movecamera("", 
             absoluteTime + 0.1f, 
		             0, 
		             true, 
		             new Vector3(0,3.9f, -10), 
		             false, 
		             1f, null));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.2f, 
				                             20, 
				                             true, 
				                             new Vector3(0,-0.8f, -10), 
				                             false, 
				                             1f, null));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 6, 5, ListaDialoghiCS[7].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 13, 7, ListaDialoghiCS[8].frase));
		// The cursor reaches 70.1.
		absoluteTime += 20;
		#endregion pulsanti
		
		
		#region Tesoro perduto
		scenes.Add(
			new CutSceneState_fade("fade", absoluteTime - 3,5,false));
		scenes.Add(
			new CutSceneState_destroyprefab("SHNO01_SCENE01_01_C", absoluteTime - 0.01f, 0));
		scenes.Add(
			new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, true));
		scenes.Add(
			new CutSceneState_movecamera("", absoluteTime - 0.1f, 
		             0, 
		             true, 
		             new Vector3(0,1f, -10), 
		             true, 
		             1f, null));

		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_02", absoluteTime,0));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.1f, 
				                             12, 
				                             true, 
				                             new Vector3(0, 1f, -10), 
				                             true, 
				                             1.2f, null));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[9].frase));
		// "snake_eye" gets false at +3, then true at +9 together with "snake". "FadePlane" gets
		// false at 8.9 and true at 9.1, with the post-process entry in between at 8.9.
		scenes.Add(
			new CutSceneState_fadeObj("snake_eye", absoluteTime + 3, 1,false, false));

		scenes.Add(
			new CutSceneState_fadeObj("FadePlane", absoluteTime + 8.9f, 0.2f, false, false));

		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime + 8.9f, 0,true, 0.5f, 0.1f));
		
		scenes.Add(
			new CutSceneState_fadeObj("FadePlane", absoluteTime + 9.1f, 0.5f, true, false));
		
		scenes.Add(
			new CutSceneState_fadeObj("snake_eye", absoluteTime + 9, 1,true, false));

		scenes.Add(
			new CutSceneState_fadeObj("snake", absoluteTime + 9, 1,true, false));

		scenes.Add(
			new CutSceneState_fadeObj("massone", absoluteTime + 9, 2,false, false));
		// A shorter segment: the cursor moves from 70.1 to 85.1.
		absoluteTime += 15;
		#endregion Tesoro perduto
		
		#region Robot
		// This segment has no CutSceneState_destroyprefab before the fade; the removal of
		// "SHNO01_SCENE01_02" comes after the camera and post-process entries, still at boundary -
		// 0.01.
		scenes.Add(
				new CutSceneState_fade("fade", absoluteTime -3,5,false));
		scenes.Add(
			new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, false));
		scenes.Add(
			new CutSceneState_movecamera("", absoluteTime - 0.1f, 
		             0, 
		             true, 
		             new Vector3(0.02448273f, 1.571702f, -10), 
		             true, 
		             1f, null));
		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime - 0.01f, 0,false, 0.5f, 0.1f));
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_02", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_03", absoluteTime,0));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.1f, 
				                             15, 
				                             true, 
				                             new Vector3(0.3867464f, 0.1684713f, -10), 
				                             true, 
				                             1f, null));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[10].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 6, 7, ListaDialoghiCS[11].frase));

		scenes.Add(
			new CutSceneState_fadeObj("august", absoluteTime + 7, 1,false, false));

		
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 10, 9, ListaDialoghiCS[12].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 14, 11, ListaDialoghiCS[13].frase));
		
		absoluteTime += 20;
		#endregion Robot
		
		#region diario
		// Here post-process is set at +0.1 after the load, rather than before the boundary as in
		// the earlier segments.
		scenes.Add(
				new CutSceneState_fade("fade", absoluteTime -3,5,false));
		
		scenes.Add(
			new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, true));
		scenes.Add(
			new CutSceneState_movecamera("", absoluteTime - 0.1f, 
		             0, 
		             true, 
		             new Vector3(-0.075f,1.5f, -10), 
		             true, 
		             1f, null));
		
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_03", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_04", absoluteTime,0));
		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime + 0.1f, 0,true, 0.6f, 0.1f));
		// The move's third argument of 29 nearly fills this segment's 30 advance.
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.1f, 
				                             29, 
				                             true, 
				                             new Vector3(0.1f, 1, -10), 
				                             true, 
				                             1f, null));

		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[14].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 8, 7, ListaDialoghiCS[15].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 14, 9, ListaDialoghiCS[16].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 20, 11, ListaDialoghiCS[17].frase));
		
		// The cursor moves from 105.1 to 135.1.
		absoluteTime += 30;
		#endregion diario
		
		#region plancia
		scenes.Add(
				new CutSceneState_fade("fade", absoluteTime -3,5,false));
		scenes.Add(
				new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, true));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime - 0.01f, 
				                             0, 
				                             true, 
				                             new Vector3(0f, 1, -10), 
				                             true, 
				                             1f, null));
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_04", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_05", absoluteTime, 0));
		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime + 0.1f, 0,false, 0.6f, 0.1f));
		scenes.Add(
				new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
				new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[18].frase));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_torsoHair_eye_jewel",absoluteTime+3, 2,true, false));

		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 6, 7, ListaDialoghiCS[19].frase));
		// Appended out of time order: +5 is listed after the dialogue at +6, and +4.5 after +5.
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_torsoHair_eye_hair",absoluteTime+5, 2,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("Sophia_torsoHair_eye_shorthair",absoluteTime+4.5f, 2,false, false));
		
		absoluteTime += 12;
		#endregion plancia

		
		#region aliente
		// No camera change or snap move before this load, so the camera keeps the settings from
		// the previous segment.
		scenes.Add(
			new CutSceneState_fade("fade", absoluteTime -3,5,false));
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_05", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_05_A", absoluteTime, 0));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		// These three start times chain on their third arguments: 1.1 + 11 = 12.1, 12.1 + 4 =
		// 16.1, and 16.1 + 5.9 = 22.0. They overlap the 23-long move listed after them, which
		// starts at +0.1.
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 1.1f, 
		             11, 
		             false, 
		             new Vector3(0f, 6.6508f, -10), 
		             true, 
		             0.65f, null));
		scenes.Add(
			new CutSceneState_movecamera("", absoluteTime + 12.1f, 
             4, 
             false, 
             new Vector3(0f, 6.6508f, -10), 
             true, 
             0.75f, null));
		scenes.Add(
			new CutSceneState_movecamera("", absoluteTime + 16.1f, 
             5.9f, 
             false, 
             new Vector3(0f, 6.6508f, -10), 
             true, 
             0.55f, null));
		// The only move in this timeline given an array instead of null, here with two
		// intermediate points.
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.1f, 
				                             23, 
				                             true, 
				                             new Vector3(0f, 6.6508f, -10), 
				                             false, 
				                             0.5f,new Vector3[]{ new Vector3(0.2981787f, 3.927549f, -10), new Vector3(0.1f, 6.6508f, -10) }));

		scenes.Add(
				new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[20].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 10, 7, ListaDialoghiCS[21].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 15, 9, ListaDialoghiCS[22].frase));
		
		absoluteTime += 24;
		#endregion aliente
		
		#region metaldetector
		// This segment uses a snap move but no camera change.
		scenes.Add(
				new CutSceneState_fade("fade", absoluteTime -3,5,false));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime - 0.1f, 
		             0, 
		             true, 
		             new Vector3(0, 1.2f, -10), 
		             true, 
		             1f, null));
		
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_05_A", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_06", absoluteTime,0));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime + 0.1f, 0,true, 0.55f, 0.1f));
		scenes.Add(
			new CutSceneState_movecamera("", absoluteTime + 0.1f, 
             20, 
             true, 
             new Vector3(0, 0.6f, -10), 
             true, 
             1f, null));
		
		scenes.Add(
			new CutSceneState_Stop("",absoluteTime + 0.1f, 0));
		
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[23].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 6, 7, ListaDialoghiCS[24].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 10, 9, ListaDialoghiCS[25].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 14, 5, ListaDialoghiCS[26].frase));
		
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 20, 7, ListaDialoghiCS[27].frase));

		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 24, 9, ListaDialoghiCS[28].frase));

		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 28, 5, ListaDialoghiCS[29].frase));

		// The three objects receive the same time, third argument and flags, so they change
		// together at +25.
		scenes.Add(
			new CutSceneState_fadeObj("bg_tesori_sfondo",absoluteTime + 25, 3,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("bg_tesori_pavimento",absoluteTime + 25, 3,true, false));
		scenes.Add(
			new CutSceneState_fadeObj("fg_tesori_lingotti",absoluteTime + 25, 3,true, false));


		// new Color(1,0,0,0.5f) is pure red at half alpha. It is applied to the three objects
		// below, all starting at +27 with 8.
		scenes.Add(
			new CutSceneState_coloryzeObj("tesori_cadavere_1",absoluteTime + 27, 8,new Color(1,0,0,0.5f) ));

		scenes.Add(
			new CutSceneState_coloryzeObj("tesori_cadavere_2",absoluteTime + 27, 8,new Color(1,0,0,0.5f) ));

		scenes.Add(
			new CutSceneState_coloryzeObj("tesori_cadavere_3",absoluteTime + 27, 8,new Color(1,0,0,0.5f) ));
		
		// The longest step, 34, moves the cursor from 171.1 to 205.1. The last dialogue starts at
		// +28.
		absoluteTime += 34;
		#endregion metaldetector
		
		#region gestione
		scenes.Add(
				new CutSceneState_fade("fade", absoluteTime -3,5,false));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime - 0.1f, 
		             0, 
		             true, 
		             new Vector3(0, 1, -10), 
		             true, 
		             1f, null));
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_06", absoluteTime - 0.01f, 0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_07", absoluteTime,0));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[30].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 6, 7, ListaDialoghiCS[31].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 13, 9, ListaDialoghiCS[32].frase));
		
		absoluteTime += 20;
		#endregion gestione
		
		#region prima sessione
		scenes.Add(
				new CutSceneState_fade("fade", absoluteTime -3, 5,false));

		scenes.Add(
				new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, false));

		scenes.Add(
			new CutSceneState_movecamera("", absoluteTime - 0.1f, 
		             0, 
		             true, 
		             new Vector3(0, 3.55f, -10), 
		             false, 
		             1f, null));
		
		// Note the prefab numbering skips 08: "_07" is destroyed and "_09" loaded.
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_07", absoluteTime- 0.01f, 0));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_09", absoluteTime,0));

		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime + 0.1f, 0,false, 0.6f, 0.1f));

		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime + 0.1f, 
				                             15, 
				                             true, 
				                             new Vector3(0, -0.5f, -10), 
				                             false, 
				                             1f, null));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));

		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 2, 5, ListaDialoghiCS[33].frase));
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 6, 7, ListaDialoghiCS[34].frase));
		scenes.Add(
			new CutSceneState_fadeObj("sophia",absoluteTime + 9, 1,false, false));
		
		scenes.Add(
			new CutSceneState_dialogue("", absoluteTime + 10, 9, ListaDialoghiCS[35].frase));
		
		
		// The cursor reaches 245.1, the start of the final segment.
		absoluteTime += 20;
		#endregion prima sessione
		
		#region fine
		// The cursor is not advanced after this segment, so the timeline's last scheduled entry is
		// the fade in at 245.1 + 10 = 255.1.
		scenes.Add(
			new CutSceneState_fade("fade", absoluteTime -3,5,false));

		scenes.Add(
				new CutSceneState_changeCamera("", absoluteTime - 0.01f, 0, true));
		scenes.Add(
				new CutSceneState_movecamera("", absoluteTime - 0.01f, 
		             0, 
		             true, 
		             new Vector3(0, 1, -10), 
		             true, 
		             1f, null));
		scenes.Add(
				new CutSceneState_destroyprefab("SHNO01_SCENE01_09", absoluteTime- 0.01f, 0));
		// Two post-process entries 0.11 apart: 0.5 is set before the load and 0.25 just after it.
		scenes.Add(
			new CutSceneState_enablePostProcess("",absoluteTime - 0.01f, 0,true, 0.5f, 0.1f));
		scenes.Add(
				new CutSceneState_loadprefab("SHNO01_SCENE01_10", absoluteTime,0));
		scenes.Add(
				new CutSceneState_enablePostProcess("",absoluteTime + 0.1f, 0,true, 0.25f, 0.1f));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 0.1f, 5,true));
		scenes.Add(
			new CutSceneState_fade("fadein", absoluteTime + 10f, 5,true));
		#endregion fine
		
		// Only built after every entry is appended, so Update sees the complete list.
		reader = new CutSceneReader(scenes);
		
	}
	
	
	/// <summary>
	/// Hides the object named "Cursor" for the cutscene. If no such object exists, Find returns
	/// null and this line throws.
	/// </summary>
	void Start () {
		var cursor = GameObject.Find("Cursor");
		cursor.renderer.enabled = false;
	}
	
	void Update () {
		// Play is called every frame. A false return ends the cutscene, and the scene change below
		// runs.
		if (!reader.Play())
		{
			// With the extra-video flag set, the cutscene returns to "MENU" instead of continuing
			// the story.
			if (HOEngine.isVideoExtra) {
				Application.LoadLevel("MENU");
			}
			else {
				// The logic manager is advanced before loading the next build index.
				LogicManager.LoadNextLogicScene();
				Application.LoadLevel(Application.loadedLevel + 1);
			}

		}

		// Button 1 is the right mouse button, and its release skips the rest of the cutscene.
		if(Input.GetMouseButtonUp(1))
		{
			// Stops the iTween tweens before the scene changes, then takes the same exit path as
			// the normal ending.
			iTween.Stop();

			if (HOEngine.isVideoExtra) {
				Application.LoadLevel("MENU");
			}
			else {
				LogicManager.LoadNextLogicScene();
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}


	}
}
