/*
 * Test component that animates its own object in response to InputManager events. Awake builds
 * three iTween parameter hashes that every click reuses. OnEnable attaches four handlers and
 * OnDisable detaches the same four. Each handler compares the object in the event data with its
 * own gameObject, so it reacts only to events about itself.
 */
using UnityEngine;
using System.Collections;

public class InputClient_Test : MonoBehaviour {
	Hashtable hash_shake;
	Hashtable hash_scale;
	Hashtable hash_rotate;
	// Use this for initialization
	void Awake () {
		iTween.Init(gameObject);
		
		hash_shake = iTween.Hash("name", "shake",
			                        "amount", new Vector3 (0f, 2f, 0f),
			                        "time", 0.5f
		                        );
		
		hash_scale = iTween.Hash("name", "scale",
			                        "amount", new Vector3 (0.1f, 0.1f, 0f),
			                        "time", 0.5f
		                        );
		hash_rotate = iTween.Hash("name", "rotate",
			                        "amount", new Vector3 (0, 0f, 10f),
			                        "time", 0.5f
		                        );
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// A click on this object plays a scale shake, a rotation shake and a position punch together,
	/// then logs the click and hit positions.
	/// </summary>
	void OnClick (InputEventArgs e) {
		if(e.hit_obj == gameObject) {
			iTween.ShakeScale(gameObject, hash_scale);
			iTween.ShakeRotation(gameObject, hash_rotate);
			iTween.PunchPosition(gameObject, hash_shake);
			
			Debug.Log("Click! My name is " + gameObject.name + ". Mouse pos: " + e.mouse_pos + ". Hit pos: " + e.hit_pos);
		}
	}
	
	/// <summary>
	/// Hovering grows the object to scale 3, and losing hover returns it to 2; OnDragOver does the
	/// same during a drag.
	/// </summary>
	void OnOver (MouseOverArgs e)
	{
		if (e.new_over_obj == gameObject)
		{
            iTween.ScaleTo(gameObject, new Vector3(3f, 3f, 3f), 0.5f);
        }
        else if (e.prev_over_obj == gameObject)
        {
            iTween.ScaleTo(gameObject, new Vector3(2f, 2f, 2f), 0.5f);
        }
	}
	
	void OnDragOver (MouseOverArgs e)
	{
		if (e.new_over_obj == gameObject)
		{
			iTween.ScaleTo(gameObject, new Vector3(3f, 3f, 3f), 0.5f);
		}
		else if (e.prev_over_obj == gameObject)
		{
			iTween.ScaleTo(gameObject, new Vector3(2f, 2f, 2f), 0.5f);
		}
	}
	
	void OnDragEnd(DragArgs e) {
		if(e.target_obj == gameObject) {
			// If target obj was me, then drag was a success
			InputManager.DragSuccess();
		}
		
		// This runs for every drag end, not only when this object was the target, so any drag end
		// returns it to scale 2.
		iTween.ScaleTo(gameObject, new Vector3(2f, 2f, 2f), 0.5f);
	}

    public void OnEnable()
    {
        InputManager.Mouse0DownAttach(OnClick);
        InputManager.MouseOverAttach(OnOver);
        InputManager.OverDragAttach(OnDragOver);
        InputManager.DragEndAttach(OnDragEnd);
    }

    public void OnDisable()
    {
        InputManager.Mouse0DownDetach(OnClick);
        InputManager.MouseOverDetach(OnOver);
        InputManager.OverDragDetach(OnDragOver);
        InputManager.DragEndDetach(OnDragEnd);
    }
}
