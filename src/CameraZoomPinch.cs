/*
 * Two-finger pinches switch the camera between a full view and a zoomed view, and one-finger drags
 * pan it while zoomed. Update reads touches each frame and passes zoom and move requests to a
 * Cameraman component on the main camera. It then ignores input until Cameraman's _isZooming flag
 * drops, at which point it clears the ZoomingIn/ZoomingOut flags. A static reset flag lets
 * ResetCamera request a zoom-out that a later Update carries out.
 */
using UnityEngine;

public class CameraZoomPinch : MonoBehaviour
{
    // Current Camera. If null then use current camera
    public Camera selectedCamera;
    float touchDelta;
    float speedTouch0, speedTouch1;
    bool isZoomed;
    bool moving;
    bool ZoomingIn, ZoomingOut;
    Vector2 prevDist = new Vector2(0, 0);
    Vector2 curDist = new Vector2(0, 0);
    /// <summary>
    /// Horizontal bound factor; Awake sets it to the width-to-height ratio of the detected aspect,
    /// e.g. 1.333 for 4:3.
    /// </summary>
    float screenWidth = 1.8f;

    public int speed = 4;
    public float MINSCALE = 0.5f;
    public float MAXSCALE = 1f;

    public float minPinchSpeed = 5.0f;
    /// <summary>
    /// Pixel slack added to the pinch distance change; with 5, a pinch counts as zoom-out only when
    /// the fingers close by 4 pixels or more in one frame.
    /// </summary>
    public float varianceInDistances = 5.0f;
    Cameraman _cameraman;
    Vector2 prevTouchPos = Vector2.zero;

    /// <summary>
    /// Static, so a reset requested through any instance is consumed by whichever instance's Update
    /// reaches it first.
    /// </summary>
    public static bool reset = false;

    void Awake()
    {
        if (selectedCamera == null)
            selectedCamera = Camera.main;

        // Cameraman is always taken from Camera.main, even when selectedCamera names another
        // camera.
        _cameraman = Camera.main.GetComponent<Cameraman>();

        if (_cameraman == null)
            _cameraman = Camera.main.gameObject.AddComponent<Cameraman>();
   
      
        if (HOEngine.currentAspectRatio == AspectRatioType.Aspect_iPads)
            screenWidth = 1.78f;
      
      
        if (HOEngine.currentAspectRatio == AspectRatioType.Aspect_iPhone5)
            screenWidth = 1.775f;

        if (HOEngine.currentAspectRatio == AspectRatioType.Aspect_16_10)
            screenWidth = 1.6f;

        if (HOEngine.currentAspectRatio == AspectRatioType.Aspect_3_2)
            screenWidth = 1.5f;
    
        if (HOEngine.currentAspectRatio == AspectRatioType.Aspect_4_3)
            screenWidth = 1.333f;

        if (HOEngine.currentAspectRatio == AspectRatioType.Aspect_5_4)
            screenWidth = 1.25f;
    }

    #region Pan Logic

    //Panning
    void UpdatePosition()
    {
        //Check if we are dragging anything. If we are dragging something, no panning.
        if (Interface.draggedObj != null)
            return;

        //Check if we are starting a new move.
        if (!moving)
        {
            moving = true;
            return;
        }

        //Calculate the bounds of the screen.
        float horzBound = (1f - selectedCamera.orthographicSize) * screenWidth;
        float vertBound = (1f - selectedCamera.orthographicSize) * 1f;

        //Calculate the touch delta position from the last update.
        Vector2 currTouchDelta = Input.GetTouch(0).position - prevTouchPos;

        if (currTouchDelta != Vector2.zero)
        {
            Vector3 newPos = selectedCamera.transform.position;
            // Subtracting moves the camera opposite the finger so the scene follows it; a 50-pixel
            // drag moves 0.05 world units.
            newPos.x -= currTouchDelta.x / 1000; //Apply a multiplier so the camera is not too fast.
            newPos.x = Mathf.Clamp(newPos.x, -horzBound, horzBound);
            newPos.y -= currTouchDelta.y / 1000; //Apply a multiplier so the camera is not too fast.
            newPos.y = Mathf.Clamp(newPos.y, 1 - vertBound, 1 + vertBound);

            selectedCamera.transform.position = newPos;
        }

    }

    #endregion

    public void ResetCamera()
    {
        Debug.Log(Camera.main.GetComponents<CameraZoomPinch>().Length);
        Debug.Log("Resetting Camera");
        // Only sets the flag; Update performs the zoom-out, and it skips this while Cameraman is
        // zooming or an excluded layer is active, so the request waits.
        reset = true;
    }


    public void ResetCameraInstant()
    {
        isZoomed = false;
        ZoomingIn = false;
        ZoomingOut = false;
        // Same targets as the reset in Update, but with zero instead of 0.25 for the timing
        // arguments.
        _cameraman.ChangeOrthoSizeZooming(MAXSCALE, 0f, 0f);
        _cameraman.MoveCameraPinch(new Vector3(0f, 1f, -10f), 0f, 0f);
    }

    void Update()
    {
        // No pinch, pan or reset is handled while the current input layer matches DL, MG or VR, or
        // HO together with hidden object type HM.
        if(InputManager.currentLayer.value == LayerMask.NameToLayer("DL") ||
           InputManager.currentLayer.value == LayerMask.NameToLayer("MG") ||
           InputManager.currentLayer.value == LayerMask.NameToLayer("VR") ||
           (InputManager.currentLayer.value == LayerMask.NameToLayer("HO") && HOEngine.currentHiddenObjectType == HiddenObjectType.HM)
           )
        {
            return;
        }

        // When Cameraman finishes, the direction flags are cleared; a finished zoom-out also
        // clears isZoomed.
        if (!_cameraman._isZooming)
        {
            if (ZoomingOut == true)
            {
                Debug.Log("Resetting after zoom out");
                isZoomed = false;
                ZoomingIn = false;
                ZoomingOut = false;
            }

            if (ZoomingIn == true)
            {
                Debug.Log("Resetting after zoom in");
                ZoomingIn = false;
                ZoomingOut = false;
            }
        }
        else if(_cameraman._isZooming)
        {
            // While Cameraman is zooming, all input is ignored, including pans and pending resets.
            return;
        }

        if (reset)
        {
            Debug.Log("Resetting Camera");
            reset = false;

            Debug.Log("Zooming Out");
            ZoomingOut = true;
            ZoomingIn = false;
            _cameraman.ChangeOrthoSizeZooming(MAXSCALE, 0.25f, 0f);
            _cameraman.MoveCameraPinch(new Vector3(0f, 1f, -10f), 0.25f, 0f);
            isZoomed = false;

            Debug.Log(ZoomingIn + " " + ZoomingOut + " " + moving + " " + isZoomed + " " + _cameraman._isZooming);

        }
        else if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
                {

                Debug.Log(ZoomingIn + " " + ZoomingOut + " " + moving + " " + isZoomed + " " + _cameraman._isZooming);
                //When pinching it zooms in (contracts) and zooms out (expands)
                curDist = Input.GetTouch(0).position - Input.GetTouch(1).position; //current distance between finger touches
                // Finger separation one frame earlier, rebuilt by subtracting each touch's
                // deltaPosition from its current position.
                prevDist = Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition); //difference in previous locations using delta positions
                touchDelta = curDist.magnitude - prevDist.magnitude;

                // Speeds are in pixels per second; both fingers must exceed minPinchSpeed for
                // either zoom branch.
                speedTouch0 = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
                speedTouch1 = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;

                //Zoom out -- Regular scale
                if (isZoomed && (touchDelta + varianceInDistances <= 1) && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed)
                {
                    // Reached when zoomed and the separation change is at most 1 -
                    // varianceInDistances, i.e. -4 pixels with the default.
                    Debug.Log("Zooming Out");
                    ZoomingOut = true;
                    ZoomingIn = false;
                    _cameraman.ChangeOrthoSizeZooming(MAXSCALE, 0.5f, 0f);
                    _cameraman.MoveCameraPinch(new Vector3(0f, 1f, -10f), 0.5f, 0f);
                    isZoomed = false;
                }
                //Zoom in -- When zoomed in
                else if (!isZoomed && (touchDelta + varianceInDistances > 1) && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed)
                {
                    // Any fast pinch whose change exceeds 1 - varianceInDistances zooms in, so
                    // with the default 5, fingers closing by 3 pixels still qualify.
                    Debug.Log("Zooming In");
                    // Only the isZoomed assignment depends on this check; the lines below run
                    // regardless.
                    if(!_cameraman._isZooming)
                    isZoomed = true;
                    ZoomingIn = true;
                    ZoomingOut = false;
                    _cameraman.ChangeOrthoSizeZooming(MINSCALE, 0.5f, 0f);
                    Vector3 currentCameraPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

                    // Bounds use MINSCALE, the size being zoomed to, not the current size; with
                    // MINSCALE 0.5 and screenWidth 1.6, x is clamped to ±0.8.
                    float horzBound = (1f - MINSCALE) * screenWidth;
                    float vertBound = (1f - MINSCALE) * 1f;

                    Vector3 newPos = currentCameraPos;
                        newPos.x = Mathf.Clamp(newPos.x, -horzBound, horzBound);
                        newPos.y = Mathf.Clamp(newPos.y, 1 - vertBound, 1 + vertBound);
                        newPos.z = -10f;

                    _cameraman.MoveCameraPinch(newPos, 0.5f, 0f);
                }
            }
        }

        // Panning needs exactly one touch and a zoomed view; any other frame clears moving, so the
        // next drag re-arms.
        if (Input.touchCount == 1 && isZoomed == true)
        {
            UpdatePosition();
            // Stored even when UpdatePosition returned early, so the delta always covers a single
            // frame.
            prevTouchPos = Input.GetTouch(0).position;
        }
        else if (moving)
        {
            moving = false;
        }
    }
}
