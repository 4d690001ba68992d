/*
 * Registers the object named FakeCursor with InputManager. On each left-button press it jumps this
 * object to a random local spot and plays a sound.
 */
using UnityEngine;

public class FakeCursor : MonoBehaviour {

	void Start () {
		InputManager.fakeCursor = GameObject.Find("FakeCursor");
		InputManager.fakeCursorEnabled = true;
	}

    /// <summary>
    /// The flag is cleared only on destroy, while the click handler is detached on disable.
    /// </summary>
    public void OnDestroy() {
		InputManager.fakeCursorEnabled = false;
    }

    // Interface delegates, remember to remove to avoid memory leaks
    public void OnEnable() {
        Interface.Mouse0DownAttach(new Interface.MouseButtonPressed(hClick));
    }

    public void OnDisable() {   
        Interface.Mouse0DownDetach(new Interface.MouseButtonPressed(hClick));
    }

	public void hClick(InputEventArgs e) {
		this.gameObject.transform.localPosition = new Vector3(Random.Range(-1.25f, 1.25f), Random.Range(-0.75f, 0.75f), 0);

        Ariel.Play("triggerElettric06_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
	}


	void Update () {
	}
}
