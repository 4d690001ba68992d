/*
 * Runs a pin-lock minigame: a row of clip pieces slides under a row of pad pins, and each pin's
 * height follows the clip currently under it. Arrow keys or the four on-screen buttons, read
 * through btClicked, move the row index and turn the selected clip in 15 degree steps. Success is
 * reported once enough clips match their rotationGoal.
 */
using UnityEngine;
using System;

public class AMIND01_MG01: MonoBehaviour {
	
	public GameObject clipGameObject; 
	public ClipPiece[] clipPieces;
	public PadPiece[] padPieces;
	
	public Vector3 clipLocalPos = new Vector3(-0.4188488f, -0.3453382f, 0.1297234f);
	
	public Vector3 rotationFix = new Vector3(270,270,270);
	
	public int index;
	public int fixedPieces = 4;
	
	bool unlocked = false;
	int btClicked = 0;
	bool success = false;
	public void Start()
	{		
			// The first fixedPieces pads are greyed out; fixedPieces also caps how far index can
			// move.
			for(int j = 0; j< fixedPieces; j++)
			{
					padPieces[j].Lock();
			}
						
			iTween.MoveTo(GameObject.Find("btContainer"), iTween.Hash("name", "buttonInAnim", "position", new Vector3(0, 0.4830521f,0), "time", 0.5f,
			              "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
		
		
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		InputManager.Mouse0DownAttach(OnClick);
		InputManager.MouseOverAttach(OnOver);
	}
	public void Update()
	{
		if(unlocked)
			return;
			
		// Each index step slides the clip row 0.11 units to the right.
		clipGameObject.transform.localPosition = Vector3.Lerp(clipGameObject.transform.localPosition, clipLocalPos + (Vector3.right*index*0.11f), 10*Time.deltaTime);
		
		int padPiecesLength = padPieces.Length;
		
		
		int rotationSum = 0;
		int  nCorrectRotations = 0;
		int clipCounter = 0;
		foreach(ClipPiece cp in clipPieces)
		{
			cp.transform.rotation = Quaternion.Lerp(cp.transform.rotation, Quaternion.Euler(rotationFix)* cp.GetRotation(), 10*Time.deltaTime);
			rotationSum+= cp.rotationIndex;
			// The clip at position 0 is never counted, and it cannot be turned because both
			// rotation branches require index above 0.
			if(cp.rotationIndex == cp.rotationGoal && clipCounter > 0)
				nCorrectRotations++;
			clipCounter++;
		}

		if(Input.GetKeyUp(KeyCode.RightArrow) || btClicked == 4)
		{
			index++;
			// The upper bound is padPiecesLength minus fixedPieces: with 8 pads and 4 fixed, index
			// stops at 4. The sound plays only when the index actually changed.
			if(index > padPiecesLength-1-(fixedPieces-1))
			{
				index = padPiecesLength-1-(fixedPieces-1);
			}
			else 
			{
				Ariel.Play("triggerMetal05_sfx", Ariel.SoundType.SFX, this.gameObject.name, false, true);
			}
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow) || btClicked == 3)
		{
			index--;
			if(index < 0)
			{
				index = 0;
			}
			else
			{
				Ariel.Play("triggerMetal05_sfx", Ariel.SoundType.SFX, this.gameObject.name, false, true);
			}
		}
		if(Input.GetKeyUp(KeyCode.DownArrow) || btClicked == 1)
		{
			// rotationSum covers all clips and is taken before this frame's change, so turning
			// down stops once the sum reaches -5 and turning up once it reaches 3.
			if(rotationSum > -5 && index > 0) {
				clipPieces[index].AddRotation(-1);
				Ariel.Play("triggerMetal04_sfx", Ariel.SoundType.SFX, this.gameObject.name, false, true);
				
			}
		}
		if(Input.GetKeyUp(KeyCode.UpArrow) || btClicked == 2)
		{
			if(rotationSum < 3 && index > 0) 
			{
				clipPieces[index].AddRotation(1);
				Ariel.Play("triggerMetal04_sfx", Ariel.SoundType.SFX, this.gameObject.name, false, true);
			}
		}
			
		// Cleared every frame, so a button click acts on exactly one Update.
		btClicked = 0;
		
		for (int i = 0 ; i < padPieces.Length; i++)
		{
				// Maps pad i to clip i + index - padLength: with 8 pads and index 4, pad 4 reads
				// clip 0, and pads 0 to 3 rest at 3.87.
				int realClipindex = (i + index) - padPieces.Length;
				if(realClipindex >= 0 && realClipindex < clipPieces.Length)
				{
				
					float height = (clipPieces[realClipindex].transform.position.y+3);
					padPieces[i].SetY(height);
				}
				else 
				{
					padPieces[i].SetY(3.87f);
				}
		}
		
		// Needs as many matching clips, counted from position 1 on, as there are pads. The success
		// flag stops repeat calls.
		if(nCorrectRotations == padPiecesLength && !success)
		{
			success = true;
			Ariel.Play("vaultDoor_sfx", Ariel.SoundType.SFX, this.gameObject.name, false, true);
			index = padPiecesLength-1-(fixedPieces-1);
			LogicManager.MinigameSuccess();
		}
	}
	void OnDestroy()
	{
		InputManager.Mouse0DownDetach(OnClick);
		InputManager.MouseOverDetach(OnOver);
	}
	public void OnClick(InputEventArgs e)
	{
		if(e.hit_obj == null) return;
		switch(e.hit_obj.name)
		{
			case "btDown":
				btClicked = 1;
			break;
			case "btUp":
				btClicked = 2;
			break;
			case "btLeft":
				btClicked = 3;
			break;
			case "btRight":
				btClicked =4;
			break;
		}
	}
	
	public void OnOver(MouseOverArgs e)
	{
		if(e.prev_over_obj != null && e.prev_over_obj.name.Contains("bt")) 
			iTween.ScaleTo(e.prev_over_obj,iTween.Hash("scale",Vector3.one ,"time",1f));
		if(e.new_over_obj != null && e.new_over_obj.name.Contains("bt")) 
			iTween.ScaleTo(e.new_over_obj,iTween.Hash("scale",Vector3.one*1.2f, "time", 1f));
		
	}
	public void SetButtonScale(float fValue)
	{
	}
}

[Serializable]
public class ClipPiece
{
	public Transform transform;
	public int rotationIndex;
	public int rotationGoal;
	
	public Quaternion GetRotation()
	{
		// Each step is 15 degrees about Y, and clamping keeps the angle between -30 and 30.
		return Quaternion.Euler(new Vector3(0,rotationIndex*15,0));
	}
	public void AddRotation(int i)
	{
		rotationIndex+=i;
		rotationIndex = Mathf.Clamp(rotationIndex, -2, 2);
	}
	public void SetRotation(int i)
	{
		rotationIndex = i;
		rotationIndex = Mathf.Clamp(rotationIndex, -2, 2);
	}
}

[Serializable]
public class PadPiece
{
	public static float padOffsetY = -2.807494f;
	public Transform pin;
	public Transform spin;
	public void SetY(float y)
	{
		Vector3 pinPos = pin.transform.localPosition;

		pin.transform.localPosition = Vector3.Lerp(pin.transform.localPosition, new Vector3(pinPos.x, (padOffsetY+((y)/1)) ,pinPos.z), 10*Time.deltaTime);
		// Spin height shrinks as the pin rises: with the pin 3.87 above padOffsetY, the scale is
		// 16.5 - 15.48 = 1.02.
		spin.transform.localScale =
			new Vector3(1,8.5f-((pin.transform.localPosition.y-padOffsetY)*4-8)  ,1);
	}
	public void Lock()
	{
		foreach(Transform child in pin)
		{
			child.GetComponent<tk2dSprite>().color = Color.gray;
		}
	}
}
