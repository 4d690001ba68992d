/*
 * Runs a puzzle in which eight pieces are dragged onto matching goal objects. Start places the
 * pieces at their start markers. The first click puts all of them in a floating list, and each
 * frame Update eases every floating piece toward its floating slot. Later clicks on a piece take
 * it out of that list and make it follow the mouse until the button is released. EndDrag then
 * snaps the piece to its goal if it is close enough in position and angle, or puts it back among
 * the floating pieces, and it reports success once the floating list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class AMCEN04_MG01 : MonoBehaviour 
{
    public GameObject animatedSphere;
    public List<GameObject> ListaPezzi;
    public List<GameObject> ListaFloatingPos;
    public List<GameObject> ListaStartPos;
    /// <summary>
    /// Pieces that are neither placed nor being dragged; a piece's index in this list picks its
    /// slot in ListaFloatingPos.
    /// </summary>
    private List<GameObject> ListaFloatingPezzi;
    /// <summary>
    /// False until the first click, which only releases the pieces and does not start a drag.
    /// </summary>
    private bool firstClick;
    public ParticleSystem trueParticle;
    public ParticleSystem goalParticle;

    public GameObject draggedObj;
    public GameObject repos_dragged;
    private Vector3 dragOfs;
    private Vector3 draggedObj_StartPos;
    private Vector3 repos_dragged_StartPos;

    public Vector3 rotationSpeed = new Vector3(0f,0f,10f);

    /// <summary>
    /// White at half alpha; marks pieces that are floating and not under the mouse.
    /// </summary>
    private Color trasparentColor = new Color(1f,1f,1f,0.5f);

    /// <summary>
    /// How far the dragged piece is moved toward negative z while held; it keeps that z for the
    /// whole drag.
    /// </summary>
    private float draggin_z = 0.1f;

    // Use this for initialization
    public void Start () 
    {
        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        ListaFloatingPezzi = new List<GameObject>();
        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
        // Needs at least eight entries in both ListaPezzi and ListaStartPos.
        for (int i = 0; i < 8; i++) 
        {
            ListaPezzi[i].transform.position = ListaStartPos[i].transform.position;
            ListaPezzi[i].transform.rotation = ListaStartPos[i].transform.rotation;
        }
    }

    private void UpdateFloatingParts()
    {
        // Needs at least as many floating slots as floating pieces, up to eight.
        for (int i = 0; i < ListaFloatingPezzi.Count; i++)
        {
            // Lerp by Time.deltaTime closes that fraction of the remaining gap each frame, so at
            // 60 fps a piece covers about 1/60 of the distance per frame and slows as it nears its
            // slot. Removing a piece shifts the later ones to lower slots, so they drift to new
            // positions.
            ListaFloatingPezzi[i].transform.position = Vector3.Lerp(ListaFloatingPezzi[i].transform.position, ListaFloatingPos[i].transform.position, Time.deltaTime);
            ListaFloatingPezzi[i].transform.rotation = Quaternion.Lerp(ListaFloatingPezzi[i].transform.rotation, ListaFloatingPos[i].transform.rotation, Time.deltaTime);
        }
    }

    // Update is called once per frame
    public void Update () 
    {
        animatedSphere.transform.Rotate(rotationSpeed * Time.deltaTime); 
        UpdateFloatingParts();
        DragUpdate();
    }

    /// <summary>
    /// Importante per disattivare gestori sull'evento
    /// </summary>
    void OnDestroy()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
    }

    public void AssignAllPiecesToFloatingPos()
    {
        for (int i = 0; i < 8; i++)
        {
            ListaPezzi[i].GetComponent<tk2dSprite>().color = trasparentColor;
            ListaFloatingPezzi.Add(ListaPezzi[i]);
        }
    }

    /// <summary>
    /// Esempio di controllo su evento del genere click
    /// </summary>
    /// <param name="e">Evento di tipo InputEventArgs specializzato in click.</param>
    private void OnClick(InputEventArgs e)
    {
        if(!firstClick)
        {
            firstClick = true;
            AssignAllPiecesToFloatingPos();
        }
        else if(e.hit_obj != null && e.hit_obj.name.Contains("PART") && draggedObj == null)
        {
            // A drag starts only on a PART object and only while nothing else is held. Taking the
            // piece out of the floating list stops UpdateFloatingParts from pulling it back.
            draggedObj = e.hit_obj;
            ListaFloatingPezzi.Remove(draggedObj);
            StartDrag(draggedObj, e.hit_pos);
        }

    }

    public void StartDrag(GameObject draggy, Vector3 hitPos)
    {
        // Each piece needs a scene object named after it with the _GOAL suffix. The particle burst
        // marks where that piece belongs.
        goalParticle.transform.position = GameObject.Find(draggy.name + "_GOAL").transform.position;
        goalParticle.Emit(100);

        draggedObj = draggy;
        draggedObj_StartPos = draggedObj.transform.position;

        // Sollevo z
        Vector3 p = draggedObj.transform.position;
        p.z -= draggin_z;
        draggedObj.transform.position = p;

        // gestisco offset per drag
        dragOfs = hitPos;

        Ariel.Play ("mousePositivo_sfx", Ariel.SoundType.SFX, this.gameObject.name);
    }

    private void EndDrag()
    {
        GameObject goal_pos = GameObject.Find(draggedObj.name + "_GOAL");
		Debug.Log(Vector3.Distance(goal_pos.transform.eulerAngles, draggedObj.transform.eulerAngles));
        // Snaps when the piece is within 0.25 units of its goal and its rotation is within 30
        // degrees of the goal's. Dragging never rotates a piece, so the angle checked is the one
        // it reached while floating.
        if(Vector3.Distance(goal_pos.transform.position, draggedObj.transform.position) < 0.25f &&
            Mathf.Abs(Quaternion.Angle(goal_pos.transform.rotation, draggedObj.transform.rotation)) < 30f)
        {
            trueParticle.Emit(250);
            draggedObj.transform.position = goal_pos.transform.position;
            draggedObj.transform.rotation = goal_pos.transform.rotation;
            // With its collider off, a placed piece can no longer be picked, so it never returns
            // to the floating list.
            draggedObj.collider.enabled = false;
            Ariel.Play ("loginOk_sfx", Ariel.SoundType.SFX, this.gameObject.name);
        }
        else
        {
            // Rimetto l'oggetto, trasparente, tra i pezzi fluttuanti
            draggedObj.GetComponent<tk2dSprite>().color = trasparentColor;
            // Appended at the end of the list, so it takes the last floating slot.
            ListaFloatingPezzi.Add(draggedObj);
            Ariel.Play ("mouseNegativo_sfx", Ariel.SoundType.SFX, this.gameObject.name);
        }

        draggedObj = null;

        // Checked only after a release; the count reaches zero once all eight pieces are placed.
        if (ListaFloatingPezzi.Count == 0) 
        {
            LogicManager.MinigameSuccess();
        }
    }

    public void DragSuccess()
    {
        draggedObj = null;
        repos_dragged = null;
    }

    private void DragUpdate()
    {
        if(draggedObj != null)
        {
            // Releasing the button anywhere ends the drag.
            if(!Input.GetMouseButton(0))
            {
                EndDrag ();
            }
            else
            {
                // The mouse is mapped to world space at screen depth 0, and the piece keeps the
                // lifted z set in StartDrag.
                Vector3 newPos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                
                // mantengo z
                newPos.z = draggedObj.transform.position.z;
                draggedObj.transform.position = newPos;
            }
        }
    }

    private void OnOver(MouseOverArgs e)
    {
        // Every floating piece is reset first, so only the one under the mouse shows opaque.
        foreach(GameObject part in ListaFloatingPezzi)
        {
            part.GetComponent<tk2dSprite>().color = trasparentColor;
        }

        if(e.new_over_obj != null && e.new_over_obj.name.Contains("PART"))
        {
            // Any PART under the mouse turns white, including one that is being dragged or already
            // placed.
            e.new_over_obj.GetComponent<tk2dSprite>().color = Color.white;
        }
    }
}
