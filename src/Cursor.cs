/*
 * Keeps a tk2dSprite cursor hidden on start and after each level load, and plays a timed
 * three-step fade for the exit cue. The sprite reference is static, so ShowCursor and the
 * level-load reset act on whichever instance last assigned it; ShowCursor hides the sprite
 * whatever its argument.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Cursor : MonoBehaviour
{
    public GameObject cursorLight;
    public FadeObject step1, step2, step3;
    public enum CursorType
    {
        DEFAULT,
        EXIT,
        ACTION,
        TALK,
        ZOOM,
        EQUIP,
        WAIT,

    }
    #region Variables
    public static CursorType currentCursorType= CursorType.DEFAULT;
    private static tk2dSprite CursorSprite;
    static bool stopExit = false;
    private bool cursorLocked=false;
    float _timer;
    private bool anim2 = false;
    #endregion

    void Start()
    {
        CursorSprite = gameObject.GetComponent<tk2dSprite>();
        _timer = Time.time;
        CursorSprite.renderer.enabled = false;
    }
    public void LockCursor(bool bLock)
    {
        cursorLocked = bLock;
    }
    void Update()
    {
        
    }
    void HideCursorMobile()
    {
        CursorSprite.renderer.enabled = false;
    }
    #region  EXITANIMATION
    /// <summary>
    /// As an iterator this runs only when passed to StartCoroutine; each step fades in while the
    /// previous fades out over 0.66 seconds, so the cue lasts about 1.98 seconds plus the final
    /// fade.
    /// </summary>
    public IEnumerator ExitAnimation()
    {
        step1.FadeIn(0.66f);
        yield return new WaitForSeconds(0.66f);
        step2.FadeIn(0.66f);
        step1.FadeOut(0.66f,false);
        yield return new WaitForSeconds(0.66f);
        step3.FadeIn(0.66f);
        step2.FadeOut(0.66f,false);
        yield return new WaitForSeconds(0.66f);
        step3.FadeOut(0.66f,false);
    }
    #endregion
    #region METHODS
    public static void ShowCursor(bool show)
    {
        CursorSprite.renderer.enabled = false;
    }
    public static void SetCursorType(CursorType type)
    {
    }

    #endregion
    void OnLevelWasLoaded()
    {
        CursorSprite = gameObject.GetComponent<tk2dSprite>();
        SetCursorType(CursorType.DEFAULT);
         CursorSprite.renderer.enabled = false;
    }
}
