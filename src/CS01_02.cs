/*
 * Phone-call step of CS01. Three seconds after Start the phone rings, the rispondi and annulla
 * colliders become clickable, and smart2 and smart4 start blinking once per second. Answering with
 * rispondi stops smart1's audio, leaves smart1, smart2 and smart4 shown, and stops the CS01 reader
 * so the cutscene moves on. Rejecting with annulla hides all four sprites and restarts the wait,
 * so the phone rings again three seconds later. OnEnable blocks skipping and subscribes to input,
 * and OnDisable undoes both and stops the reader.
 */
using UnityEngine;


public class CS01_02 : MonoBehaviour
{
    private CS01 _cs;
    private InputManager _input;

    public GameObject smart1;
    public GameObject smart2;
    public GameObject smart3;
    public GameObject smart4;

    public GameObject rispondi;
    public GameObject annulla;

    private Camera _cam;

    public GameObject curs;
    private GameObject mouseCursor;
    private float _timer;
    private bool phoneIsRinging;
    private bool isCallUp;

    // Use this for initialization
    void Start()
    {
        _cs = GameObject.Find("CS01").GetComponent<CS01>();
        _input = GameObject.Find("InputManager").GetComponent<InputManager>();
        _timer = Time.time;
        
        // The buttons stay unclickable until Update starts the ring.
        rispondi.collider.enabled = false;
        annulla.collider.enabled = false;
        mouseCursor = GameObject.Find("Cursor");
        curs.GetComponent<tk2dSprite>().SetSprite("cursor_default");
        mouseCursor.GetComponent<tk2dSprite>().SetSprite("cursor_default");
    }

    void OnClick(InputEventArgs e)
    {
        if (e.hit_obj == rispondi)
        {
            // isCallUp keeps Update's blink branch from running again. Nothing in this class
            // clears it, so an answer is final.
            isCallUp = true;

            smart1.renderer.enabled = true;
            smart2.renderer.enabled = true;
            smart3.renderer.enabled = false;
            smart4.renderer.enabled = true;

            smart1.audio.Stop();

            // Both colliders go off so the buttons can't be clicked twice while the reader moves
            // on.
            rispondi.collider.enabled = false;
            annulla.collider.enabled = false;

            _cs.reader.Stop(false, false);
        }
        else if (e.hit_obj == annulla)
        {
            smart1.renderer.enabled = false;
            smart2.renderer.enabled = false;
            smart3.renderer.enabled = false;
            smart4.renderer.enabled = false;

            smart1.audio.Stop();

            rispondi.collider.enabled = false;
            annulla.collider.enabled = false;

            // Clearing phoneIsRinging with a fresh _timer restarts Update's 3-second wait. For
            // example, a reject at t=10 rings again just after t=13.
            phoneIsRinging = false;
            _timer = Time.time;
        }
    }

    /// <summary>
    /// The four checks are independent. Moving straight from rispondi to annulla first resets both
    /// cursors to the default sprite, then the annulla check sets the action sprite, so the action
    /// sprite stays.
    /// </summary>
    private void OnOver(MouseOverArgs e)
    {
        if (e.new_over_obj == rispondi)
        {
            curs.GetComponent<tk2dSprite>().SetSprite("cursor_action01");
        }
        else if (e.prev_over_obj == rispondi)
        {
            curs.GetComponent<tk2dSprite>().SetSprite("cursor_default");
        }

        if (e.new_over_obj == rispondi)
        {
            mouseCursor.GetComponent<tk2dSprite>().SetSprite("cursor_action01");
        }
        else if (e.prev_over_obj == rispondi)
        {
            mouseCursor.GetComponent<tk2dSprite>().SetSprite("cursor_default");
        }

        if (e.new_over_obj == annulla)
        {
            curs.GetComponent<tk2dSprite>().SetSprite("cursor_action01");
        }
        else if (e.prev_over_obj == annulla)
        {
            curs.GetComponent<tk2dSprite>().SetSprite("cursor_default");
        }

        if (e.new_over_obj == annulla)
        {
            mouseCursor.GetComponent<tk2dSprite>().SetSprite("cursor_action01");
        }
        else if (e.prev_over_obj == annulla)
        {
            mouseCursor.GetComponent<tk2dSprite>().SetSprite("cursor_default");
        }
    }

    void Update()
    {

        curs.transform.position = _cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.2f));

        // The first branch runs only while the phone is not ringing. After it resets _timer, the
        // else branch fires each time more than 1 second has passed.
        if (!phoneIsRinging && Time.time - _timer > 3)
        {
            phoneIsRinging = true;
            _timer = Time.time;
            Ariel.Play("phonering_sfx", Ariel.SoundType.SFX, "BG_SMARTPHONE", true, false);
            rispondi.collider.enabled = true;
            annulla.collider.enabled = true;
            smart1.renderer.enabled = true;
            smart3.renderer.enabled = true;
            smart4.renderer.enabled = true;
        }
        else if (phoneIsRinging && !isCallUp && Time.time - _timer > 1)
        {
            smart1.renderer.enabled = true;
            smart3.renderer.enabled = true;
            // Toggling makes smart2 and smart4 flip every second. smart4 starts shown from the
            // ring branch, so its first toggle hides it.
            smart2.renderer.enabled = !smart2.renderer.enabled;
            smart4.renderer.enabled = !smart4.renderer.enabled;
            _timer = Time.time;
        }
    }

    public void OnEnable()
    {
        _cs = GameObject.Find("CS01").GetComponent<CS01>();
        _input = GameObject.Find("InputManager").GetComponent<InputManager>();
        _cam = GameObject.Find("CsGuiCamera").camera;

        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
        
        curs = GameObject.Find("Cursore");

        _cs.reader.isSkippable = false;
    }

    public void OnDisable()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);

        _cs.reader.isSkippable = true;
        _cs.reader.Stop(false, false);
    }
}
