/*
 * Builds a timed list of cutscene steps in Awake, using dialogue lines that XMLReader loads under
 * "CS01_PISCINA", and hands the list to a CutSceneReader that Update advances every frame. Start
 * hides the "Cursor" object and records the CS01 unlock both in HOEngine and in PlayerPrefs. Once
 * reader.Play returns false, Update loads "MENU" when HOEngine.isVideoExtra is set. Otherwise it
 * calls LogicManager.LoadNextLogicScene and loads the next build index. CS01_01 and CS01_02 find
 * this object by the name "CS01" and drive the public reader field.
 */
using UnityEngine;

using System.Collections.Generic;

public class CS01 : MonoBehaviour {

    private XMLReader _xmlReader;
    private CutSceneUtility _utility;
    public CutSceneReader reader;
    private List<fraseDialogo> ListaDialoghiCS;
    public int idxSceneList = -1;

    private void Awake()
    {
        _xmlReader = GameObject.Find("XMLReader").GetComponent<XMLReader>();
        ListaDialoghiCS = _xmlReader.LoadCSDialogueXml("CS01_PISCINA");

        CutSceneUtility utility = new CutSceneUtility();

        // Each phrase is trimmed in place, so the dialogue step below receives text without
        // surrounding whitespace.
        foreach (fraseDialogo fd in ListaDialoghiCS)
        {
            fd.frase = fd.frase.Trim();
        }
        
        
        
        float totalTimeline = 0;

        List<CutSceneState> cutscene = new List<CutSceneState>();

        // The offsets of -0.01 and -0.1 place the camera change and the camera snap to y 3.55
        // ahead of the CS01_01 prefab load at 0 on the timeline.
        cutscene.Add(new CutSceneState_changeCamera(string.Empty, totalTimeline - 1 * 0.01f, 0, false));
        cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline - 1 * 0.1f, 0.0f, true, new Vector3(0f, 3.55f, -10), false, 1, null));
        cutscene.Add(new CutSceneState_loadprefab("CS01_01", totalTimeline, 0));

        // The pan toward y -0.5 starts at 0.1, just after the snap at -0.1, and is given 7.5 as
        // its time argument.
        cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline + 1 * 0.1f, 7.5f, true, new Vector3(0,-0.5f,-10), false, 1, null));
        cutscene.Add(new CutSceneState_fade("fadein", totalTimeline, 5f, true));
        // Stop step at 7 seconds. The CS01_01 prefab also calls reader.Stop(false, false) on a
        // click and when it is disabled.
        cutscene.Add(new CutSceneState_Stop(string.Empty, totalTimeline + 7, 0.1f));
        

        // The second segment starts at 7.5. CS01_01 is destroyed at 7.49, just before CS01_02
        // loads at 7.5.
        totalTimeline += 7.5f;
        cutscene.Add(new CutSceneState_changeCamera(string.Empty, totalTimeline, 0, true));
        cutscene.Add(new CutSceneState_movecamera(string.Empty, totalTimeline, 0, true, new Vector3(0f, 1f, -10), false, 1, null));
        cutscene.Add(new CutSceneState_destroyprefab("CS01_01", totalTimeline - 1 * 0.01f, 0));
        cutscene.Add(new CutSceneState_loadprefab("CS01_02", totalTimeline, 0));

        // totalTimeline is now 8. The dialogue is at 9.75, the fade out at 12 and the final fade
        // in at 15.
        totalTimeline += 0.5f;

        cutscene.Add(new CutSceneState_Stop(string.Empty, totalTimeline, 0));
        
        // Uses the first loaded line, so the "CS01_PISCINA" dialogue must contain at least one
        // entry.
        cutscene.Add(new CutSceneState_dialogue(string.Empty, totalTimeline + 1.75f, 5f, ListaDialoghiCS[0].frase, string.Empty));
        cutscene.Add(new CutSceneState_fade("fade", totalTimeline + 5 - 1, 5f, false));

        totalTimeline += 7;
        cutscene.Add(new CutSceneState_fade("fade", totalTimeline, 5f, true));

        reader = new CutSceneReader(cutscene);
    }

    // Use this for initialization
    void Start()
    {
        GameObject.Find("Cursor").renderer.enabled = false;
        HOEngine.CS01_unlocked = true;
        PlayerPrefs.SetString("CS01_unlocked", "true");
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {
        if (!reader.Play())
        {
            if (HOEngine.isVideoExtra == true)
            {
                Application.LoadLevel("MENU");
            }
            else
            {
                LogicManager.LoadNextLogicScene();
                Application.LoadLevel(Application.loadedLevel + 1);
              
            }
        }


    }
}
