using UnityEngine;

public class AMIND08_MG01_SYMBOL : MonoBehaviour {

	public TextMesh maggiore;
	public TextMesh minore;
	tk2dSprite goSprite;

	// Use this for initialization
	void Start () {
		goSprite = gameObject.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		// Both texts must parse as integers every frame. Green when maggiore is strictly greater,
		// red otherwise, including when the two are equal.
		if(int.Parse(maggiore.text) > int.Parse(minore.text))
		{
			goSprite.color= Color.green;
		}else{
			goSprite.color = Color.red;
		}
	}
}
