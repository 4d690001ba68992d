/*
 * Runs a hexagon path puzzle. Each frame, the mouse offset from the current hexagon picks a
 * neighbouring cell by row and column and shows it fully opaque as a preview. On mouse release the
 * puzzle moves there unless that hexagon's red channel is 1. Reaching goalExagon executes this
 * object's LE_Trigger. Start hides every hexagon and disables the puzzle unless the "pre" logic
 * element is done and the main one is not.
 */
using UnityEngine;
using Hayate;
using System.Collections.Generic;
public class Trigger_AM_AMCEN01N_percorso : Trigger_AM 
{
    public List<tk2dSprite> Exagons;
    public tk2dSprite currentExagon;
    public tk2dSprite goalExagon;
	public tk2dSprite nextExagon;
	public tk2dSprite prevExagon;
	
    /// <summary>
    /// Grid position of currentExagon, used to work out neighbours; it starts at row 1, column 6.
    /// </summary>
    int currentRow = 1;
    int currentColumn = 6;
    int nextRow;
    int nextColumn;
	
	/// <summary>
	/// Maps row numbers to the letter in object names; row 2, column 6 becomes "EXAGON_B6". Index 0
	/// is never reached because rows below 1 are rejected.
	/// </summary>
	char[] RowNames = {'Z','A','B','C','D','E','F','G','H','I'};
    LogicElement lePercorsoPre;
    LogicElement lePercorso;

    bool changeRow,changeColumn;
	
	Vector3 mousePos;
	Vector3 tempAngle;
	Color tempColor;
	string tempNextExagonName;
	GameObject tempNextExagon;
	
	
	void Start()
    {
		foreach(tk2dSprite a in Exagons)
		{
			tempColor = a.color;
            tempColor.a = 0;
			a.color = tempColor;
		}
        LOGIC_MANAGER = LogicManager.InstanceLogicManager();
        //controllo se l'enigma e' gia stato fatto
        lePercorsoPre = LogicManager.FindLeInLogic("AMCEN01N_TR_PERCORSOpre");
        lePercorso = LogicManager.FindLeInLogic("AMCEN01N_TR_PERCORSO");
        if (lePercorsoPre.done && !lePercorso.done)
        {
        }
        else
        {
            enabled = false;
	        
        }
	}
	
	void Update()
	{
		mousePos = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		tempAngle = mousePos - currentExagon.transform.position;
		
		// A 0.1 world-unit dead zone per axis; inside it on both axes the frame returns without a
		// preview.
		if( Mathf.Abs(tempAngle.y) > 0.1f ) changeRow = true;
		else changeRow = false;
		if( Mathf.Abs(tempAngle.x) > 0.1f) changeColumn = true;
		else changeColumn = false;
		
		if(!changeColumn && !changeRow) return;
		
		if(!changeColumn && changeRow)
		{
			Debug.Log("RIGAAAA");
			nextColumn = currentColumn;
			if(tempAngle.y < 0.0f)
			{
				nextRow = currentRow-1;

			}
			else if(tempAngle.y > 0.0f)
			{
				nextRow = currentRow+1;
			}
		}
		else if(changeColumn && !changeRow)
		{
			Debug.Log("COLONNAAAA");
			nextRow = currentRow;
			if(tempAngle.x < 0.0f)
			{
				nextColumn = currentColumn-1;
			}
			else if(tempAngle.x > 0.0f)
			{
				nextColumn = currentColumn+1;
			}
		}
		else if(changeColumn && changeRow)
		{
			
			if(tempAngle.y < 0.0f && tempAngle.x <0.0f)
			{
				nextRow = currentRow-1;
				// Diagonal moves shift the column by row parity. With the mouse above-left, row 1,
				// column 6 gives row 2, column 5, while row 2, column 6 gives row 3, column 6.
				nextColumn = currentColumn + (currentRow%2 != 0 ? -1 : 0);
			}
			else if(tempAngle.y > 0.0f && tempAngle.x <0.0f)
			{
				nextRow = currentRow+1;
				nextColumn = currentColumn + (currentRow%2 != 0 ? -1 : 0);
			}
			else if(tempAngle.y < 0.0f && tempAngle.x >0.0f)
			{
				nextRow = currentRow-1;
				nextColumn = currentColumn + (currentRow%2 != 0 ? 0 : 1);
			}
			else if(tempAngle.y > 0.0f && tempAngle.x >0.0f)
			{
				nextRow = currentRow+1;
				nextColumn = currentColumn + (currentRow%2 != 0 ? 0 : 1);
			}
		}
		nextExagon = null;
		// Rows 1 to 9 and columns 1 to 10 are valid; outside them nextExagon stays null and a
		// release cannot move.
		if(nextRow > 0 && nextRow <10 && nextColumn > 0 && nextColumn < 11)
		{
			tempNextExagonName = "EXAGON_" + RowNames[nextRow] + nextColumn;
			tempNextExagon = GameObject.Find( tempNextExagonName );
			if(tempNextExagon != null)
			{
				nextExagon = tempNextExagon.GetComponent<tk2dSprite>();
				tempColor = nextExagon.color;
				tempColor.a = 1.0f;
				nextExagon.color = tempColor;
				
				// The previous preview is hidden again only when the preview moves to another
				// hexagon.
				if(prevExagon != null && prevExagon != nextExagon)
				{
					tempColor = prevExagon.color;
					tempColor.a = 0.0f;
					prevExagon.color = tempColor;
				}
				prevExagon = nextExagon;
					
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			if(nextExagon != null && currentExagon != nextExagon)
			{
				
				
				// A hexagon whose red channel is exactly 1 cannot be entered.
				if( nextExagon.color.r != 1)
				{
					tempColor = Color.cyan;
					tempColor.a = 1.0f;
					nextExagon.color = tempColor;
					
					tempColor = Color.green;
					tempColor.a = 0.0f;
					// The hexagon being left becomes transparent and the entered one cyan.
					currentExagon.color = tempColor;
					
					currentExagon = nextExagon;
					currentRow =  nextRow;
					currentColumn = nextColumn;
					// Cleared so the next preview change does not make the new current hexagon
					// transparent.
					prevExagon = null;
				}
			}
			
			if(goalExagon == currentExagon)
			{
				LE_Trigger trigger = new LE_Trigger();
				foreach(LE_Trigger t in LogicManager.currentAct.currentAmbiente.triggers)
				{
					if(t.id == name) {trigger = t; break;}
				}

				LOGIC_MANAGER.ExecuteTrigger(trigger);
			}
		}
	}

    /// <summary>
    /// Replaces all base effects: it only reports completion and disables the script.
    /// </summary>
    public override void Execute()
        {
            
            LOGIC_MANAGER.Trigger_AM_Done();
            enabled = false;
    }
}
