/*
 * Runs a swap puzzle over twelve pieces in two groups, whose names contain EXT or INT. A click
 * selects a piece and tints it green. A click on another piece of the same group swaps the two
 * pieces' parents and tweens both to their new parent's origin. Any other click drops the
 * selection. OnOver tints candidate pieces cyan and restores white when the pointer leaves. After
 * each swap, CheckVictory looks up each piece by name and reports success when every piece's
 * parent name contains that piece's name.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;

public class AMIND11_MG01 : MonoBehaviour 
{
	public GameObject ext01;
	public GameObject ext02;
	public GameObject ext03;
	public GameObject ext04;
	public GameObject ext05;
	public GameObject ext06;
	
	public GameObject int01;
	public GameObject int02;
	public GameObject int03;
	public GameObject int04;
	public GameObject int05;
	public GameObject int06;
	
	
	private GameObject selectedGo;
	
	void Start () 
	{
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");

	}
	
	/// <summary>
	/// The handlers are attached and detached with the component's enable state.
	/// </summary>
	public void OnEnable()
	{
		InputManager.Mouse0DownAttach(new InputManager.MouseButtonPressed(OnClick));
		InputManager.MouseOverAttach(new InputManager.MouseOver(OnOver));
	}
	
	public void OnDisable()
	{
		InputManager.Mouse0DownDetach(new InputManager.MouseButtonPressed(OnClick));
		InputManager.MouseOverDetach(new InputManager.MouseOver(OnOver));
	}
	
	
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Contains rather than equality, so a parent whose name has extra characters around "EXT03"
	/// still counts for EXT03.
	/// </summary>
	private bool CheckVictory()
	{
		if((GameObject.Find("EXT01").transform.parent).name.Contains("EXT01") &&
		   (GameObject.Find("EXT02").transform.parent).name.Contains("EXT02") &&
		   (GameObject.Find("EXT03").transform.parent).name.Contains("EXT03") &&
		   (GameObject.Find("EXT04").transform.parent).name.Contains("EXT04") &&
		   (GameObject.Find("EXT05").transform.parent).name.Contains("EXT05") &&
		   (GameObject.Find("EXT06").transform.parent).name.Contains("EXT06") &&
		   (GameObject.Find("INT01").transform.parent).name.Contains("INT01") &&
		   (GameObject.Find("INT02").transform.parent).name.Contains("INT02") &&
		   (GameObject.Find("INT03").transform.parent).name.Contains("INT03") &&
		   (GameObject.Find("INT04").transform.parent).name.Contains("INT04") &&
		   (GameObject.Find("INT05").transform.parent).name.Contains("INT05") &&
		   (GameObject.Find("INT06").transform.parent).name.Contains("INT06"))

		{
			return true;
		}
		else
			return false;
	}
	
	/// <summary>
	/// This is only reached from OnClick, with a piece already selected; clicking the selected
	/// piece itself does nothing and keeps the selection.
	/// </summary>
	private void Switch(GameObject switchGo)
	{
		if( switchGo == selectedGo ) return;
		// The selected piece's parent is saved before it is reassigned, so switchGo can take it.
		var tmpParent = selectedGo.transform.parent;
		
		// Zero local position: each tween ends at its piece's new parent's origin. The same
		// hashtable drives both moves.
		Hashtable parentSwitch = iTween.Hash (	
			"position",  new Vector3(0,0,0),
			"islocal", true,
			"time",1f,
			"easetype"			, iTween.EaseType.easeInOutSine
			);

		Hashtable shake = iTween.Hash (	
			"rotation", switchGo.transform.rotation,
			"delay", 0.5f,
			"time", 0.4f,
			"easetype"			, iTween.EaseType.easeOutElastic
			);

		// Setting Transform.parent keeps the world position, so each piece visibly slides from its
		// old spot to the new parent.
		selectedGo.transform.parent = switchGo.transform.parent;
		switchGo.transform.parent = tmpParent;
		selectedGo.transform.rotation = new Quaternion(0,0,0,0);
		switchGo.transform.rotation = new Quaternion(0,0,0,0);
		iTween.MoveTo(selectedGo, parentSwitch);
		iTween.MoveTo(switchGo, parentSwitch);
		selectedGo.renderer.material.color = Color.white;

		// The selection is cleared before the victory check, so the next click starts fresh.
		selectedGo = null;
		Ariel.Play("triggerElettric06_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		if (CheckVictory() == true) 
		{
			LogicManager.MinigameSuccess();
		}
		
	}
	
	public virtual void OnClick(InputEventArgs e)
	{
		if (e.hit_obj == null) 
		{
			return;
		}
			 
		// Clicks on objects that are not pieces fall to the else branch.
		if (e.hit_obj.name.Contains("EXT") || e.hit_obj.name.Contains("INT"))
		{
			//se non hai ancora selezionato niente
			if (selectedGo == null)
			{
				selectedGo = e.hit_obj;
				selectedGo.renderer.material.color = Color.green;
			}
			//se hai già selezionato un oggetto prima e colpisci un'altra, allora swappo i due oggetti di posizione
			else if((selectedGo.name.Contains("EXT") && e.hit_obj.name.Contains("EXT")) || (selectedGo.name.Contains("INT") && e.hit_obj.name.Contains("INT")))
			{
				Switch(e.hit_obj);	
			}
			//deselect if not valid
			else
			{
				selectedGo.renderer.material.color = Color.white;
				selectedGo = null;
			}
		}
		//click somewhere in the empty no man's land removes your selection
		else
		{
			if (selectedGo != null)
			{
				selectedGo.renderer.material.color = Color.white;
				selectedGo = null;
			}
		}	
	}
	
	//chiamato ogni volta che si fa un movimento del mouse anche se sulla stessa posizione, restituisce le informazioni riguardo l'oggetto sotto al mouse
	public void OnOver(MouseOverArgs e)
	{
		if( e.new_over_obj != null )
		{
			//se non hai selezionato nulla, allora qualsisi oggetto diventa outlinato in azzurro
			if (selectedGo == null && 
	    	    (e.new_over_obj.name.Contains("EXT") ||
				 e.new_over_obj.name.Contains("EXT") ||
			     e.new_over_obj.name.Contains("INT") ||
			     e.new_over_obj.name.Contains("INT")))
			{
				e.new_over_obj.renderer.material.color = Color.cyan;
				
			}
			//se hai già selezionato, allora solo chi ha lo stesso nome diventa azzurro
			if (selectedGo != null && e.new_over_obj != selectedGo)
			{
				if( (selectedGo.name.Contains("EXT") && e.new_over_obj.name.Contains("EXT")) ||
				    (selectedGo.name.Contains("INT") && e.new_over_obj.name.Contains("INT")) )
				{				
					e.new_over_obj.renderer.material.color = Color.cyan;			
				}
			}		
			
		}
		
		// The piece the pointer just left goes back to white unless it is the selection, whose
		// green stays.
		if( e.prev_over_obj != null && e.prev_over_obj != selectedGo)
		{
			e.prev_over_obj.renderer.material.color = Color.white;
		}
	}
	
	private void OnDragEnd(DragArgs e)
	{
	}
	
	
	
}
