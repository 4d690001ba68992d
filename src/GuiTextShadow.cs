/*
 * Keeps a black shadow matched to a caption TextMesh each frame: same visibility, three quarters
 * of its alpha, and a width taken from its bounds.
 */
using UnityEngine;

public class GuiTextShadow : MonoBehaviour {
	public TextMesh _GuiText;
	
	private Vector3 tempScale;
	private Color tempColor = Color.black;
	
	void Start () {
	
		tempScale = this.gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
		this.renderer.enabled = _GuiText.renderer.enabled;
		this.tempColor.a = _GuiText.renderer.material.color.a * 0.75f;
		this.gameObject.renderer.material.color = tempColor;
		
		// The width is a third of the text's width, clamped to 0.3–0.8, so a 1.5-unit caption
		// gives 0.5.
		this.tempScale.x = Mathf.Clamp(_GuiText.renderer.bounds.size.x/3.0f, 0.3f, 0.8f);
		this.gameObject.transform.localScale = tempScale;
	}
}
