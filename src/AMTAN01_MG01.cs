/*
 * Runs a drag-and-drop picture minigame. Thumbnails sit packed on a 16 by 10 grid of 64-unit
 * tiles; one can be dragged toward a HUD circle and dropped on a frame, and a timed scan then
 * checks it against the evidence list. Start builds one Area per child of picContainer and finds
 * the HUD objects, and hDown and hUp, attached through InputManager, pick up and release the
 * dragged area. Update rebuilds grid occupancy every frame, animates the HUD, runs the scan and
 * reports success once every evidence is found. dist, written in Update while dragging, also
 * drives the connector line drawn in OnGUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class AMTAN01_MG01 : MonoBehaviour
{
    /// <summary>
    /// Edge of one grid cell in rect units; packing snaps positions to multiples of it.
    /// </summary>
    public const int tileSize = 64;

	/// <summary>
	/// With basePicSize this gives offsetOfOnePic in Start: with the defaults, 1 / ((4096 / 256) /
	/// 2) / 4 = 0.03125.
	/// </summary>
	public float atlasSize = 4096f;
	public float basePicSize = 256;

	public const int nTileX = 16;

    public const int nTileY = 10;

    public Material hudMaterial;

    public Transform picContainer;

    public Material picMaterial;

    public List<Area> areas = new List<Area>();

    /// <summary>
    /// Occupancy per cell, indexed [column, row]; Update clears and refills it each frame, so it
    /// holds only the current layout.
    /// </summary>
    public bool[,] grid = new bool[nTileX, nTileY];

	private float offsetOfOnePic;

	/// <summary>
	/// Area picked by the last press. Release does not clear it, so it stays marked first and
	/// skipped by packing until another press replaces it.
	/// </summary>
	private Area draggingArea;

    private Vector3 _lastMousePos;

    private Transform circle01;

    private Transform circle02;

    private Transform circle03;

    private Transform circle04;

    private Transform circle05;

    private Transform circle06;

    private Transform circle07;

    private Transform circle08;
	
	private Transform circle09;
	
    private Transform picFrame01;
	
    private Transform picThumb01;

	public static Color TRANSPARENT						= new Color(0f,0f,0f,0f);

    private Color hudGreenColor = new Color(0.5f, 1f, 0.7f);
	
	private tk2dSprite loadingSprite;
	
    private Transform loadingPicScan;
	
	private tk2dSprite loadingPicScanSprite;
	
	private float loadingPicScanCnt;
	
	public List<AMCENT01_MG01Evidence> evidences;

	private bool success;
	
	/// <summary>
	/// Set when a drop starts a scan; both input handlers do nothing until the scan result is in.
	/// </summary>
	private bool isChecking;

    public Camera MGCamera;

    /// <summary>
    /// 2 minus the world distance from circle01 to the dragged picture: 1 at one unit, 0 at two,
    /// negative further out. OnGUI reads it, and it is refreshed only while dragging.
    /// </summary>
    private float dist;

    private bool dragging;

	private bool draggedInFrame;

    private void Start()
    {
		offsetOfOnePic			= 1f /((atlasSize /basePicSize) /2f) /4f;

        int spriteOffset 		= 0;
        foreach (Transform pic in picContainer)
        {
       		Area area 			= new Area(128, 128);
			
			area.pic			= pic;
			
            // Sprite id is 47 plus an offset that grows by 2 per picture, plus 2 more when the
            // tried sprite's name lacks "img". Example: if sprite 47 lacks it, the first picture
            // takes 49 and the next tries 51.
            pic.GetComponent<tk2dSprite>().spriteId = spriteOffset +47;
			if(!pic.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name.Contains("img"))
			{
				spriteOffset += 2;
				pic.GetComponent<tk2dSprite>().spriteId 					= spriteOffset +47;
			}
			
		 	// _OffsetScale with _Scale 2 is the thumbnail setting that
		 	// ReputDraggingAreaInContainer restores after a drag.
		 	pic.renderer.material										= picMaterial;
			pic.renderer.material.SetFloat("_OffsetX",						pic.GetComponent<tk2dSprite>().GetUvs()[0].x);
		 	pic.renderer.material.SetFloat("_OffsetY",						pic.GetComponent<tk2dSprite>().GetUvs()[0].y);
			pic.renderer.material.SetFloat("_OffsetScale",					offsetOfOnePic);

			pic.renderer.material.SetFloat("_Scale",						2f);
	            
            areas.Add(area);
            
			spriteOffset += 2;
        }
        // HUD objects are found by scene name, so each name must exist or .transform fails on a
        // null reference.
        circle01								= GameObject.Find("HudCircle01").transform;
        circle01.renderer.material 				= hudMaterial;
        circle02 								= GameObject.Find("HudCircle02").transform;
        circle02.renderer.material 				= hudMaterial;
        circle03 								= GameObject.Find("HudCircle03").transform;
        circle03.renderer.material 				= hudMaterial;
        circle04 								= GameObject.Find("HudCircle04").transform;
        circle04.renderer.material 				= hudMaterial;
        circle05 								= GameObject.Find("HudCircle05").transform;
        circle05.renderer.material 				= hudMaterial;
        circle06 								= GameObject.Find("HudCircle06").transform;
        circle06.renderer.material 				= hudMaterial;
        circle07 								= GameObject.Find("HudCircle07").transform;
        circle07.renderer.material 				= hudMaterial;
        circle08 								= GameObject.Find("HudCircle08").transform;
        circle08.renderer.material 				= hudMaterial;
        circle09 								= GameObject.Find("HudCircle09").transform;
        circle09.renderer.material 				= hudMaterial;
        picFrame01 								= GameObject.Find("PicFrame").transform;
        picThumb01 								= GameObject.Find("PicThumb").transform;
		
		loadingSprite							= GameObject.Find("hudLoading").GetComponent<tk2dSprite>();
		loadingPicScan							= GameObject.Find("hudPicScan").transform;
		loadingPicScanSprite					= loadingPicScan.GetComponent<tk2dSprite>();

        InputManager.currentLayer.value 		= LayerMask.NameToLayer("MG");
        InputManager.Mouse0DownAttach(hDown);
        InputManager.Mouse0UpAttach(hUp);
		
		foreach(AMCENT01_MG01Evidence evidence in evidences)
		{
			evidence.SetupTexture();
		}
    }

    private void Update()
    {
        // Reset every frame, so a change made elsewhere lasts at most one frame.
        InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
        Vector3 mouseDelta 						= Input.mousePosition - _lastMousePos;
        _lastMousePos 							= Input.mousePosition;
        // Mouse delta is doubled into rect units; Input.mousePosition's y grows upward, so it is
        // subtracted from rect.y.
        if (dragging && draggingArea != null)
        {
            draggingArea.rect.x 				+= mouseDelta.x *2f;
            draggingArea.rect.y 				-= mouseDelta.y *2f;
            dist 								= 2f - Vector3.Distance(circle01.transform.position, draggingArea.pic.position);
            // Spin speed and direction follow dist, so the rings turn faster near the circle and
            // reverse beyond two units.
            circle01.Rotate(0f, 0f, 80f * Time.deltaTime *dist);
            circle03.Rotate(0f, 0f, -80f * Time.deltaTime*dist);
            circle09.Rotate(0f, 0f, 60f * Time.deltaTime*dist);
            // Outside dist 0 to 1, one of these scales turns negative, which mirrors that ring.
            circle03.transform.localScale 		= Vector3.one * (1f - dist);
            circle01.transform.localScale 		= Vector3.one * dist;
            picFrame01.transform.localScale 	= Vector3.one * dist / 1.4f;
            // dist is squared keeping its sign, so far from the circle the thumbnail stays clear.
            picThumb01.gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,dist * Mathf.Abs(dist) - 0.5f);
            // Picture alpha is one minus the thumbnail alpha, so the two cross-fade: at dist 1
            // both are 0.5.
            draggingArea.pic.gameObject.renderer.material.color = new Color(1f, 1f, 1f, 1f - (dist * Mathf.Abs(dist) - 0.5f));
        }
        circle02.transform.localScale 			= Vector3.one * (Mathf.Cos(Time.time) / 1.1f);
        circle04.transform.localScale 			= Vector3.one * (Mathf.Sin(Time.time / 2f) / 1.1f);
        for (int i = 0; i < grid.GetLength(0); i++)
        {
            for (int j = 0; j < grid.GetLength(1); j++)
            {
                grid[i, j] = false;
            }
        }
        // Largest first, so big areas claim free space before small ones.
        areas.Sort(CompareAreas);
        if (draggingArea != null)
        {
            // The dragged area is marked before the others, so they move out of its way.
            MarkArea(draggingArea, true);
        }
        foreach (Area area in areas)
        {
            if (area == draggingArea)
            {
                continue;
            }
            // An area keeps its place if its cells are free. Otherwise slots are tried column by
            // column, row 0 first, and the first free one is taken. If none fits, the area stays
            // at the last slot tried and is marked anyway.
            bool fits = IsEmpty(area);
            if (!fits)
            {
                for (int j = 0; j < grid.GetLength(0); j++)
                {
                    for (int k = 0; k < grid.GetLength(1); k++)
                    {
                        area.rect.x = j * tileSize;
                        area.rect.y = k * tileSize;
                        if (IsEmpty(area))
                        {
                            fits = true;
                            break;
                        }
                    }
                    if (fits)
                    {
                        break;
                    }
                }
            }
            MarkArea(area);
        }
        // Second pass, smallest first: each area is cleared from the grid, then pulled left, then
        // up, while the cells stay free, so the grid stays packed toward the origin.
        areas.Sort(CompareAreasInverse);
        foreach (Area area in areas)
        {
            if (area == draggingArea)
            {
                continue;
            }
            MarkArea(area, false);
            // A step onto an occupied cell is undone and ends the slide, so an area moves only
            // through free cells.
            for (int j = area.x - 1; j > 0; j--)
            {
            	float x_backup 	= area.rect.x;
                area.rect.x 	= j * tileSize;
                if (!IsEmpty(area))
                {
                    area.rect.x = x_backup;
                    break;
                }				
            }
            for (int k = area.y - 1; k > 0; k--)
            {
            	float y_backup 	= area.rect.y;
                area.rect.y 	= k * tileSize;
                if (!IsEmpty(area))
                {
                    area.rect.y = y_backup;
                    break;
                }			    
            }
            MarkArea(area);
        }
        foreach (Area area in areas)
        {
            area.Update();
        }
		
		
		if(draggedInFrame)
		{
		    // Lerp by 10 * deltaTime closes a fixed fraction of the gap each frame, so the fade
		    // rate depends on frame rate.
		    Color fadeColor							= Color.Lerp(loadingSprite.color, Color.white, 10f * Time.deltaTime);
		    loadingPicScanSprite.color 				= fadeColor;
		    loadingSprite.color 					= fadeColor;
            loadingSprite.transform.Rotate(0f, 0f, -50f * Time.deltaTime);
			
			// (1 + cos 2t) / 4 moves the scan bar from 0.5 to 0 and back to 0.5 as t goes from 0
			// to π.
			loadingPicScan.transform.localPosition	= Vector3.up*((1+Mathf.Cos(loadingPicScanCnt*2))/4f);
			loadingPicScanCnt						+=Time.deltaTime;
			// 3.14 is about π seconds, one full sweep; only then is the picture checked.
			if(loadingPicScanCnt>3.14f)
			{	
				// On a match, draggedInFrame is cleared before ReputDraggingAreaInContainer runs,
				// so the picture keeps its parked rect. On a miss the reset runs first and moves
				// the picture to (80, 60).
				if(CheckEvidence())
				{
					Ariel.Play("computerOk_sfx", Ariel.SoundType.SFX, "OneshotSound", false); 
					
					draggedInFrame				= false;
					// A found picture is parked far outside the 16 by 10 grid, hidden and taken
					// off the areas list.
					draggingArea.rect.x 		= 2000;
					draggingArea.rect.y 		= 2000;
					draggingArea.pic.gameObject.SetActive(false);
					areas.Remove(draggingArea);
					ReputDraggingAreaInContainer();
				}else
				{
					Ariel.Play("computerError_sfx", Ariel.SoundType.SFX, "OneshotSound", false); 

					ReputDraggingAreaInContainer();
					draggedInFrame				= false;
				}
				isChecking						= false;
			}
		}else
		{
		    // Outside a scan the sprites fade toward transparent and the counter resets, so the
		    // next sweep starts from its beginning.
		    Color fadeColor							= Color.Lerp(loadingSprite.color, TRANSPARENT, 10f * Time.deltaTime);
		    loadingPicScanSprite.color 				= fadeColor;
		    loadingSprite.color 					= fadeColor;
			loadingPicScanCnt						= 0;
		}
		
		// Any unfound evidence ends the frame here; with an empty list this passes on the first
		// frame.
		foreach(AMCENT01_MG01Evidence evidence in evidences)
		{
			if(!evidence.found) return;
		}
		
		// success latches, so MinigameSuccess is called once.
		if(!success)
		{
			success									= true;
			LogicManager.MinigameSuccess();
		}
    }

    private void OnDisable()
    {
        InputManager.Mouse0DownDetach(hDown);
        InputManager.Mouse0UpDetach(hUp);
    }

    private void OnGUI()
    {
        // OnGUI runs for several event types per frame; drawing is limited to Repaint.
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }
        if (draggingArea != null)
        {
            // The line fades as dist rises and is invisible at one unit from circle01.
            hudGreenColor.a 				= 1f - dist;
            // Starts at a fixed world offset from the picture. y is flipped because
            // WorldToScreenPoint counts from the bottom and GUI coordinates from the top.
            Vector2 mousePos 				= MGCamera.WorldToScreenPoint(draggingArea.pic.position + Vector3.down*0.39f +  Vector3.right*0.48f);
			mousePos.y = Screen.height - mousePos.y;
            Vector2 right 					= MGCamera.WorldToScreenPoint(circle01.transform.position);
			
            right.y 							= Screen.height - right.y;
            // Control points 40 pixels out horizontally from each end bend the curve sideways.
            Drawing.DrawBezierLine(mousePos, mousePos + Vector2.right * 40f, right, right - Vector2.right * 40f, hudGreenColor, 2f, true, 30);
        }
    }

    /// <summary>
    /// Checks cells from x, y up to but excluding offsetX, offsetY; grid is indexed column first.
    /// </summary>
    private bool IsEmpty(Area area)
    {
        for (int i = area.y; i < area.offsetY; i++)
        {
            for (int j = area.x; j < area.offsetX; j++)
            {
                if (grid[j, i])
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// The default is true and sets cells; false clears an area's cells before it slides.
    /// </summary>
    private void MarkArea(Area area, bool toggle = true)
    {
        for (int i = area.y; i < area.offsetY; i++)
        {
            for (int j = area.x; j < area.offsetX; j++)
            {
                grid[j, i] = toggle;
            }
        }
    }

    private Area GetAreaFromPicGO(GameObject go)
    {
        foreach (Area area in areas)
        {
            if (area.pic == go.transform)
            {
                return area;
            }
        }
        return null;
    }

    public static int CompareAreas(Area a, Area b)
    {
        if (a.size > b.size)
        {
            return -1;
        }
        if (a.size < b.size)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Smallest first, for the sliding pass.
    /// </summary>
    public static int CompareAreasInverse(Area a, Area b)
    {
        if (a.size > b.size)
        {
            return 1;
        }
        if (a.size < b.size)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Starts a drag only on hits whose name contains "pic", excluding picContainer itself, and
    /// never during a scan.
    /// </summary>
    public void hDown(InputEventArgs e)
    {
		if (e.hit_obj == null)
        {
            return;
        }
        if (!e.hit_obj.name.Contains("pic"))
        {
			dragging = false;
            return;
        }
		if(e.hit_obj	== picContainer.gameObject)
		{
			dragging	= false;
            return;
		}
		if(isChecking)
		{
            return;
		}
		
        _lastMousePos = Input.mousePosition;
		// The previously dragged area is shrunk back before the new one is picked.
		ReputDraggingAreaInContainer();
		
        draggingArea = GetAreaFromPicGO(e.hit_obj);
		
		if(draggingArea != null)
		{
			// 384 is three times the grid size of 128. The shader values differ from the thumbnail
			// ones set in Start.
			draggingArea.targetSize				= draggingArea.rect.width = 384f;
			draggingArea.pic.renderer.material.SetFloat("_OffsetScale",			0);
			draggingArea.pic.renderer.material.SetFloat("_Scale",				1.0f);
			
			// With its collider off, the picture takes no hits while dragged; hUp turns it back
			// on.
			draggingArea.pic.collider.enabled	= false;
			picThumb01.gameObject.GetComponent<tk2dSprite>().spriteId = draggingArea.pic.GetComponent<tk2dSprite>().spriteId;
		}
        // dragging is set even when no area matched; Update then moves nothing.
        dragging = true;
    }

    public void hUp(InputEventArgs e)
    {
		if(isChecking)
		{
			return;
		}
		if(!dragging)
		{
			return;
		}
        dragging 				= false;
		Debug.Log("--->"+e.hit_obj);
        // Quarter scale first, overwritten to full scale when an area was being dragged.
        picFrame01.transform.localScale = Vector3.one / 4f;
        if (draggingArea != null)
        {
            picFrame01.transform.localScale = Vector3.one;
            draggingArea.pic.collider.enabled = true;
            // A drop counts if the release hits PicFrame or the thumbnail alpha is above 0.95.
            // That needs dist * |dist| > 1.45, so dist above about 1.2, which is under about 0.8
            // units from circle01.
            if ((e.hit_obj != null && e.hit_obj.name == "PicFrame")  || picThumb01.gameObject.GetComponent<tk2dSprite>().color.a>0.95f)
            {
				Debug.Log("DROP ON THUMB---- check evidcence");
				// Picture hidden, thumbnail shown at 0.9, and isChecking set, which freezes input
				// until Update's scan finishes.
				draggingArea.pic.gameObject.renderer.material.color	= new Color(1f, 1f, 1f, 0f);
				picThumb01.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.9f);
				draggedInFrame										= true;
				isChecking											= true;
				Ariel.Play("computerTiltLong_sfx", Ariel.SoundType.SFX, "OneshotSound", false); 
                picFrame01.transform.localScale = Vector3.one;
            }else
			{
				// A miss hides the thumbnail and restores the picture, which stays enlarged until
				// the next press.
				picThumb01.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);

				draggingArea.pic.gameObject.renderer.material.color	= new Color(1f, 1f, 1f, 1f);
			}
        }
    }
	
	/// <summary>
	/// Returns the current area to thumbnail size, shader settings and full opacity, and hides the
	/// thumbnail. It moves the area to (80, 60) and clears the flag only while draggedInFrame is
	/// set.
	/// </summary>
	private void ReputDraggingAreaInContainer()
	{
		if(draggingArea == null)
		{
			return;
		}
		draggingArea.targetSize				= draggingArea.rect.width = 128f;
		draggingArea.pic.renderer.material.SetFloat("_OffsetScale",			offsetOfOnePic);
		draggingArea.pic.renderer.material.SetFloat("_Scale",				2f);
		draggingArea.pic.gameObject.renderer.material.color	= Color.white;;
		
		picThumb01.gameObject.GetComponent<tk2dSprite>().color = TRANSPARENT;

		if(draggedInFrame)
		{
			// 5 * 64 / 4 = 80 in integer arithmetic.
			draggingArea.rect.x 				= 5 * tileSize/4;
			draggingArea.rect.y 				= 60;
			draggedInFrame						= false;
		}
	}
	
	/// <summary>
	/// Toggles on the first evidence whose spriteID equals the dragged picture's sprite id; false
	/// when nothing is dragged or nothing matches.
	/// </summary>
	private bool CheckEvidence()
	{
		if(draggingArea	== null) return false;
		int spriteId								= draggingArea.pic.GetComponent<tk2dSprite>().spriteId;
		foreach(AMCENT01_MG01Evidence evidence in evidences)
		{
			if(evidence.spriteID == spriteId)
			{
				evidence.Toggle(true);
				return true;
			}
		}
		return false;
	}
}
