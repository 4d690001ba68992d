/*
 * A scripted cutscene step. Awake places the main camera, caches its Cameraman, loads the
 * explosion prefab and starts a 10 s fade up from black. After Execute marks the step started,
 * Update waits _timerExplosion seconds and then launches DelayedShoot a single time. That
 * coroutine plays both copter animations, flashes the laser, reveals the burning copter, spawns an
 * explosion, pans the camera, destroys both copters and ends the action. OnGameContinue jumps to
 * the same end state of camera and copters, and OnGUI draws the black fade overlay.
 */
using UnityEngine;
using System.Collections;

public class AMCEN01N_AC01 : Action {

    bool isStarted = false;

    public GameObject copter01;

    public GameObject copter02;

    public GameObject laser;
    public LensFlare laserlight;

    Cameraman _cameraman;

    GameObject particlePrefab;

    private float _timer;

    public float _timerExplosion = 2.0f, _timerShots = 4.0f, _timerEstintore = 6.0f;
    private bool isExploded = false,
                 isShooted = false,
                 isEstintore = false;

    private bool stop;
    BloomAndLensFlares bloomy;

    private float alphaFadeGoalValue;
    private float alphaFadeValue = 1f;//Per cambiar il valore di opacità, più basso = meno trasparente
    private float fadeSeconds = 20f;
    private bool isFadingIn, isFadingOut;

    public Texture2D blackTexture;//nero sfondo tutto blocco sotto

    public override void Execute()
    {
        base.Execute();
        isStarted = true;

        // Update measures the explosion delay from this timestamp, so the countdown starts at
        // Execute and not at scene load.
        _timer = Time.time;
    }

    void Awake()
    {

        Camera.main.transform.position = new Vector3(0, 1.985806f, -10f);

        //esplosione
        _cameraman = Camera.main.GetComponent<Cameraman>();
        //particellare
        particlePrefab = Resources.Load("Prefabs/Particles/ExplosionSimple") as GameObject;


        FadeSceneIn(10);
    }

    void Update()
    {

        // Nothing runs until Execute has been called.
        if (!isStarted) return;

        // The flag is set before StartCoroutine, so later frames that still pass the time test
        // cannot start a second copy.
        if (!isEstintore && Time.time - _timer >= _timerExplosion){
            isEstintore = true;
            StartCoroutine(DelayedShoot());
        }

    }

    /// <summary>
    /// Timeline from coroutine start: copter02 moves at 10 s, the laser fires at 19.5 s, the fire
    /// shows at 20 s, the laser goes off at 21 s, the explosion comes at 26.5 s, the copters are
    /// destroyed at 31.5 s and EndAction runs at 39.5 s.
    /// </summary>
    IEnumerator DelayedShoot()
    {

        Camera.main.transform.position = new Vector3(0, 1.985806f, -10f);

        copter01.animation.Play();

        yield return new WaitForSeconds(3.0f + 6.0f + 1.0f );
        
        copter02.animation.Play();
        yield return new WaitForSeconds(9.5f);
        
        Ariel.Play("raygun_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        laser.renderer.enabled = true;
        laserlight.enabled = true;


        yield return new WaitForSeconds(0.5f);

        // Looked up by name. Every child renderer is switched on, and both new ParticleSystem and
        // legacy ParticleEmitter children start emitting.
        GameObject fireCopter = GameObject.Find("FireCopter");

        Renderer[] renderers = fireCopter.GetComponentsInChildren<Renderer>();
        foreach (Renderer re in renderers) re.enabled = true;

        ParticleSystem[] particles = fireCopter.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem pa in particles) { pa.enableEmission = true; pa.Play(); }
        ParticleEmitter[] particlesEm = fireCopter.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter pa in particlesEm) { pa.emit = true; }

        yield return new WaitForSeconds(1.0f);
        laser.renderer.enabled = false;
        laserlight.enabled = false;

        yield return new WaitForSeconds(5.5f);
        
        Ariel.Play("nearExplosion_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
        // Placed 1 unit lower on z than copter02, toward the camera side at z = -10.
        Instantiate(particlePrefab, new Vector3(copter02.transform.position.x, copter02.transform.position.y, copter02.transform.position.z - 1.0f), new Quaternion(0, 0, 0, 0));

        //poi fai l'esplosione e distruggi il copter02

        yield return new WaitForSeconds(5f);

        // The camera move is started before the copters are removed.
        _cameraman.MoveCamera(new Vector3(0f, 1f, -10), 0.004f, 0);
        Destroy(copter01);
        Destroy(copter02);
        
        yield return new WaitForSeconds(8.0f);

        EndAction();
    }

    public void OnDisable()
    {
        _cameraman._isMoving = false;
    }

    public override void OnGameContinue()
    {
        // Uses the same target as the end of DelayedShoot, so continuing leaves the scene where
        // the cutscene would have left it.
        _cameraman.MoveCamera(new Vector3(0f, +1f, -10), +1f, 0);
        Destroy(copter01);
        Destroy(copter02);
    }




    /// <summary>
    /// OnGUI lowers alpha by deltaTime/time on each repaint. With time 10 at 60 fps, each step is
    /// about 0.0017, so full black reaches clear in roughly 10 s.
    /// </summary>
    public void FadeSceneIn(float time, float startFadingValue = 1, float goalFadingValue = .0f)
    {
        fadeSeconds = time;
        alphaFadeValue = startFadingValue;
        alphaFadeGoalValue = goalFadingValue;
        isFadingIn = true;
        isFadingOut = false;

    }

    /// <summary>
    /// Sets the flags so that OnGUI takes the rising branch. Alpha starts at 0 and grows by
    /// deltaTime/time on each repaint.
    /// </summary>
    public void FadeSceneOut(float time, float startFadingValue = 0, float goalFadingValue = 1f)
    {
        fadeSeconds = time;
        alphaFadeValue = startFadingValue;
        alphaFadeGoalValue = goalFadingValue;
        isFadingIn = false;
        isFadingOut = true;
    }

    void OnGUI()
    {
        // OnGUI runs for several events a frame; alpha steps once a frame, on Repaint.
        if (Event.current.type != EventType.Repaint)
            return;

        if (isFadingIn)
        {
            // The fade stops only once alpha has passed below the goal. That frame still subtracts
            // one step and draws once more.
            if (alphaFadeValue < alphaFadeGoalValue)
                isFadingIn = false;

            // Clamp01 keeps a single step at 1 or less, even when deltaTime exceeds fadeSeconds.
            alphaFadeValue -= Mathf.Clamp01(Time.deltaTime / fadeSeconds);
            GUI.color = new Color(0.0f, 0.0f, 0.0f, alphaFadeValue);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
        }
        else if (isFadingOut)
        {
            alphaFadeValue += Mathf.Clamp01(Time.deltaTime / fadeSeconds);
            GUI.color = new Color(0.0f, 0.0f, 0.0f, alphaFadeValue);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
        }

    }

}
