/*
 * Animates a text effect with iTween. Awake initializes iTween on this GameObject and prepares the
 * scale, shake and rotate parameter tables. Start runs the scale to 1, the z-rotation shake of 10
 * and the position punch of 0.5 together, each lasting 5 seconds. It also fades GuiText_text and
 * textShadow to transparent black over 5 seconds, with the shadow starting 0.1 seconds later.
 * Update does nothing.
 */
using UnityEngine;
using System.Collections;

public class CS_NOO : MonoBehaviour
{
    private GameObject noooText;

    public FadeObject _fade;
    public TextMesh GuiText_text;
    public GameObject textShadow;

    //ITWEEN
    private Hashtable hash_shake;
    /// <summary>
    /// The parameter tables are built in Awake so that Start can use them when the tweens launch.
    /// </summary>
    private Hashtable hash_scale;
    private Hashtable hash_rotate;

    void Awake()
    {
        iTween.Init(this.gameObject);

        hash_shake = iTween.Hash("name", "shake", "amount", new Vector3(0.5f, 0.5f, 0), "time", 5.0f);
        hash_scale = iTween.Hash("name", "scale", "scale", new Vector3(1f, 1f, 1f), "time", 5.0f);
        hash_rotate = iTween.Hash("name", "rotate", "amount", new Vector3(0f, 0f, 10.0f), "time", 5.0f);
    }

    // Use this for initialization
    void Start()
    {
        iTween.ScaleTo(gameObject, hash_scale);
        iTween.ShakeRotation(gameObject, hash_rotate);
        iTween.PunchPosition(gameObject, hash_shake);

        // Both fades end at black with alpha 0. The "delay" of 0.1 staggers the shadow behind the
        // text.
        Hashtable hash_textfade = iTween.Hash("name", "textstartshadow", "color", new Color(0f, 0f, 0f, 0.0f), "time", 5.0f, "delay", 0f);
        Hashtable hash_shadowfade = iTween.Hash("name", "textendshadow", "color", new Color(0f, 0f, 0f, 0.0f), "time", 5.0f, "delay", 0.1f);

        iTween.ColorTo(GuiText_text.gameObject, hash_textfade);
        iTween.ColorTo(textShadow, hash_shadowfade);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
