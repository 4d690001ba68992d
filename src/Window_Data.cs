/*
 * Opens a paged window of monologue text. Start turns off game raycasting and the GUI, destroys
 * any zoom view, and parks the mask camera when the HO layer is active. It then points its own
 * static raycast at the IGMENU camera and layer, fades in blur when the environment is the active
 * logic element, loads the monologues and shows the first page. Monologues of logic elements that
 * are done are wrapped into lines and grouped into pages, which are shown on four TextMesh faces
 * of a cube; the arrows turn the cube a quarter turn at a time and refill the face that is hidden.
 * OnDestroy restores input, GUI and the mask camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Concatena il contenuto dei monologhi e lo rimanda alle Label.
/// </summary>
public class Window_Data : MonoBehaviour
{
    public GameObject bContinue;
    public GameObject arrowNext;
    public GameObject arrowPrev;
    public GameObject cubeText;
    private bool cursorState = true;
    /// <summary>
    /// Static, so RaycastUpdate and RaycastHit can be called without an instance; Start points them
    /// at the IGMENU camera and layer.
    /// </summary>
    public static Camera _camera;
    public static RaycastHit[] hits;
    public static int lastRaycastHitIdx = 0;
    public static GameObject lastObjHit;
    public static GameObject lastItemHit;
    public static LayerMask currentLayer;

    public List<string> ListaPagine;
    public List<string> ListaFrasi;
    public List<string> tempDialogo;
    public List<TextMesh> ListaGoMonologhi;
    /// <summary>
    /// Line width limit, in characters, for wrapped monologue text.
    /// </summary>
    private int MAXRAWLENGHT = 50;
    private int currentPage = 0;
    /// <summary>
    /// The quarter turn the text cube is rotating to, kept in 0..3; it also decides which of the
    /// four faces is hidden.
    /// </summary>
    private int rotationGoal = 0;

    private GameObject tempMaskCamera;

    private BlurEffect blurFx;
    private Hashtable blurHash = null;
    private Hashtable blurHash2 = null;

    private bool stopRaycast = false;

    private DialogueManager _dialogueManager;

    void Start ()
    {
        // Game and GUI raycasts stay off while the window is open, because this class does its own
        // raycasts on the IGMENU layer; OnDestroy turns them back on.
        InputManager.raycastEnabled = false;
        Interface.EnableGuiRaycast(false);
        Interface._instance.ShowGui(false);
        if(InputManager._instance.zoomInstance != null)
        {
            Destroy(InputManager._instance.zoomInstance);
        }

        if(InputManager.currentLayer.value == LayerMask.NameToLayer("HO"))
        {
            // The mask camera is moved only when the input layer was HO when the window opened.
            tempMaskCamera = GameObject.Find("MaskCamera");
        }


        // Saved so that OnDestroy can restore it.
        cursorState = Interface._instance.cursor.renderer.enabled;
        Interface._instance.cursor.renderer.enabled = true;
        Interface._instance.cursor.renderer.enabled = false;

        if(tempMaskCamera != null)
        {
            // Parked under the current environment object, away from the cursor; OnDestroy
            // reattaches it to the cursor.
            tempMaskCamera.transform.parent = GameObject.Find(LogicManager.currentAct.currentAmbiente.id).transform;
            tempMaskCamera.transform.position = new Vector3( -10, -10, -9);
        }

        currentLayer = LayerMask.NameToLayer("IGMENU");
        _camera = GameObject.Find ("IGMENU_Camera").GetComponent<Camera> ();

        // Blur is faded in only when the active logic element is the current environment.
        if(LogicManager.currentActiveLogicElement == LogicManager.currentAct.currentAmbiente)
        {
            blurFx = Camera.main.GetComponent<BlurEffect>();
            blurHash = iTween.Hash("name", "blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn" );
            blurHash2 = iTween.Hash("name", "blur", "from", 1, "to", 0.3, "time", 0.1f, "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");

            blurFx.enabled = true;
            iTween.ValueTo(LogicManager.InstanceLogicManager().gameObject, blurHash );
        }
        _dialogueManager = GameObject.Find("DialogueManager").GetComponent<DialogueManager>();
        LoadMonologues();
        FirstPage();
    }

    public void LoadMonologues()
    {
        LogicElement tempLogicElement = null;
        // Only monologues whose logic element exists and is done are shown.
        foreach (KeyValuePair<string, fraseDialogo> kvp in _dialogueManager.currentActMonologues)
        {
            Debug.Log(kvp.Value.id);
            tempLogicElement = LogicManager.FindLeInLogic(kvp.Value.id);
            if(tempLogicElement != null)
            {
                if(tempLogicElement.done == true)
                {
                    ListaFrasi.Add(kvp.Value.frase);
                }
            }
            else
            {
                Debug.Log("Non trovato LOGIC ELEMENT");
            }
        }

        string temp = string.Empty;
        foreach (string element in ListaFrasi)
        {
            temp = element.Trim();
            // The opening marker is part of the text, so it counts toward the length of the first
            // line.
            temp = temp.Insert(0,"<< ");

            // Each pass moves one line of at most MAXRAWLENGHT characters (or one longer word) into
            // tempDialogo and keeps the rest, so a monologue's wrapped lines come in order and only
            // the last one gets the closing marker.
            while (temp.Length > MAXRAWLENGHT)
            {
                temp = RecursivelySplitDialogue(temp);
            }
            // The paging loop below finds the end of a monologue by this >> closing marker.
            tempDialogo.Add(temp + ">>");
        }

        temp = string.Empty;
        string tempPage = string.Empty;
        string StrMonologhi = string.Empty;
        // Counts text lines plus one blank line after each monologue. For example, three
        // monologues of three lines each reach 4, 8 and then 12, so the page closes after the
        // third.
        int rule = 0;
        foreach (string element in tempDialogo)
        {
            temp = string.Empty;
            temp += element;
            temp += "\n";
            ++rule;


            if(element.Contains(">>"))
            {
                temp += "\n";
                ++rule;
                tempPage += string.Copy(temp);
                StrMonologhi += string.Copy(tempPage);
                tempPage = string.Empty;
            }
            else
            {
                tempPage += string.Copy(temp);
            }

            // A page holding a whole monologue is closed after more than 10 counted lines; only
            // whole monologues are added to it, so a long monologue can make a page longer.
            if (rule > 10 && StrMonologhi != string.Empty)
            {
                ListaPagine.Add(string.Copy(StrMonologhi));
                StrMonologhi = string.Empty;
                rule = 0;
            }
        }
        // The remainder becomes the last page and can be empty; for example, when no monologue is
        // done, ListaPagine holds a single empty page.
        ListaPagine.Add(string.Copy(StrMonologhi));

        // The four cube faces start with pages 0 to 3; later pages are written into the hidden
        // face as the cube turns.
        if (ListaPagine.Count > 0)
            ListaGoMonologhi[0].text = ListaPagine[0];
        if (ListaPagine.Count > 1)
            ListaGoMonologhi[1].text = ListaPagine[1];
        if (ListaPagine.Count > 2)
            ListaGoMonologhi[2].text = ListaPagine[2];
        if (ListaPagine.Count > 3)
            ListaGoMonologhi[3].text = ListaPagine[3];
    }

    void OnDestroy()
    {
        InputManager.raycastEnabled = true;
        Interface.EnableGuiRaycast(true);
        Interface._instance.ShowGui(true);
        Interface._instance.cursor.renderer.enabled = cursorState;
        Interface._instance.cursor.renderer.enabled = false;
        if (tempMaskCamera != null)
        {
            // Returns the mask camera to the cursor at its local origin.
            tempMaskCamera.transform.parent = Interface._instance.cursor.transform;
            tempMaskCamera.transform.localPosition = new Vector3(0,0,0);
        }
    }

    public void BlurFadeIn( float val ) {
        if ( blurFx != null ) {
            // Maps the tween value to blur settings: 0.3 gives 1 iteration and a spread of 0.075,
            // and 1 gives 5 iterations and a spread of 0.25.
            blurFx.iterations = (int)(val*5);
            blurFx.blurSpread = val/4;
        }
    }

    public void BlurFadeOut( float val ) {
        if ( blurFx != null ) {
            // Uses a larger factor than fading in: 1 gives 7 iterations and 0.3 gives 2.
            blurFx.iterations = (int)(val*7);
            blurFx.blurSpread = val/4;
        }
    }

    public void BlurFadeOutEnd() {
        if ( blurFx != null )
            blurFx.enabled = false;
    }

    public static void RaycastUpdate(float distance)
    {
        Ray ray = _camera.ScreenPointToRay( new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f ) );
        // The results replace the previous hits, and only objects on currentLayer are hit.
        hits = Physics.RaycastAll(ray, distance, 1 << currentLayer.value);
    }

    public static bool RaycastHit (GameObject checkObj )
    {
        if(hits == null)
            return false;

        // Ends at the index of the matching hit, or at hits.Length when nothing matches.
        lastRaycastHitIdx = 0;
        foreach (var item in hits)
        {
            if(item.collider.gameObject == checkObj)
                return true;
            lastRaycastHitIdx++;
        }
        return false;
    }

    void FixedUpdate ()
    {
        if(!stopRaycast)
        {
            // Hits are refreshed at the physics rate, so Update reads the ones from the latest
            // physics step.
            RaycastUpdate(100f);
        }
    }

    private void GoToMainMenu()
    {
        LogicManager.LoadNextLogicScene();
        Application.LoadLevel("MENU");
    }

    /// <summary>
    /// Returns the words that do not fit on one line and adds the line that does fit to
    /// tempDialogo. A word stays on the line while the line length plus the word length is under
    /// MAXRAWLENGHT (the first word always stays); after the first word that does not fit, all the
    /// rest go to the remainder.
    /// </summary>
    string RecursivelySplitDialogue(string f)
    {
        // Splitting a remainder that ends with a space yields an empty last word, which is carried
        // over as a single space.
        string[] words = f.Split(' ');
        string line = string.Empty;
        string rest = string.Empty;
        bool stringPared = false;

        for (int i = 0; i < words.Length; i++)
        {
            // line.Length includes the trailing space of each added word. With the limit of 50, a
            // 45-character line takes a 4-letter word (49) but not a 5-letter one (50).
            if(!stringPared && (line == string.Empty || line.Length + words[i].Length < MAXRAWLENGHT))
            {
                line += words[i] + " ";
            }
            else
            {
                // Once a word is refused, every later word goes to rest even if it is short, so
                // the word order is kept.
                stringPared = true;
                rest += words[i] + " ";

            }
        }
        tempDialogo.Add(line);
        return rest;
    }

    private void FirstPage()
    {
        SetArrows();
        // Starting at 3 turns the cube to 270 degrees and hides face 2, while page 0 sits on face
        // 0.
        rotationGoal = 3;
        SetVisibles();

        iTween.RotateTo(cubeText, new Vector3(0, 90 * rotationGoal,0), 1f);
    }

    private void NextPage()
    {
        // The face that is hidden now receives page currentPage+2, which is the next page once
        // this turn ends. For example, from page 1 the hidden face 3 receives page 3.
        SetHiddenNextPage();
        currentPage++;
        SetArrows();
        // Wraps 3 around to 0, so the target angle stays within 0 to 270 degrees.
        if ((++rotationGoal) == 4)
            rotationGoal = 0;
        SetVisibles();

        iTween.RotateTo(cubeText, new Vector3 (0, 90 * rotationGoal,0), 1f);
    }

    private void PrevPage()
    {
        SetHiddenPrevPage();
        currentPage--;
        SetArrows();
        if ((--rotationGoal) == -1)
            rotationGoal = 3;
        SetVisibles();

        iTween.RotateTo(cubeText, new Vector3 (0, 90 * rotationGoal,0), 1f);
    }

    private void SetHiddenNextPage()
    {
        foreach (TextMesh element in ListaGoMonologhi)
        {
            // SetVisibles hides exactly one face, so the first hidden face found is that one.
            if (element.renderer.enabled == false)
            {
                    // Past the last page, the face keeps its old text.
                    if( currentPage + 2 < ListaPagine.Count)
                        element.text = ListaPagine[currentPage + 2];
                return;
            }
        }
    }

    private void SetHiddenPrevPage()
    {
        foreach (TextMesh element in ListaGoMonologhi)
        {
            if (element.renderer.enabled == false)
            {
                if( currentPage - 2 >= 0)
                    element.text = ListaPagine[currentPage - 2];
                return;
            }
        }
    }

    private void SetArrows()
    {
        if(currentPage == 0)
        {
            arrowPrev.SetActive(false);
        }
        else
        {
            arrowPrev.SetActive(true);
        }

        // With a single page, both arrows are hidden.
        if(currentPage >= ListaPagine.Count - 1)
        {
            arrowNext.SetActive(false);
        }
        else
        {
            arrowNext.SetActive(true);
        }
    }

    private void SetVisibles()
    {
        // Each goal hides one face: goal 1 hides face 0, goal 2 face 1, goal 3 face 2, and goal 0
        // face 3.
        ListaGoMonologhi[0].renderer.enabled = rotationGoal == 1 ? false : true;
        ListaGoMonologhi[1].renderer.enabled = rotationGoal == 2 ? false : true;
        ListaGoMonologhi[2].renderer.enabled = rotationGoal == 3 ? false : true;
        ListaGoMonologhi[3].renderer.enabled = rotationGoal == 0 ? false : true;
    }

    void Update ()
    {
        // Buttons act on mouse release and use the hits from the latest FixedUpdate raycast.
        if (Input.GetMouseButtonUp (0) )
        {
            if(RaycastHit(bContinue))
            {
                if(LogicManager.currentActiveLogicElement == LogicManager.currentAct.currentAmbiente)
                {
                    LogicManager.InstanceLogicManager().SetBlur();
                    blurFx = Camera.main.GetComponent<BlurEffect>();
                    blurHash = iTween.Hash("name", "blur", "from", 0.3, "to", 1, "time", 0.1f, "onupdate", "BlurFadeIn" );
                    blurHash2 = iTween.Hash("name", "blur", "from", 1, "to", 0.3, "time", 0.1f, "onupdate", "BlurFadeOut", "oncomplete", "BlurFadeOutEnd");

                    blurFx.enabled = true;
                    // Starts the fade-out tween from 1 to 0.3; when it ends, BlurFadeOutEnd turns
                    // the effect off.
                    iTween.ValueTo(LogicManager.InstanceLogicManager().gameObject, blurHash2 );
                }

                // Destroy takes effect after this frame's Update, so the arrow checks below still
                // run; OnDestroy then restores input, GUI and the mask camera.
                Destroy(this.gameObject);
            }

            if(RaycastHit(arrowNext))
            {
                NextPage();
            }
            if(RaycastHit(arrowPrev))
            {
                PrevPage();
            }
        }
    }
}
