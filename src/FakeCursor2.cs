/*
 * Registers a fake cursor with InputManager. Each frame it mirrors the object named Cursor through
 * the local origin, so a Cursor at (0.4, -0.2) puts this object at (-0.4, 0.2).
 */
using UnityEngine;

public class FakeCursor2 : MonoBehaviour {
	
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

		this.gameObject.transform.localPosition = new Vector3(-cursore.transform.localPosition.x, -cursore.transform.localPosition.y, 0);
	}
}
