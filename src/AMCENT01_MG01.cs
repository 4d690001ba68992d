/*
 * Runs a picture-sorting minigame. Pictures are packed on a 16 by 10 tile grid, and one at a time
 * can be dragged, enlarged, onto a frame to be checked against a list of evidence sprites. Each
 * frame Update rebuilds the occupancy grid from scratch. The dragged area claims its tiles first,
 * the rest are placed largest first into free spots and then compacted smallest first, and each
 * Area then eases its sprite toward its snapped tile position. hDown and hUp pick and drop areas
 * through draggingArea, dragging, draggedInFrame and isChecking, which Update reads to run the
 * scan animation and call CheckEvidence. Success is reported once every evidence is found.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AMCENT01_MG01: MonoBehaviour {
	public static Color TRANSPARENT = new Color(0,0,0,0);
	
	public const int tileSize = 64;
	public const int nTileX = 16;
	public const int nTileY = 10;
	public Material hudMaterial;
	public Transform picContainer;
	public Material picMaterial;
	float offsetOfOnePic;
	
	public List<Area> areas = new List<Area>();
	/// <summary>
	/// Occupancy map indexed [column, row]. It is cleared and refilled on every Update, so it only
	/// holds the current frame's layout.
	/// </summary>
	public bool[,] grid = new bool[nTileX, nTileY];
	Area draggingArea;
	Vector3 _lastMousePos;
	
	public float atlasSize = 4096; //texture atlas size
	public float basePicSize = 256;

	private Color hudGreenColor = new Color(0.5f,1,.7f);
	
	//HUD circle animation
	Transform circle01, circle02, circle03, circle04, circle05,circle06, circle07, circle08, circle09;
	Transform picFrame01;
	Transform PicThumb;
	tk2dSprite loadingSprite;
	Transform loadingPicScan;
	tk2dSprite loadingPicScanSprite;
	float loadingPicScanCnt = 0;
	public List<AMCENT01_MG01Evidence> evidences;
	
	//exit condition
	bool success = false;
	
	bool isChecking = false;
	
	public Camera MGCamera;
	float dist = 0;
	bool dragging = false;
	bool draggedInFrame = false;
	void Start ()
	{
		// UV offset scale for one picture in the atlas. With atlasSize 4096 and basePicSize 256 it
		// is 1/(16/2)/4 = 0.03125.
		offsetOfOnePic = 1/(atlasSize / basePicSize / 2) / 4;
		int childCount = 0;
		foreach(Transform tr in picContainer)
		{
			// Every child of picContainer becomes a 128 by 128 area, two tiles each way, starting
			// at the origin. Update spreads them onto free tiles on the first frame.
			Area area = new Area(128, 128);
			area.pic = tr;
			// Sprite ids follow child order starting at nTileY, so the first child shows sprite
			// 10. CheckEvidence later compares these ids with each evidence's spriteID.
			tr.GetComponent<tk2dSprite>().spriteId = childCount+nTileY;
			tr.renderer.material = picMaterial;
			tr.renderer.material.SetFloat("_OffsetX", tr.GetComponent<tk2dSprite>().GetUvs()[0].x);
			tr.renderer.material.SetFloat("_OffsetY", tr.GetComponent<tk2dSprite>().GetUvs()[0].y);
			tr.renderer.material.SetFloat("_OffsetScale", offsetOfOnePic);
			tr.renderer.material.SetFloat("_Scale", 2);
			areas.Add(area);
			childCount++;
		}
		
		circle01 = GameObject.Find("HudCircle01").transform;
		circle01.renderer.material = hudMaterial;
		circle02 = GameObject.Find("HudCircle02").transform;
		circle02.renderer.material = hudMaterial;
		circle03 = GameObject.Find("HudCircle03").transform;
		circle03.renderer.material = hudMaterial;
		circle04 = GameObject.Find("HudCircle04").transform;
		circle04.renderer.material = hudMaterial;
		circle05 = GameObject.Find("HudCircle05").transform;
		circle05.renderer.material = hudMaterial;
		circle06 = GameObject.Find("HudCircle06").transform;
		circle06.renderer.material = hudMaterial;
		circle07 = GameObject.Find("HudCircle07").transform;
		circle07.renderer.material = hudMaterial;
		circle08 = GameObject.Find("HudCircle08").transform;
		circle08.renderer.material = hudMaterial;
		circle09 = GameObject.Find("HudCircle09").transform;
		circle09.renderer.material = hudMaterial;
		
		picFrame01 = GameObject.Find("PicFrame").transform;
		PicThumb = GameObject.Find("PicThumb").transform;
		loadingSprite = GameObject.Find("hudLoading").GetComponent<tk2dSprite>();
		loadingPicScan = GameObject.Find("hudPicScan").transform;
		loadingPicScanSprite = loadingPicScan.GetComponent<tk2dSprite>();
		
		//if attached to this minigame script, every mouse event be handled only for the minigame and its layers (passed as "MG")
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		
		// Both handlers are detached again in OnDisable.
		InputManager.Mouse0DownAttach(hDown);
		InputManager.Mouse0UpAttach(hUp);
		
		foreach(AMCENT01_MG01Evidence evi in evidences)
		{
			evi.SetupTexture();
		}
	}
	
	void Update ()
	{
		// The delta is taken every frame, even when not dragging, so _lastMousePos stays current.
		Vector3 mouseDelta = Input.mousePosition-_lastMousePos;
		_lastMousePos = Input.mousePosition;
		if(dragging && draggingArea != null)
		{
			// Mouse movement is doubled into rect units. Y is subtracted because rect y grows
			// downward while screen y grows upward, and Area.Update negates it again for
			// localPosition.
			draggingArea.rect.x += mouseDelta.x*2f;
			draggingArea.rect.y -= mouseDelta.y*2f;
			// dist rises as the picture nears circle01: at 0.5 units away it is 1.5, at 1.2 units
			// it is 0.8. Spin speed and HUD scales follow it.
			dist = 2-Vector3.Distance(circle01.transform.position, draggingArea.pic.position);
			circle01.Rotate(0, 0, 80*Time.deltaTime*dist);
			circle03.Rotate(0, 0, -80*Time.deltaTime*dist);
			circle09.Rotate(0, 0, 60*Time.deltaTime*dist);
			circle03.transform.localScale = Vector3.one*(1-dist);
			circle01.transform.localScale = Vector3.one*(dist);
			picFrame01.transform.localScale = Vector3.one*(dist)/1.4f;
			// dist is squared keeping its sign, so far from the circle the thumbnail stays clear.
			PicThumb.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,dist*Mathf.Abs(dist)-0.5f);
			// The picture fades as the thumbnail appears: at dist 0.8 the thumbnail alpha is 0.64
			// - 0.5 = 0.14 and the picture's is 0.86.
			draggingArea.pic.gameObject.renderer.material.color = new Color(1,1,1,1-(dist*Mathf.Abs(dist)-0.5f));
		}
		circle02.transform.localScale = Vector3.one*(Mathf.Cos(Time.time)/1.1f);
		circle04.transform.localScale = Vector3.one*(Mathf.Sin(Time.time/2)/1.1f);
		for(int i = 0; i < grid.GetLength(0); i++)
			for(int j = 0; j < grid.GetLength(1); j++)
				grid[i, j] = false;
		
		// Largest first, so big pictures claim space before small ones. The dragged area is marked
		// before any other, so nothing is placed under it.
		areas.Sort(CompareAreas);
		if(draggingArea != null)
		{
			MarkArea(draggingArea, true);
		}
		foreach(Area area in areas)
		{
			if(area == draggingArea)
				continue;
			// An area whose current tiles are taken moves to the first free spot, scanning column
			// by column. If none fits, it keeps the last tile tried and is still marked.
			bool isEmpty = IsEmpty(area);
			if(!isEmpty)
			{
				for (int i = 0; i < grid.GetLength(0); i++)
		        {
		            for (int j = 0; j < grid.GetLength(1); j++)
		            {
						area.rect.x = i*tileSize;
						area.rect.y = j*tileSize;
						if(IsEmpty(area))
						{
				           	isEmpty = true;
							break;
						}
		            }
					if(isEmpty)
						break;
		        }
			}
			MarkArea(area, true);
		}
		// The compaction pass runs smallest first, sliding each area toward the origin while the
		// tiles stay free; its own tiles are cleared first so it does not block itself.
		areas.Sort(CompareAreasInverse);
		foreach(Area area in areas) 
		{
			if(area == draggingArea)
				continue;
			MarkArea(area, false);
			// The slide loop stops at index 1, so this pass never moves an area into column 0 or
			// row 0. X is tried before y, and each step is undone as soon as the tiles are
			// occupied.
			for (int i = area.x-1; i > 0; i--)
		    {
				float oldX = area.rect.x;
				area.rect.x = i*tileSize;
				if(!IsEmpty(area))
				{
					area.rect.x = oldX;
					break;
				}
			}
			for (int j = area.y-1; j > 0; j--)
		    {
				float oldY = area.rect.y;
				area.rect.y = j*tileSize;
				if(!IsEmpty(area))
				{
					area.rect.y = oldY;
					break;
				}
			}
			MarkArea(area, true);
		}
		
		foreach(Area area in areas)
		{
			// Area.Update reads drawRectTarget, which advances its easing on every read, so it is
			// called once per area per frame.
			area.Update();
		}
		if(draggedInFrame)
		{
			loadingPicScanSprite.color = loadingSprite.color = Color.Lerp(loadingSprite.color, Color.white, 10*Time.deltaTime);
			loadingSprite.transform.Rotate(0,0, -50*Time.deltaTime);
			// The scan bar moves from 0.5 to 0 and back as cos(2t) completes one period over about
			// π seconds, which is why the check fires once the counter passes 3.14.
			loadingPicScan.transform.localPosition = Vector3.up*((1+Mathf.Cos(loadingPicScanCnt*2))/4);
			loadingPicScanCnt += Time.deltaTime;
			if(loadingPicScanCnt > 3.14f)//one full sinusoid
			{
				//Check if it worked
				if(CheckEvidence())
				{
					Ariel.Play("computerOk_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
					// draggedInFrame is cleared before ReputDraggingAreaInContainer here, so a
					// found picture is not sent to (80, 60). The error branch clears it
					// afterwards, so a wrong picture is.
					draggedInFrame = false;
					// A found picture is parked off-grid at 2000, hidden and taken off the board.
					draggingArea.rect.x = 2000;
					draggingArea.rect.y = 2000;
					draggingArea.pic.gameObject.SetActive(false);
					areas.Remove(draggingArea);
					ReputDraggingAreaInContainer();
				}
				else
				{
					Ariel.Play("computerError_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
					ReputDraggingAreaInContainer();
					draggedInFrame = false;
				}
				// Clearing isChecking lets hDown and hUp accept input again.
				isChecking = false;
			}
		}
		else
		{
			loadingPicScanSprite.color = loadingSprite.color = Color.Lerp(loadingSprite.color, TRANSPARENT, 10*Time.deltaTime);
			loadingPicScanCnt = 0;
		}
		
		//EXIT CONDITION
		foreach(AMCENT01_MG01Evidence evi in evidences)
		{
			// Returns while any evidence is still missing; with an empty list the success branch
			// runs on the first frame. The success flag limits MinigameSuccess to one call.
			if(!evi.found) return;
		}
		if(!success)
		{
			success = true;
			LogicManager.MinigameSuccess();
		}
		
	}
	void OnDisable()
	{
		InputManager.Mouse0DownDetach(hDown);
		InputManager.Mouse0UpDetach(hUp);
	}
	
	void OnGUI()
	{
		// Drawing only on Repaint keeps the line from being drawn once per GUI event.
		if(Event.current.type != EventType.Repaint)
			return;
		if(draggingArea != null)
		{
			// dist keeps its last dragged value, so the line keeps that alpha while draggingArea
			// stays set after a drop.
			hudGreenColor.a = 1-dist;
			Vector2 lineOne = MGCamera.WorldToScreenPoint(draggingArea.pic.position + Vector3.down*0.39f + Vector3.right*0.48f);
			// WorldToScreenPoint measures y from the bottom and GUI measures it from the top, so
			// both ends are flipped.
			lineOne.y = Screen.height-lineOne.y;
			Vector2 lineTwo = MGCamera.WorldToScreenPoint(circle01.transform.position);
			lineTwo.y = Screen.height-lineTwo.y;
			Drawing.DrawBezierLine(lineOne, lineOne+(Vector2.right*40), lineTwo, lineTwo-(Vector2.right*40), hudGreenColor, 2, true, 30);
		}
	}
	/// <summary>
	/// Checks tiles from (x, y) up to but not including (offsetX, offsetY). Because those bounds
	/// are clamped to the grid, a 128-wide area at rect.x 960 checks only column 15.
	/// </summary>
	bool IsEmpty(Area area) 
    {
        for (int i = area.y; i < area.offsetY; i++)
            for (int j = area.x; j < area.offsetX; j++)
                if (grid[j, i]) return false;
        return true;
    }
    /// <summary>
    /// Uses the same tile range as IsEmpty. True claims the tiles; false frees them, so an area
    /// does not block its own moves during compaction.
    /// </summary>
    void MarkArea(Area area, bool toggle = true) 
    {
        for (int i = area.y; i < area.offsetY; i++)
            for (int j = area.x; j < area.offsetX; j++)
                grid[j, i] = toggle;
    }
    /// <summary>
    /// Linear search by transform. It returns null for a picture no longer in areas, such as one
    /// removed after being found.
    /// </summary>
    Area GetAreaFromPicGO(GameObject go)
    {
    	foreach(Area area in areas)
    	{
    		if(area.pic == go.transform)
    			return area;
    	}
    	return null;
    }
    #region SORTING
    /// <summary>
    /// Orders by the larger side, descending. Ties return 0, and List.Sort is not stable, so equal
    /// areas may swap order between frames.
    /// </summary>
    public static int CompareAreas(Area a, Area b)
    {
        if (a.size > b.size)
            return -1;
        else if (a.size < b.size)
            return 1;
        return 0;
    }
    /// <summary>
    /// Ascending counterpart, used by the compaction pass.
    /// </summary>
    public static int CompareAreasInverse(Area a, Area b)
    {
        if (a.size > b.size)
            return 1;
        else if (a.size < b.size)
            return -1;
        return 0;
    }
	#endregion
	#region MG INPUT
	/// <summary>
	/// A hit whose name lacks "pic", or a hit on the container itself, ends any drag. While a check
	/// is running, clicks are ignored.
	/// </summary>
	public void hDown(InputEventArgs e)
    {
		if(e.hit_obj == null)
			return;
		if(!e.hit_obj.name.Contains("pic"))
		{
			dragging = false;
    		return;
		}
    	if(e.hit_obj == picContainer.gameObject)
    	{
			dragging = false;
    		return;
		}
		if(isChecking)
			return;
		
		// Resetting the last position makes the first drag frame's delta zero. The previously
		// dragged area is shrunk back before the new one is chosen.
		_lastMousePos = Input.mousePosition;
    	ReputDraggingAreaInContainer();
    	draggingArea = GetAreaFromPicGO(e.hit_obj);
    	if(draggingArea != null)
    	{
    		// Width jumps to 384 at once while height eases toward targetSize in Area.Update, and
    		// the shader switches to the full picture. The collider is turned off so the dragged
    		// picture does not cover what hUp looks for beneath it.
    		draggingArea.targetSize = draggingArea.rect.width = 384;
    		draggingArea.pic.renderer.material.SetFloat("_OffsetScale", 0);
    		draggingArea.pic.renderer.material.SetFloat("_Scale",1);
    		draggingArea.pic.collider.enabled = false;
    		PicThumb.gameObject.GetComponent<tk2dSprite>().spriteId = draggingArea.pic.GetComponent<tk2dSprite>().spriteId;
    	}
    	// dragging is set even when no area matched, so hUp still runs but skips the area branch.
    	dragging = true;
	}
	public void hUp(InputEventArgs e)
	{
		if(isChecking || !dragging) return;
		
		dragging = false;
		Debug.Log("--->"+e.hit_obj);
		
		// The frame stays at a quarter scale only when no area was dragged; otherwise the next
		// branch sets it back to full scale.
		picFrame01.transform.localScale = Vector3.one/4;
		if(draggingArea != null)
		{
			picFrame01.transform.localScale = Vector3.one;
			draggingArea.pic.collider.enabled = true;
			//check if dropped on thumbnail
			if(e.hit_obj != null && e.hit_obj.name == "PicFrame" || PicThumb.gameObject.GetComponent<tk2dSprite>().color.a > 0.95f)
			{ 
				Debug.Log("DROP ON THUMB---- check evidcence");
				draggingArea.pic.gameObject.renderer.material.color = new Color(1,1,1,0);
				PicThumb.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.9f);
				draggedInFrame = true;
				
				// isChecking blocks input until Update finishes the scan and checks the picture.
				isChecking = true;
				Ariel.Play("computerTiltLong_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			}
			else
			{
				PicThumb.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
				draggingArea.pic.gameObject.renderer.material.color = new Color(1,1,1,1);
			}
		}
	}
	
	/// <summary>
	/// Returns the dragged area to thumbnail size and shader settings and hides the large
	/// thumbnail; draggingArea itself stays set.
	/// </summary>
	void ReputDraggingAreaInContainer()
	{
		if(draggingArea == null) 
			return;
		draggingArea.targetSize = draggingArea.rect.width = 128;
		draggingArea.pic.renderer.material.SetFloat("_OffsetScale", offsetOfOnePic);
		draggingArea.pic.renderer.material.SetFloat("_Scale",2);
		draggingArea.pic.gameObject.renderer.material.color = Color.white;
		PicThumb.gameObject.GetComponent<tk2dSprite>().color = TRANSPARENT;
		if(draggedInFrame)
		{
			// After a failed check the picture is parked at (80, 60), which maps to tile (1, 0).
			// The grid pass moves it elsewhere if that spot is taken.
			draggingArea.rect.x = 80;
			draggingArea.rect.y = 60;
			draggedInFrame = false;
		}
	}
	#endregion
	bool CheckEvidence()
	{
		if(draggingArea == null) return false;
		// Matching is by sprite id alone; the first evidence with that id is marked found.
		int spriteToCheck = draggingArea.pic.GetComponent<tk2dSprite>().spriteId;
		foreach(AMCENT01_MG01Evidence evi in evidences)
		{
			if(evi.spriteID == spriteToCheck)
			{
				evi.Toggle(true);
				return true;
			}
		}
		return false;
	}
}


[Serializable]
public  class AMCENT01_MG01Evidence
{
	public Transform thumbnail;
	public int spriteID;
	
	public bool found = false;
	/// <summary>
	/// Only true has an effect; false leaves found and the thumbnail unchanged.
	/// </summary>
	public void Toggle(bool toggle)
	{
		if(toggle)
		{
			SetupTexture();
			thumbnail.GetComponent<tk2dSprite>().color = Color.white;
			found = true;
		}
	}
	/// <summary>
	/// Called from Start for every evidence and again when the evidence is found.
	/// </summary>
	public void SetupTexture()
	{
		thumbnail.GetComponent<tk2dSprite>().spriteId = spriteID;
	}
}

[Serializable]
public class Area 
    {
        /// <summary>
        /// rect is the layout in the same pixel units as tileSize; drawRect is the eased copy used
        /// for display.
        /// </summary>
        public Rect rect, drawRect = new Rect(0, 0, 0, 0);
        public Transform pic;
        tk2dSprite picSprite;
        public float targetSize = 128;

        /// <summary>
        /// Areas start at the origin.
        /// </summary>
        public Area(int w, int h) { rect = new Rect(0, 0, w, h); }

        // sizing
        public float size
        {
            get { return rect.width > rect.height ? rect.width : rect.height; } // bigger of the two
        }

        public int x
        {
            get { return Mathf.Clamp((int)(rect.x / AMCENT01_MG01.tileSize), 0, AMCENT01_MG01.nTileX); } // floats rounded as ints to track stuff on grid
        }

        public int y
        {
            get { return Mathf.Clamp((int)(rect.y / AMCENT01_MG01.tileSize), 0, AMCENT01_MG01.nTileY); } // ^
        }

        public int offsetX
        {
            get
            {
                int o = x + (int)(rect.width / AMCENT01_MG01.tileSize); // true width on tiles; x = left bunch, x+offsetx = right bunch
                return Mathf.Clamp(o, 0, AMCENT01_MG01.nTileX);
            }
        }

        public int offsetY
        {
            get
            {
                int o = y + (int)(rect.height / AMCENT01_MG01.tileSize); // ^ up down
                return Mathf.Clamp(o, 0, AMCENT01_MG01.nTileY);
            }
        }

        public Rect drawRectTarget
        {
            get
            {
                // Snaps to the tile corner: rect.x 200 gives x 3 and a target x of 192. Each read
                // moves drawRect 12*deltaTime of the way there, so this getter changes state.
                Rect target = new Rect(x * AMCENT01_MG01.tileSize, y * AMCENT01_MG01.tileSize, (offsetX - x) * AMCENT01_MG01.tileSize, (offsetY - y) * AMCENT01_MG01.tileSize);
                // lerped
                drawRect.x = Mathf.Lerp(drawRect.x, target.x, 12 * Time.deltaTime);
                drawRect.y = Mathf.Lerp(drawRect.y, target.y, 12 * Time.deltaTime);
                // Size is not eased here. It follows rect, whose height is eased in Update.
                drawRect.width = rect.width;
                drawRect.height = rect.height;
                return drawRect;
            }
        }

        public void Update()
        {
        	if(picSprite == null)
        	{
        		picSprite = pic.GetComponent<tk2dSprite>();
        	}
        	Rect r = drawRectTarget;
			    // Y is negated because layout y grows downward. Sprite scale is twice the rect
			    // size.
			    pic.transform.localPosition = new Vector3(r.x, -r.y, 0);
        	picSprite.scale = new Vector3(r.width*2, r.height*2, 1);
			// Height eases toward targetSize at 20*deltaTime while width was set directly, so size
			// and sorting see the new width at once.
			rect.height = Mathf.Lerp(rect.height, targetSize, 20 * Time.deltaTime);
        }
    }
