/*
 * Repositions and optionally rescales a scene object at Start according to
 * HOEngine.currentAspectRatio, then can rename a matching hint in LogicManager.NewHintsList. Each
 * aspect has an enable flag and a repos vector. An enabled aspect with a zero vector shifts the
 * world x by an entry in a per-aspect table, while a nonzero vector sets the local x and y
 * directly. scaleToFit applies a per-aspect x scale whatever the flags say. The hint rename runs
 * only when an enabled aspect matched and hackLogic is set.
 */
using Hayate;
using UnityEngine;

public class AdaptForAspectRatio : MonoBehaviour {

	/// <summary>
	/// Chooses the direction of the table offset: LEFT adds it to x, RIGHT subtracts it.
	/// </summary>
	public enum ANCHOR {
		LEFT,
		RIGHT
	}

    public bool Aspect_16_9;
    public bool Aspect_16_10 = true;
    public bool Aspect_iPhone5;
    public bool Aspect_3_2 = true;
    public bool Aspect_4_3 = true;
    public bool Aspect_5_4 = true;

    public bool hackLogic;
    private bool rewriteHintId = false;

    private bool adapt = false;
    /// <summary>
    /// Both tables are indexed by (int)HOEngine.currentAspectRatio, so they need an entry for every
    /// value that cast can give; a larger value throws IndexOutOfRangeException.
    /// </summary>
    private float[] offset = { 0.0f, 0.0f, 0.178f, 0.278f, 0.44f, 0.52f };
    /// <summary>
    /// Absolute x scales written by scaleToFit, not multipliers of the current scale.
    /// </summary>
    private float[] scaleoffset = { 1.0f, 1.0f, 0.905f, 0.850f, 0.751f, 0.705f };

    public ANCHOR anchor = ANCHOR.LEFT;

    /// <summary>
    /// Only x and y are applied, and only when the whole vector, z included, is nonzero; a vector
    /// of (0, 0, 5) therefore moves the object to local x 0, y 0.
    /// </summary>
    public Vector3 repos_16_9;
    public Vector3 repos_iPhone5;
    public Vector3 repos_16_10;
    public Vector3 repos_3_2;
    public Vector3 repos_4_3;
    public Vector3 repos_5_4;

    public bool scaleToFit = false;
    

	void Start () {

        // The current aspect equals one enum value, so at most one branch of this chain runs; with
        // its flag off, or no branch matching, neither adapt nor rewriteHintId is set.
        if (Aspect_16_9 && HOEngine.currentAspectRatio == AspectRatioType.Aspect_16_9)
        {            
            if (repos_16_9 == Vector3.zero)
            {
                adapt = true;
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(repos_16_9.x, repos_16_9.y, gameObject.transform.localPosition.z);
            }
            if (hackLogic)
                rewriteHintId = true;
        }
        else if (Aspect_iPhone5 && HOEngine.currentAspectRatio == AspectRatioType.Aspect_iPhone5)
        {
            if (repos_iPhone5 == Vector3.zero)
            {
                adapt = true;
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(repos_iPhone5.x, repos_iPhone5.y, gameObject.transform.localPosition.z);
            }
            if (hackLogic)
                rewriteHintId = true;
        }
        else if (Aspect_16_10 && HOEngine.currentAspectRatio == AspectRatioType.Aspect_16_10)
        {
            if (repos_16_10 == Vector3.zero)
            {
                adapt = true;
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(repos_16_10.x, repos_16_10.y, gameObject.transform.localPosition.z);
            }
            if (hackLogic)
                rewriteHintId = true;
        }
        else if (Aspect_3_2 && HOEngine.currentAspectRatio == AspectRatioType.Aspect_3_2)
        {
            if (repos_3_2 == Vector3.zero)
            {
                adapt = true;
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(repos_3_2.x, repos_3_2.y, gameObject.transform.localPosition.z);
            }
            if (hackLogic)
                rewriteHintId = true;
        }
        else if (Aspect_4_3 && HOEngine.currentAspectRatio == AspectRatioType.Aspect_4_3)
        {
            if (repos_4_3 == Vector3.zero)
            {
                adapt = true;
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(repos_4_3.x, repos_4_3.y, gameObject.transform.localPosition.z);
            }
            if (hackLogic)
                rewriteHintId = true;
        }
        else if (Aspect_5_4 && HOEngine.currentAspectRatio == AspectRatioType.Aspect_5_4)
        {
            if (repos_5_4 == Vector3.zero)
            {
                adapt = true;
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(repos_5_4.x, repos_5_4.y, gameObject.transform.localPosition.z);
            }
            if (hackLogic)
                rewriteHintId = true;
        }

        if (adapt)
        {
			// The offset is added in world space, unlike the repos vectors, which set local
			// position. Example: LEFT with offset 0.178 moves x from 1.0 to 1.178; RIGHT moves it
			// to 0.822.
			Vector3 pos = gameObject.transform.position;
			if(anchor == ANCHOR.RIGHT) {
                pos.x += -(offset[(int)HOEngine.currentAspectRatio]);
            }
            else
            {
                pos.x += offset[(int)HOEngine.currentAspectRatio];
            }
            
            gameObject.transform.position = pos;
        }
        if (scaleToFit)
        {
            Vector3 scale = gameObject.transform.localScale;
            scale.x =scaleoffset[(int)HOEngine.currentAspectRatio];
            gameObject.transform.localScale = scale;
        }

        if(rewriteHintId)
        {
            // The 4:3 copy is named "43_" + the element's id: the prefix alone goes.
            string id = gameObject.name.StartsWith("43_") ? gameObject.name.Substring(3) : gameObject.name;
            Debug.Log("++++++++++++++++++++++++++++++++++ Start Hacking " + id + " with " + gameObject.name);
            // Only the first hint whose id equals the stripped name is renamed; when the name
            // carries no prefix the id is rewritten to the same value.
            foreach (LogicElement hint in LogicManager.NewHintsList)
            {
                if (hint.id == id )
                {
                    Debug.Log("++++++++++++++++++++++++++++++++++ Hacking " + hint.id + " with " + gameObject.name);
                    hint.id = gameObject.name;
                    break;
                }
            }
        }
	}
	
	void Update () {
	
	}
}
