/*
 * Defines the base cutscene step and several one-shot steps. Each step carries a name, a start
 * time and a total time. CutSceneReader calls Execute once when its start time is reached; the
 * step then passes its duration to a component or to Gui rather than running over time itself.
 * Names serve as lookups: either prefab paths under Prefabs/Cutscenes/ plus the loaded level name,
 * or scene object names found with GameObject.Find.
 */
using UnityEngine;

public class CutSceneState
{
    public float _startingTime;
    public float _totalTime;
    public string _text;
    public string _name;
    public CutSceneState _waitForState;

    public bool timeAbs;
    public Vector3 _pos;

    public CutSceneState(string name, float startingTime, float totalTime)
    {
        _name = name;
        _startingTime = startingTime;
        _totalTime = totalTime;
    }

    /// <summary>
    /// Does nothing by default; a state of the base type only occupies a slot in the timeline.
    /// </summary>
    public virtual void Execute()
    {

    }
}

public class CutSceneState_loadprefab : CutSceneState
{
    public CutSceneState_loadprefab(string name, float startingTime, float totalTime) : base(name, startingTime, totalTime)
    {
    }
    
    public override void Execute()
    {
        Debug.Log("Loaded prefab " + _name);
        // The resource folder is the current level's name, so the prefab must sit under that
        // level's cutscene folder.
        GameObject.Instantiate(Resources.Load("Prefabs/Cutscenes/" + Application.loadedLevelName + "/" + _name));
    }
}

public class CutSceneState_instantiate : CutSceneState
{
    GameObject goToInstantiate;
    Vector3 posToInstantiate;
    public CutSceneState_instantiate(GameObject go, Vector3 pos, float startingTime, float totalTime, string name = "Instantiate") : base(name, startingTime, totalTime)
    {
        goToInstantiate = go;
        posToInstantiate = pos;
    }

    public override void Execute()
    {
        Debug.Log("Loaded prefab " + _name);
        GameObject.Instantiate(goToInstantiate, posToInstantiate, Quaternion.identity);
    }
}

public class CutSceneState_fadeObj : CutSceneState
{
    bool _fadeOut;
    bool _fadeHierarchy;

    public CutSceneState_fadeObj(string name, float startingTime, float totalTime, bool fadeOut=true, bool fadeHierarchy = false) : base(name, startingTime, totalTime)
    {
        _fadeOut = fadeOut;
        _fadeHierarchy = fadeHierarchy;
    }

    public override void Execute()
    {
        Debug.Log("Fading Out " + _name);
        if (_fadeOut)
        {
            // Adds a new FadeObject component on every execution. fadeOut true calls FadeOut with
            // the hierarchy flag; false calls FadeIn, which takes no such flag.
            GameObject.Find(_name).AddComponent<FadeObject>().FadeOut(_totalTime, _fadeHierarchy);
        }
        else
        {
            GameObject.Find(_name).AddComponent<FadeObject>().FadeIn(_totalTime);
        }
    }
}

public class CutSceneState_coloryzeObj : CutSceneState
{
    bool _fadeOut;
    bool _fadeHierarchy;
    Color _color;

    public CutSceneState_coloryzeObj(string name, float startingTime, float totalTime, Color color) : base(name, startingTime, totalTime)
    {
        _color = color;
    }

    public override void Execute()
    {
        Debug.Log("Fading Color " + _name);
        GameObject.Find(_name).AddComponent<FadeObject>().FadeColor(_totalTime, _color);  
    }
}

public class CutSceneState_destroyprefab : CutSceneState
{
    public CutSceneState_destroyprefab(string name, float startingTime, float totalTime) : base(name, startingTime, totalTime)
    {
    }

    public override void Execute()
    {
        Debug.Log("Destroy prefab " + _name);
        // Instantiate names its copies with a (Clone) suffix, so this finds the object made by the
        // loadprefab state of the same name.
        GameObject.DestroyImmediate(GameObject.Find(_name + "(Clone)"));      // maledetto nome del clone
    }
}

public class CutSceneState_destroy : CutSceneState
{
    public CutSceneState_destroy(string name, float startingTime, float totalTime) : base(name, startingTime, totalTime)
    {
    }

    public override void Execute()
    {
        Debug.Log("Destroy prefab " + _name);
        // Unlike the prefab version, looks up the exact name with no clone suffix.
        GameObject.DestroyImmediate(GameObject.Find(_name));
    }
}

public class CutSceneState_fade : CutSceneState
{
    bool _fadeIn;

    public CutSceneState_fade(string name, float startingTime, float totalTime, bool fadeIn) : base(name, startingTime, totalTime)
    {
        _fadeIn = fadeIn;
    }

    public override void Execute()
    {
        if (_fadeIn)
        {
            Debug.Log("FadingIn in " + _totalTime.ToString());
            // Fade-in passes 1 then 0 and fade-out passes 0 then 1 after the duration; _name is
            // not used here.
            GameObject.Find("Gui").GetComponent<Gui>().FadeSceneIn(_totalTime, 1f, 0f); 
        }
        else
        {
            Debug.Log("FadingOut");
            GameObject.Find("Gui").GetComponent<Gui>().FadeSceneOut(_totalTime, 0f, 1f);
        }
    }
}
