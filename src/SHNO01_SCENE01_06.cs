/*
 * Hidden-object step of SHNO01_SCENE01. Each click on a sprite in ListaHo fades that sprite out,
 * disables its collider, removes it from the list and lowers the reader's _startingTime by 1.5.
 * Every 2 seconds Update spawns the particle template at the center of a random remaining sprite.
 * When the list is empty, the reader is stopped with Stop(false, true). OnDisable detaches the
 * input handlers, hides the cursor, restores skipping, stops the reader and destroys every spawned
 * particle object.
 */
using UnityEngine;

using System.Collections.Generic;

public class SHNO01_SCENE01_06 : MonoBehaviour
{
    private SHNO01_SCENE01 _cs;
    private InputManager _input;
    public List<tk2dSprite> ListaHo;
    public GameObject _particlesTemplate;
    private List<GameObject> particleList;
	private Camera _cam;

    public GameObject curs;
    private float _timer;

    void Start()
    {
        _timer = Time.time;
        // particleList collects every spawned particle object so that OnDisable can destroy them.
        particleList = new List<GameObject>();
    }

    void OnClick(InputEventArgs e)
    {
        foreach (tk2dSprite ho in ListaHo)
        {
            if (e.hit_obj == ho.gameObject)
            {
                ho.gameObject.AddComponent<FadeObject>().FadeOut(2,true);
                ho.gameObject.collider.enabled = false;

                // The list is changed during the foreach, and the break right after stops the loop
                // before it would continue over the changed list.
                ListaHo.Remove(ho);
                // Each find subtracts 1.5 from the reader's _startingTime. For example, three
                // finds lower it by 4.5.
                _cs.reader._startingTime = _cs.reader._startingTime - 1.5f;
                Debug.Log("Click! My name is " + gameObject.name + ". Mouse pos: " + e.mouse_pos + ". Hit pos: " + e.hit_pos);
                Debug.Log("-------------------TEMPO ++-------------------" + _cs.reader._startingTime);

                break;
            }
        }

        // This is checked after every click, so the last removal stops the reader at once.
        if (ListaHo.Count == 0)
        {
            _cs.reader.Stop(false,true);
        }
    }

    private void OnOver(MouseOverArgs e)
    {
    }

    void Update()
    {
        curs.transform.position = _cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.2f));

        if (ListaHo.Count > 0 && Time.time - _timer > 2)
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays in
            // 0..Count-1. The Count > 0 guard keeps the range from being empty.
            GameObject particlesOnscene = Instantiate(_particlesTemplate, ListaHo[Random.Range(0, ListaHo.Count)].renderer.bounds.center, Quaternion.identity) as GameObject;
            _timer = Time.time;
            particleList.Add(particlesOnscene);
        }
    }

    public void OnEnable()
    {
        _cs = GameObject.Find("SHNO01_SCENE01").GetComponent<SHNO01_SCENE01>();
        _input = GameObject.Find("InputManager").GetComponent<InputManager>();
		_cam = GameObject.Find("CsGuiCamera").camera;
       
        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
        curs = GameObject.Find("Cursore");
        curs.renderer.enabled = true;
        _cs.reader.isSkippable = false;
       
    }

    public void OnDisable()
    {

        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
        curs = GameObject.Find("Cursore");
        if (curs != null)
        {
            curs.renderer.enabled = false;
        }

        _cs.reader.isSkippable = true;
        _cs.reader.Stop(false, true);
        foreach (GameObject go in particleList)
        {
            GameObject.Destroy(go);
        }
    }
}
