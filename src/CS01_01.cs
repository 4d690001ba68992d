/*
 * Interactive step of the CS01 cutscene. While it is enabled, skipping is blocked and the
 * "Cursore" sprite follows the mouse through CsGuiCamera. Both cursor objects switch to the action
 * sprite while the pointer is over oggetti. A click on oggetti stops the CS01 reader, but only
 * after Update has set enable, 7 seconds after Start. OnDisable detaches the input handlers, hides
 * the cursor, restores skipping and stops the reader again.
 */
using UnityEngine;


public class CS01_01 : MonoBehaviour
{
    private CS01 _cs;
    private InputManager _input;

    public GameObject oggetti; 
	private Camera _cam;
  
	public GameObject curs;
    private GameObject mouseCursor;
    private float _timer;

    private bool enable;

    // Use this for initialization
    void Start()
    {     
     
        _cs = GameObject.Find("CS01").GetComponent<CS01>();
        _input = GameObject.Find("InputManager").GetComponent<InputManager>();
        mouseCursor = GameObject.Find("Cursor");
        _timer = Time.time;
    }

    void OnClick(InputEventArgs e)
    {
        // Clicks during the first 7 seconds are ignored because enable is still false.
        if (enable && e.hit_obj == oggetti)
        {
            _cs.reader.Stop(false, false);
        }
    }

	/// <summary>
	/// Sets both curs and mouseCursor: the action sprite on entering oggetti, the default sprite on
	/// leaving it. Other objects leave the sprite unchanged.
	/// </summary>
	private void OnOver(MouseOverArgs e)
	{
		if (e.new_over_obj == oggetti)
		{
			curs.GetComponent<tk2dSprite>().SetSprite("cursor_action01");
		}
		else if (e.prev_over_obj == oggetti)
		{
			curs.GetComponent<tk2dSprite>().SetSprite("cursor_default");
		}

        if (e.new_over_obj == oggetti)
        {
            mouseCursor.GetComponent<tk2dSprite>().SetSprite("cursor_action01");
        }
        else if (e.prev_over_obj == oggetti)
        {
            mouseCursor.GetComponent<tk2dSprite>().SetSprite("cursor_default");
        }
	}

    void Update()
    {
		curs.transform.position = _cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.2f));

        // Fires once. After enable is true, this branch never runs again, so _timer is not read
        // afterwards.
        if (!enable && Time.time - _timer > 7)
        {
            enable = true;
            Enable();
            _timer = Time.time;
        }
    }

    public void OnEnable()
    {
		// These lookups run here because Unity calls OnEnable before Start, and Update needs _cam
		// and curs from the first frame.
		curs = GameObject.Find("Cursore");
		_cs = GameObject.Find("CS01").GetComponent<CS01>();
        _input = GameObject.Find("InputManager").GetComponent<InputManager>();
		_cam = GameObject.Find("CsGuiCamera").camera;
		
		InputManager.Mouse0DownAttach(OnClick);
		InputManager.MouseOverAttach(OnOver);

        _cs.reader.isSkippable = false;
       
    }

    public void Enable()
    {
    }

    public void OnDisable()
    {

		InputManager.Mouse0DownDetach(OnClick);
		InputManager.MouseOverDetach(OnOver);
		
		if (curs != null)
		{
			curs.renderer.enabled = false;
		}
        _cs.reader.isSkippable = true;
        _cs.reader.Stop(false, false);
    }
}
