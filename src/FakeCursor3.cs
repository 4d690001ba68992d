/*
 * Registers a fake cursor with InputManager and each frame eases this object toward the world
 * position of the object named Cursor.
 */
using UnityEngine;

public class FakeCursor3 : MonoBehaviour {
	
	private Vector3 startPosition;
	private GameObject cursore;
	
	void Start () {
		
		cursore = GameObject.Find("Cursor");
		startPosition = cursore.transform.position;

		InputManager.fakeCursor = GameObject.Find("FakeCursor");
		InputManager.fakeCursorEnabled = true;
	}
	
    public void OnDestroy() {
		InputManager.fakeCursorEnabled = false;
    }
	
	
	
	void Update () {
		
		// With t = deltaTime it closes that fraction of the gap each frame, so it trails behind a
		// moving cursor.
		this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, cursore.transform.position, Time.deltaTime);
	}
}
