using UnityEngine;

public class AMCEN01N_selectunit : MonoBehaviour {

    public GameObject daAttivare;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Reveals daAttivare and all its children when this object is destroyed, including on scene
    /// unload.
    /// </summary>
    void OnDestroy()
    {
        Renderer[] renderers = daAttivare.GetComponentsInChildren<Renderer>();
        foreach (Renderer re in renderers) re.enabled = true;
    }


    // Update is called once per frame
    void Update()
    {

    }

}
