/*
 * Builds a timed script for an intro cutscene and plays it. Awake loads this cutscene's dialogue
 * entries through the XMLReader object. It then appends camera, screen-fade, prefab, post-process,
 * object-fade and dialogue states to one list, each stamped with a start time in seconds from the
 * running clock curSceneTime, and hands the list to a CutSceneReader. Update advances that reader
 * every frame and, once it reports no states left, loads either the MENU level or the next level.
 * Because the reader sorts by start time, states within a set can be appended in any order.
 */
using System.Collections.Generic;
using UnityEngine;
public class CS00_INTRO : MonoBehaviour
{
    private XMLReader _xmlReader;
    private CutSceneUtility _utility;

    /// <summary>
    /// The reader's clock starts when it is constructed at the end of Awake, so every start time
    /// below counts from that moment rather than from Start.
    /// </summary>
    public CutSceneReader reader;
    /// <summary>
    /// Dialogue entries loaded under the key CS00_INTRO. Awake reads indices 0–11, 18–22 and 33–34,
    /// so the loaded list needs at least 35 entries or the indexer throws before the reader is
    /// built.
    /// </summary>
    List<fraseDialogo> ListaDialoghiCS;
    public int idxSceneList = -1;

    void Awake()
    {
        // Needs an active scene object named XMLReader that carries an XMLReader component; if
        // Find returns null, the GetComponent call throws.
        _xmlReader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
        ListaDialoghiCS = _xmlReader.LoadCSDialogueXml("CS00_INTRO");
        _utility = new CutSceneUtility();

        // Elimina spazi prima e dopo in tutte le stringhe di dialogo
        foreach (fraseDialogo d in ListaDialoghiCS)
        {
            d.frase = d.frase.Trim();
        }

        // Running offset in seconds. Each set below moves it to the set's boundary, where one
        // prefab is swapped for the next; the boundaries work out to 1, 21, 39, 53, 63, 74, 86,
        // 106 and 116 s.
        float curSceneTime = 0.0f;
        List<CutSceneState> tempStateList = new List<CutSceneState>();
        
        //Primo set di istruzioni
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime, 0, true));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime, 0, true, new Vector3(0f, 1.22f, -10f), true, 0.4f));
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime -2, 5f, false));
        // The += inside the argument moves the clock to 1 before this state is built. The load
        // therefore runs at 1 s, and every later state in this set is offset from 1, not 0.
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_01_A", curSceneTime += 1f, 0f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime, 5f, true));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime, 0f, false, 0.77f, 0.1f));
        
        // Runs 0.1 s after the load with total time 20, the same span as this set (1 to 21 s).
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime+0.1f, 20, true, new Vector3(0f, 0.7418308f, -10f), true, 1f));
        // At 9 s the eye_open and sparkle objects get FadeOut and the eye objects get FadeIn, each
        // over 0.1 s. At 9.15 s the eye pairs swap back, and at 9.2 s the sparkles fade back in.
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right", curSceneTime + 8f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left", curSceneTime + 8f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right", curSceneTime + 8f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left", curSceneTime + 8f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right", curSceneTime + 8f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left", curSceneTime + 8f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right", curSceneTime + 8.15f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left", curSceneTime + 8.15f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right", curSceneTime + 8.15f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left", curSceneTime + 8.15f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right", curSceneTime + 8.2f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left", curSceneTime + 8.2f, 0.1f, false, false));
        // Same swap pattern again at 15, 15.15 and 15.2 s.
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right", curSceneTime + 14f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left", curSceneTime + 14f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right", curSceneTime + 14f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left", curSceneTime + 14f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right", curSceneTime + 14f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left", curSceneTime + 14f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right", curSceneTime + 14.15f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left", curSceneTime + 14.15f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right", curSceneTime + 14.15f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left", curSceneTime + 14.15f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right", curSceneTime + 14.2f, 0.1f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left", curSceneTime + 14.2f, 0.1f, false, false));
        // Last swap, at 18 s, uses 0.3 s fades for the eye objects and has no reverse entry. These
        // objects keep that state until the prefab is destroyed at 20.99 s.
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_right", curSceneTime + 17f, 0.3f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_open_left", curSceneTime + 17f, 0.3f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_right", curSceneTime + 17f, 0.3f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_eye_left", curSceneTime + 17f, 0.3f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_right", curSceneTime + 17f, 0.1f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_ppBlack_sparkle_left", curSceneTime + 17f, 0.1f, true, false));
        

        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 2f, 5f, ListaDialoghiCS[0].frase, ListaDialoghiCS[0].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 5.5f, 7f, ListaDialoghiCS[1].frase, ListaDialoghiCS[1].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 9f, 9f, ListaDialoghiCS[2].frase, ListaDialoghiCS[2].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 13.5f, 11f, ListaDialoghiCS[3].frase, ListaDialoghiCS[3].id));
        // Secondo set di istruzioni
        curSceneTime += 20f;
        // Every later boundary uses the same transition. The screen fade-out starts 3 s early, and
        // the old prefab is destroyed 0.01 s before the boundary. The new prefab loads on the
        // boundary and fade-in starts 0.1 s after. Here the boundary is 21 s, so the fade-out
        // starts at 18 s.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime -3, 5f, false));
        // Destroy, camera switch and post-process all fall at 20.99 s. Because the reader's sort
        // is not stable, their relative order is not fixed.
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_01_A", curSceneTime -0.01f, 0f));
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime -0.01f, 0, false));
        // Zero-duration camera move at 0.1 s before the boundary, so it sorts ahead of the states
        // at 0.01 s before.
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime -0.1f, 0, true, new Vector3(4f, 1f, -10f), true, 1f));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime -0.01f, 0f, true, 0.77f, 0.1f));
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_01_B", curSceneTime, 0f));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime +0.1f, 20, true, new Vector3(-3f, 1f, -10f), false, 1f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime +0.1f, 5f, true));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 2f, 5f, ListaDialoghiCS[4].frase, ListaDialoghiCS[4].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 8f, 7f, ListaDialoghiCS[5].frase, ListaDialoghiCS[5].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 14f, 9f, ListaDialoghiCS[6].frase, ListaDialoghiCS[6].id));
        // Terzo set di istruzioni
        curSceneTime += 18f;
        // Boundary 39 s: fade-out from 36 s, then SHNO01_SCENE01_01_B is destroyed and
        // SHNO01_SCENE01_01_C loaded.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime -3, 5f, false));
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_01_B", curSceneTime -0.01f, 0f));
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime -0.01f, 0, false));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime -0.01f, 0f, true, 0.4f, 0.1f));
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_01_C", curSceneTime, 0f));
        // Instant placement at 39.1 s, then a 15 s move from 39.2 s. The 0.1 s gap keeps the
        // placement first after sorting.
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime+0.1f, 0, true, new Vector3(0f, 3.9f, -10f), false, 1f));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime+0.2f, 15f, true, new Vector3(0f, -0.8f, -10f), false, 1f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime +0.1f, 5f, true));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 2f, 5f, ListaDialoghiCS[7].frase, ListaDialoghiCS[7].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 10f, 5f, ListaDialoghiCS[8].frase, ListaDialoghiCS[8].id));
        // Quarto set di istruzioni
        curSceneTime += 14f;
        // Boundary 53 s. This fade-out starts only 2 s early and lasts 2.5 s, and the matching
        // fade-in at 53.1 s also lasts 2.5 s.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime - 2, 2.5f, false));
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_01_C", curSceneTime - 0.01f, 0f));
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime - 0.01f, 0, true));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime - 0.1f, 0, true, new Vector3(0f, 1f, -10f), true, 1f));
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_02", curSceneTime, 0f));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime + 0.1f, 12, true, new Vector3(0f, 1f, -10f), true, 1.2f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime + 0.1f, 2.5f, true));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 2f, 5f, ListaDialoghiCS[9].frase, ListaDialoghiCS[9].id));

        // Object fades inside SHNO01_SCENE01_02. snake_eye gets FadeIn at 56 s and FadePlane
        // FadeIn at 58.9 s. At 59 s snake_eye and snake get FadeOut and massone FadeIn, and
        // FadePlane gets FadeOut at 59.1 s. They are appended out of time order, and sorting runs
        // them as 58.9, 59, 59.1.
        tempStateList.Add(new CutSceneState_fadeObj("snake_eye", curSceneTime + 3.0f, 1.0f, false, false));
        tempStateList.Add(new CutSceneState_fadeObj("FadePlane", curSceneTime + 5.9f, 0.2f, false, false));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime + 5.9f, 0f, true, 0.5f, 0.1f));
        tempStateList.Add(new CutSceneState_fadeObj("FadePlane", curSceneTime + 6.1f, 0.5f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("snake_eye", curSceneTime + 6.0f, 1.0f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("snake", curSceneTime + 6.0f, 1.0f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("massone", curSceneTime + 6.0f, 2.0f, false, false));
        // Quinto set di istruzioni
        curSceneTime += 10f;
        // Boundary 63 s: fade-out from 60 s, swap to SHNO01_SCENE01_03 at 63 s.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime -3, 5f, false));
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime -0.01f, 0, false));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime -0.1f, 0, true, new Vector3(0.02448273f, 1.571702f, -10f), true, 1f));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime -0.01f, 0f, false, 0.5f, 0.1f));
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_02", curSceneTime-0.01f, 0f));
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_03", curSceneTime, 0f));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime + 0.1f, 10, true, new Vector3(0.3867464f, 0.1684713f, -10f), true, 1f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime + 0.1f, 5f, true));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 1f, 5f, ListaDialoghiCS[10].frase, ListaDialoghiCS[10].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 5f, 5f, ListaDialoghiCS[11].frase, ListaDialoghiCS[11].id));
        tempStateList.Add(new CutSceneState_fadeObj("august", curSceneTime + 7f, 1.0f, false, false));
        // Sesto set di istruzioni
        curSceneTime += 11f;
        // Boundary 74 s: fade-out from 71 s. This set sets no post-process before the boundary; it
        // is applied at 74.1 s instead.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime - 3, 5f, false));
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime - 0.01f, 0, true));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime -0.01f, 0, true, new Vector3(0, 1, -10f), true, 1f));
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_03", curSceneTime - 0.01f, 0f));
        // Settimo set di istruzioni  
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_05", curSceneTime, 0f));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime +0.1f, 0f, false, 0.6f, 0.1f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime + 0.1f, 5f, true));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 2f, 5f, ListaDialoghiCS[18].frase, ListaDialoghiCS[18].id));
            // Object fades around the dialogue: Sophia_torsoHair_eye_jewel FadeOut at 77 s,
            // shorthair FadeIn at 78.5 s, hair FadeOut at 79 s.
            tempStateList.Add(new CutSceneState_fadeObj("Sophia_torsoHair_eye_jewel", curSceneTime +3f, 2f, true, false));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 6f, 7f, ListaDialoghiCS[19].frase, ListaDialoghiCS[19].id));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_torsoHair_eye_hair", curSceneTime + 5.0f, 2f, true, false));
        tempStateList.Add(new CutSceneState_fadeObj("Sophia_torsoHair_eye_shorthair", curSceneTime + 4.5f, 2f, false, false));
        // Settimo set di istruzioni
        curSceneTime += 12f;
        // Boundary 86 s: fade-out from 83 s and swap to SHNO01_SCENE01_05_A, with no camera switch
        // or post-process change.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime - 3, 5f, false));
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_05", curSceneTime - 0.01f, 0f));
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_05_A", curSceneTime, 0f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime + 0.1f, 5f, true));
        // Ottavo set di istruzioni
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime + 1.1f, 11, false, new Vector3(0f, 6.6508f, -10f), true, 0.65f));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime + 12.1f, 4, false, new Vector3(0f, 6.6508f, -10f), true, 0.75f));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime + 16.1f, 5.9f, false, new Vector3(0f, 6.6508f, -10f), true, 0.55f));
        // Added last but scheduled at 86.1 s, so it runs before the three moves above. It is the
        // only move here that passes an extra Vector3 array.
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime + 0.1f, 20, true, new Vector3(0f, 6.6508f, -10f), false, 0.5f, new Vector3[] { new Vector3(0.2981787f, 3.927549f, -10), new Vector3(0.1f, 6.6508f, -10f) }));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 2f, 5f, ListaDialoghiCS[20].frase, ListaDialoghiCS[20].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 10f, 7f, ListaDialoghiCS[21].frase, ListaDialoghiCS[21].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 15f, 9f, ListaDialoghiCS[22].frase, ListaDialoghiCS[22].id));
        // Nono set di istruzioni
        curSceneTime += 20f;
        // Boundary 106 s: fade-out from 103 s, camera placed at 105.9 s, SHNO01_SCENE01_05_A
        // destroyed at 105.99 s.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime - 3, 5f, false));
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime - 0.01f, 0, false)); 
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime - 0.1f, 0, true, new Vector3(0f, 3.55f, -10f), false, 1f));
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_05_A", curSceneTime - 0.01f, 0f));  
        // Decimo set di istruzioni
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_09", curSceneTime, 0f));
        // After SHNO01_SCENE01_09 loads at 106 s, post-process, a 15 s camera move and fade-in all
        // start at 106.1 s.
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime + 0.1f, 0f, false, 0.6f, 0.1f));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime + 0.1f, 15, true, new Vector3(0f, -0.5f, -10f), false, 1f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime + 0.1f, 5f, true));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 1f, 5f, ListaDialoghiCS[33].frase, ListaDialoghiCS[33].id));
        tempStateList.Add(new CutSceneState_dialogue(string.Empty, curSceneTime + 5f, 7f, ListaDialoghiCS[34].frase, ListaDialoghiCS[34].id));
        // Undicesimo set di istruzioni
        curSceneTime += 10f;
        // Boundary 116 s. Post-process is set at 115.99 s and set again with different values at
        // 116.1 s, after SHNO01_SCENE01_10 loads.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime - 3, 5f, false));
        tempStateList.Add(new CutSceneState_changeCamera(string.Empty, curSceneTime - 0.01f, 0, true));
        tempStateList.Add(new CutSceneState_movecamera(string.Empty, curSceneTime - 0.01f, 0, true, new Vector3(0f, 1f, -10f), true, 1f));
        tempStateList.Add(new CutSceneState_destroyprefab("SHNO01_SCENE01_09", curSceneTime - 0.01f, 0f));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime - 0.01f, 0f, true, 0.5f, 0.1f));
        // Undicesimo set di istruzioni
        tempStateList.Add(new CutSceneState_loadprefab("SHNO01_SCENE01_10", curSceneTime, 0f));
        tempStateList.Add(new CutSceneState_enablePostProcess(string.Empty, curSceneTime + 0.1f, 0f, true, 0.25f, 0.1f));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime + 0.1f, 5f, true));
        // Fade-out at 123 s and fade-in at 126 s. The fade-in is the latest state, so the reader
        // starts the audio fade at 124 s. Running it at 126 s empties the list, so that same Play
        // call returns false.
        tempStateList.Add(new CutSceneState_fade("fade", curSceneTime + 7f, 5f, false));
        tempStateList.Add(new CutSceneState_fade("fadein", curSceneTime + 10f, 5f, true));

        // Crea il lettore delle scene
        reader = new CutSceneReader(tempStateList);
    }

    // Use this for initialization
    void Start()
    {
        (GameObject.Find("Cursor")).renderer.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Play returns false in the same call that runs the last state, so the level load happens
        // in that frame.
        if (!reader.Play())
        {
            // When HOEngine.isVideoExtra is set, only MENU is loaded and no logic scene step is
            // taken.
            if (HOEngine.isVideoExtra) Application.LoadLevel("MENU");
            else
            {
                // LoadNextLogicScene runs before Application.LoadLevel, which then loads the next
                // build index after the current one.
                LogicManager.LoadNextLogicScene();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        } 
    }
}
