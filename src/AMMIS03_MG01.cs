/*
 * Runs a statue-assembly puzzle. Four statues are each built from one head, arms, body and leg
 * part, the parts are dealt out at random, and the player swaps parts of one kind between statues
 * until every statue's parts carry the same number. Start shuffles and lays out the statues. Mouse
 * clicks then arrive through OnClick, which routes each one to the Select method for its kind; a
 * second click on another part of that kind calls a Switch method, which swaps the two parts,
 * redraws all statues with motion and clears the selection. After every click the per-statue flags
 * are recomputed, the trembling animations of the affected statues are refreshed, and success is
 * reported once all four statues match, after which input is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AMMIS03_MG01 : MonoBehaviour {

	/// <summary>
	/// Set only by CalculateWinCondition; once it is true, OnClick and OnOver return without doing
	/// anything.
	/// </summary>
	private bool correctCombination = false;
	/// <summary>
	/// Part picked by the first click of a swap, or None. Being an enum field, it starts as None,
	/// which is its zero value.
	/// </summary>
	private StatueComponents selected;
	/// <summary>
	/// The same four instances are kept for the whole game and only their part properties change.
	/// DrawStatue uses each one's Name to find the scene object named Name + "Anchor".
	/// </summary>
	private Statue statue1;
	private Statue statue2;
	private Statue statue3;
	private Statue statue4;
	/// <summary>
	/// Per-statue results of CalculateStatueWinCondition, read by the tremble methods; they only
	/// become current again when CalculateWinCondition runs.
	/// </summary>
	private bool statue1ok = false;
	private bool statue2ok = false;
	private bool statue3ok = false;
	private bool statue4ok = false;

	void Start ()
	{
		//BEGIN VARIABLES NORMAL IN ALL MINIGAMES
		//NEEDED IN OR DIRECTED RELATED ANOTHER THING ( IN THIS CASE IN/OUT and the layermask
		string layerIn = "MG";
		// Stores the index of the "MG" layer in InputManager's current layer, then registers the
		// click and hover handlers that OnDestroy later detaches.
		InputManager.currentLayer.value = LayerMask.NameToLayer(layerIn);
		InputManager.Mouse0DownAttach (OnClick);
		InputManager.MouseOverAttach (OnOver);
		//END END
		List<StatueComponents> HeadList = new List<StatueComponents> {StatueComponents.bt_Head1, StatueComponents.bt_Head2, StatueComponents.bt_Head3, StatueComponents.bt_Head4};
		List<StatueComponents> ArmsList = new List<StatueComponents> {StatueComponents.bt_Arms1, StatueComponents.bt_Arms2, StatueComponents.bt_Arms3, StatueComponents.bt_Arms4};
		List<StatueComponents> BodyList = new List<StatueComponents> {StatueComponents.bt_Body1, StatueComponents.bt_Body2, StatueComponents.bt_Body3, StatueComponents.bt_Body4};
		List<StatueComponents> LegsList = new List<StatueComponents> {StatueComponents.bt_Leg1, StatueComponents.bt_Leg2, StatueComponents.bt_Leg3, StatueComponents.bt_Leg4};
		// The statues are built solved, with statue N holding the parts numbered N, but the loop
		// below overwrites every part.
		statue1 = new Statue ("Statue1", StatueComponents.bt_Head1, StatueComponents.bt_Arms1, StatueComponents.bt_Body1, StatueComponents.bt_Leg1);
		statue2 = new Statue ("Statue2", StatueComponents.bt_Head2, StatueComponents.bt_Arms2, StatueComponents.bt_Body2, StatueComponents.bt_Leg2);
		statue3 = new Statue ("Statue3", StatueComponents.bt_Head3, StatueComponents.bt_Arms3, StatueComponents.bt_Body3, StatueComponents.bt_Leg3);
		statue4 = new Statue ("Statue4", StatueComponents.bt_Head4, StatueComponents.bt_Arms4, StatueComponents.bt_Body4, StatueComponents.bt_Leg4);
		// Reshuffles until at least one statue is wrong, so the puzzle never opens already solved.
		// Only 24 of the 24^4 possible deals are fully solved (each kind must get the same
		// permutation), so a repeat happens about once in 13824 starts.
		do {
			// Fresh copies are passed on each pass, because RandmizeStatues removes every part it
			// deals from the lists it receives.
			RandmizeStatues(new List<StatueComponents>(HeadList), new List<StatueComponents>(ArmsList), new List<StatueComponents>(BodyList), new List<StatueComponents>(LegsList));
			CalculateWinCondition();
		} while (correctCombination);

		// animated false places every part at once instead of moving it over one second.
		DrawStatues (false);
	}

	/// <summary>
	/// At most one branch below runs, because each part is held by exactly one statue. None, or any
	/// value that no statue holds, refreshes nothing.
	/// </summary>
	void CheckTremble(StatueComponents selected)
	{
		CalculateWinCondition();
		// Only the statue that owns the given part gets its tremble state refreshed.
		// CalculateWinCondition must run first so the statueNok flags match the current parts.
		if (selected == statue1.Arm || selected == statue1.Body || selected == statue1.Head || selected == statue1.Leg) {
			CheckStatue1Tremble();
		}
		if (selected == statue2.Arm || selected == statue2.Body || selected == statue2.Head || selected == statue2.Leg) {
			CheckStatue2Tremble();
		}
		if (selected == statue3.Arm || selected == statue3.Body || selected == statue3.Head || selected == statue3.Leg) {
			CheckStatue3Tremble();
		}
		if (selected == statue4.Arm || selected == statue4.Body || selected == statue4.Head || selected == statue4.Leg) {
			CheckStatue4Tremble();
		}
	}
	/// <summary>
	/// Two separate rules apply. The leg trembles whenever it is not bt_Leg4, while head, arms and
	/// body tremble unless statue4ok is set, which requires all four parts to share one number.
	/// Example: with leg bt_Leg1 and statue4ok false, all four parts play.
	/// </summary>
	void CheckStatue4Tremble()
	{
		if (statue4.Leg != StatueComponents.bt_Leg4) {
			// Each part is found by its enum name, which is also the name of its scene object.
			GameObject part = GameObject.Find(statue4.Leg.ToString());
			part.animation.Play();
		} else {
			GameObject part = GameObject.Find(statue4.Leg.ToString());
			part.animation.Stop();
			// The rotation is assigned after Stop, since stopping a clip leaves the transform in
			// whatever pose the clip last set.
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
		}
		if (statue4ok) {
			GameObject part = GameObject.Find(statue4.Head.ToString());
			// Rewind puts the clip back at its first frame before it is stopped; the other three
			// statues' methods only stop it.
			part.animation.Rewind();
			part.animation.Stop();				
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part = GameObject.Find(statue4.Arm.ToString());
			part.animation.Rewind();
			part.animation.Stop();					
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part = GameObject.Find(statue4.Body.ToString());
			part.animation.Rewind();
			part.animation.Stop();
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
		} else {
			GameObject part = GameObject.Find(statue4.Head.ToString());
			part.animation.Play();				
			part = GameObject.Find(statue4.Arm.ToString());
			part.animation.Play();					
			part = GameObject.Find(statue4.Body.ToString());
			part.animation.Play();
		}
	}
	/// <summary>
	/// Applies the same rules as the statue 4 method, using bt_Leg3 and statue3ok. Here the
	/// rotation is overwritten before Stop and no Rewind is done.
	/// </summary>
	void CheckStatue3Tremble()
	{
		if (statue3.Leg != StatueComponents.bt_Leg3) {
			GameObject part = GameObject.Find(statue3.Leg.ToString());
			part.animation.Play();
		} else {
			GameObject part = GameObject.Find(statue3.Leg.ToString());
			part.animation.Stop();
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
		}
		if (statue3ok) {
			GameObject part = GameObject.Find(statue3.Head.ToString());
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part.animation.Stop();				
			part = GameObject.Find(statue3.Arm.ToString());
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part.animation.Stop();					
			part = GameObject.Find(statue3.Body.ToString());
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part.animation.Stop();
		} else {
			GameObject part = GameObject.Find(statue3.Head.ToString());
			part.animation.Play();				
			part = GameObject.Find(statue3.Arm.ToString());
			part.animation.Play();					
			part = GameObject.Find(statue3.Body.ToString());
			part.animation.Play();
		}
	}
	/// <summary>
	/// Applies the same rules as the statue 4 method, using bt_Leg2 and statue2ok.
	/// </summary>
	void CheckStatue2Tremble()
	{
		if (statue2.Leg != StatueComponents.bt_Leg2) {
			GameObject part = GameObject.Find(statue2.Leg.ToString());
			part.animation.Play();
		} else {
			GameObject part = GameObject.Find(statue2.Leg.ToString());
			part.animation.Stop();
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
		}
		if (statue2ok) {
			GameObject part = GameObject.Find(statue2.Head.ToString());
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part.animation.Stop();				
			part = GameObject.Find(statue2.Arm.ToString());
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part.animation.Stop();					
			part = GameObject.Find(statue2.Body.ToString());
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part.animation.Stop();
		} else {
			GameObject part = GameObject.Find(statue2.Head.ToString());
			part.animation.Play();				
			part = GameObject.Find(statue2.Arm.ToString());
			part.animation.Play();					
			part = GameObject.Find(statue2.Body.ToString());
			part.animation.Play();
		}
	}
	/// <summary>
	/// Applies the same rules as the statue 4 method, using bt_Leg1 and statue1ok.
	/// </summary>
	void CheckStatue1Tremble()
	{
		if (statue1.Leg != StatueComponents.bt_Leg1) {
			GameObject part = GameObject.Find(statue1.Leg.ToString());
			part.animation.Play();
		} else {
			GameObject part = GameObject.Find(statue1.Leg.ToString());
			part.animation.Stop();
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
		}
		if (statue1ok) {
			GameObject part = GameObject.Find(statue1.Head.ToString());
			part.animation.Stop();
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part = GameObject.Find(statue1.Arm.ToString());
			part.animation.Stop();
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
			part = GameObject.Find(statue1.Body.ToString());
			part.animation.Stop();
			part.transform.rotation = new Quaternion (0f, 0f, 0f, 0f);
		} else {
			GameObject part = GameObject.Find(statue1.Head.ToString());
			part.animation.Play();
			part = GameObject.Find(statue1.Arm.ToString());
			part.animation.Play();
			part = GameObject.Find(statue1.Body.ToString());
			part.animation.Play();
		}
	}
	/// <summary>
	/// Deals each part list out without repeats. Statue1 draws from four entries, statue2 from the
	/// three left, statue3 from two, and statue4 takes the last one, so each kind ends up as a
	/// random permutation over the four statues. The int overload of UnityEngine.Random.Range
	/// excludes its upper bound, so Range(0,4) yields 0 to 3.
	/// </summary>
	void RandmizeStatues(List<StatueComponents> HeadList, List<StatueComponents> ArmsList, List<StatueComponents> BodyList, List<StatueComponents> LegsList){
		int randPos = UnityEngine.Random.Range(0,4);
		// Example: randPos 2 on [Head1, Head2, Head3, Head4] gives statue1 Head3 and leaves
		// [Head1, Head2, Head4] for the next draws.
		statue1.Head = HeadList[randPos];
		HeadList.RemoveAt (randPos);
		
		randPos = UnityEngine.Random.Range(0,4);
		statue1.Arm = ArmsList[randPos];
		ArmsList.RemoveAt (randPos);
		
		randPos = UnityEngine.Random.Range(0,4);
		statue1.Body = BodyList[randPos];
		BodyList.RemoveAt (randPos);
		
		randPos = UnityEngine.Random.Range(0,4);
		statue1.Leg = LegsList[randPos];
		LegsList.RemoveAt (randPos);
		randPos = UnityEngine.Random.Range(0,4);
		//STATUE 2
		randPos = UnityEngine.Random.Range(0,3);
		statue2.Head = HeadList[randPos];
		HeadList.RemoveAt (randPos);
		
		randPos = UnityEngine.Random.Range(0,3);
		statue2.Arm = ArmsList[randPos];
		ArmsList.RemoveAt (randPos);
		
		randPos = UnityEngine.Random.Range(0,3);
		statue2.Body = BodyList[randPos];
		BodyList.RemoveAt (randPos);

		randPos = UnityEngine.Random.Range(0,3);
		statue2.Leg = LegsList[randPos];
		LegsList.RemoveAt (randPos);

		randPos = UnityEngine.Random.Range(0,3);
		//STATUE 3
		randPos = UnityEngine.Random.Range(0,2);
		statue3.Head = HeadList[randPos];
		HeadList.RemoveAt (randPos);
		
		randPos = UnityEngine.Random.Range(0,2);
		statue3.Arm = ArmsList[randPos];
		ArmsList.RemoveAt (randPos);
		
		randPos = UnityEngine.Random.Range(0,2);
		statue3.Body = BodyList[randPos];
		BodyList.RemoveAt (randPos);

		randPos = UnityEngine.Random.Range(0,2);
		statue3.Leg = LegsList[randPos];
		LegsList.RemoveAt (randPos);

		randPos = UnityEngine.Random.Range(0,2);
		//STATUE 4
		statue4.Head = HeadList[0];
		statue4.Arm = ArmsList[0];
		statue4.Body = BodyList[0];
		statue4.Leg = LegsList[0];
	}

	/// <summary>
	/// Gives hover feedback on part buttons while the puzzle is unsolved. The selection's kind is
	/// matched by dropping the last two characters of its name: bt_Arms3 gives bt_Arm, bt_Leg2
	/// gives bt_Le, and None gives No, which no bt_ name contains. So with nothing selected, every
	/// hovered button turns yellow and turns white again when the pointer leaves.
	/// </summary>
	public void OnOver(MouseOverArgs e) {
		if (!correctCombination) {
			if (e.prev_over_obj != null) { //reset the color on the previously overed  element
				if (e.prev_over_obj.name.StartsWith("bt")) { //Check if is a button
					if (!e.prev_over_obj.name.Contains(selected.ToString().Substring(0,selected.ToString().Length - 2)))	//If it isnt on the selected object reset it to white 
						e.prev_over_obj.GetComponent<tk2dSprite>().color = Color.white;
					else if (!e.prev_over_obj.name.Equals(selected.ToString())) { //Only if we are hovering over the same object type different from the selected restore its color
						var color = e.prev_over_obj.GetComponent<tk2dSprite>().color;
						// This undoes the -0.6 darkening applied on hover.
						e.prev_over_obj.GetComponent<tk2dSprite>().color = new Color(color.r, color.g + 0.6f, color.b, color.a);
					}						
				}
			}
			if (e.new_over_obj != null) { //highlight the new overed element
				if (e.new_over_obj.name.StartsWith("bt")) { //Check if is a button
					if (!e.new_over_obj.name.Contains(selected.ToString().Substring(0,selected.ToString().Length - 2)))	//If it isnt on the selected object highlight it in yellow
						e.new_over_obj.GetComponent<tk2dSprite>().color = Color.yellow;
					else if (!e.new_over_obj.name.Equals(selected.ToString())) {  //Only if we are hovering over the same object type different from the selected darken its color
						var color = e.new_over_obj.GetComponent<tk2dSprite>().color;
						// Buttons of the selected kind were set to green by their Select method,
						// so taking 0.6 off the green channel dims them; for example, green 1
						// becomes 0.4. The selected button itself keeps its cyan.
						e.new_over_obj.GetComponent<tk2dSprite>().color = new Color(color.r, color.g - 0.6f, color.b, color.a);
					}				
				}
			}
		}
	}

	/// <summary>
	/// Plays the audio clip on any hit. Part button names go to the Select method for their kind,
	/// and any other hit clears the selection. Tremble state and the success check run afterwards,
	/// even when nothing was hit.
	/// </summary>
	public void OnClick(InputEventArgs e) {
		if (!correctCombination) {
			// A swap resets the selection, so the statues of both swapped parts are refreshed below.
			StatueComponents previous = selected, clicked = StatueComponents.None;
			if (e.hit_obj != null) { //were on something
				// Enum.IsDefined with a string needs the exact member name, so only part button
				// names become a clicked part. Any other hit leaves clicked as None, which
				// CheckTremble ignores.
				if (Enum.IsDefined(typeof(StatueComponents), e.hit_obj.name)) clicked = (StatueComponents)Enum.Parse(typeof(StatueComponents), e.hit_obj.name);
				audio.Play();
				switch(e.hit_obj.name) {					
				case "bt_Arms1":
					SelectArm(StatueComponents.bt_Arms1);
					break;
				case "bt_Arms2":
					SelectArm(StatueComponents.bt_Arms2);
					break;
				case "bt_Arms3":
					SelectArm(StatueComponents.bt_Arms3);
					break;
				case "bt_Arms4":
					SelectArm(StatueComponents.bt_Arms4);
					break;
				case "bt_Body1":
					SelectBody(StatueComponents.bt_Body1);
					break;
				case "bt_Body2":
					SelectBody(StatueComponents.bt_Body2);
					break;
				case "bt_Body3":
					SelectBody(StatueComponents.bt_Body3);
					break;
				case "bt_Body4":
					SelectBody(StatueComponents.bt_Body4);
					break;
				case "bt_Head1":
					SelectHead(StatueComponents.bt_Head1);
					break;
				case "bt_Head2":
					SelectHead(StatueComponents.bt_Head2);
					break;
				case "bt_Head3":
					SelectHead(StatueComponents.bt_Head3);
					break;
				case "bt_Head4":
					SelectHead(StatueComponents.bt_Head4);
					break;
				case "bt_Leg1":
					SelectLeg(StatueComponents.bt_Leg1);
					break;
				case "bt_Leg2":
					SelectLeg(StatueComponents.bt_Leg2);
					break;
				case "bt_Leg3":
					SelectLeg(StatueComponents.bt_Leg3);
					break;
				case "bt_Leg4":
					SelectLeg(StatueComponents.bt_Leg4);
					break;
				default:
					ResetSelection();
					break;
				}
			}
			// previous is None on the first click of a swap, and in that case only the clicked
			// part's statue is refreshed.
			CheckTremble(previous);
			CheckTremble(clicked);
			// Recomputes the flags and reports success when all four statues match.
			// correctCombination then blocks all further clicks and hovers.
			CheckSuccesCondition();
		}
	}
	
	/// <summary>
	/// A first click on a leg (when the selection is None or of another kind) clears all button
	/// colours, selects the leg, paints the four leg buttons green and the chosen one cyan. A
	/// second click on a different leg swaps it with the selected one. Clicking the selected leg
	/// again changes nothing.
	/// </summary>
	private void SelectLeg(StatueComponents toSelect) {
		bool noPrevSelect = (selected != StatueComponents.bt_Leg1 && selected != StatueComponents.bt_Leg2 && selected != StatueComponents.bt_Leg3 && selected != StatueComponents.bt_Leg4);
		bool toSelectDifferentFromSelected = (selected != toSelect);
		if (noPrevSelect) // nothing previously selected
		{
			ResetSelection();
			selected = toSelect;
			for (int i = 1; i <= 4; i ++) {
				GameObject.Find("bt_Leg"+i).GetComponent<tk2dSprite>().color = Color.green;
			}
			GameObject.Find(selected.ToString()).GetComponent<tk2dSprite>().color = Color.cyan;
		}
		else if( toSelectDifferentFromSelected)
		{
			// Exactly one of these statue pairs holds both legs. The Switch call sets selected to
			// None, and no statue part is ever None, so every later test fails and the legs are
			// not swapped back.
			if ((selected == statue1.Leg || selected == statue2.Leg) && (toSelect == statue1.Leg || toSelect == statue2.Leg)) {
				SwitchLeg(statue1, statue2);
			}
			if ((selected == statue1.Leg || selected == statue3.Leg) && (toSelect == statue1.Leg || toSelect == statue3.Leg)) {
				SwitchLeg(statue1, statue3);
			}
			if ((selected == statue1.Leg || selected == statue4.Leg) && (toSelect == statue1.Leg || toSelect == statue4.Leg)) {
				SwitchLeg(statue1, statue4);
			}
			if ((selected == statue2.Leg || selected == statue3.Leg) && (toSelect == statue2.Leg || toSelect == statue3.Leg)) {
				SwitchLeg(statue2, statue3);
			}
			if ((selected == statue2.Leg || selected == statue4.Leg) && (toSelect == statue2.Leg || toSelect == statue4.Leg)) {
				SwitchLeg(statue2, statue4);
			}
			if ((selected == statue3.Leg || selected == statue4.Leg) && (toSelect == statue3.Leg || toSelect == statue4.Leg)) {
				SwitchLeg(statue3, statue4);
			}
		}
	}
	/// <summary>
	/// Uses the same two-click logic as SelectLeg, applied to heads.
	/// </summary>
	private void SelectHead(StatueComponents toSelect) {
		bool noPrevSelect = (selected != StatueComponents.bt_Head1 && selected != StatueComponents.bt_Head2 && selected != StatueComponents.bt_Head3 && selected != StatueComponents.bt_Head4);
		bool toSelectDifferentFromSelected = (selected != toSelect);
		if (noPrevSelect) // nothing previously selected
		{
			ResetSelection();
			selected = toSelect;
			for (int i = 1; i <= 4; i ++) {
				GameObject.Find("bt_Head"+i).GetComponent<tk2dSprite>().color = Color.green;
			}
			GameObject.Find(selected.ToString()).GetComponent<tk2dSprite>().color = Color.cyan;
		}
		else if( toSelectDifferentFromSelected)
		{
			if ((selected == statue1.Head || selected == statue2.Head) && (toSelect == statue1.Head || toSelect == statue2.Head)) {
				SwitchHead(statue1, statue2);
			}
			if ((selected == statue1.Head || selected == statue3.Head) && (toSelect == statue1.Head || toSelect == statue3.Head)) {
				SwitchHead(statue1, statue3);
			}
			if ((selected == statue1.Head || selected == statue4.Head) && (toSelect == statue1.Head || toSelect == statue4.Head)) {
				SwitchHead(statue1, statue4);
			}
			if ((selected == statue2.Head || selected == statue3.Head) && (toSelect == statue2.Head || toSelect == statue3.Head)) {
				SwitchHead(statue2, statue3);
			}
			if ((selected == statue2.Head || selected == statue4.Head) && (toSelect == statue2.Head || toSelect == statue4.Head)) {
				SwitchHead(statue2, statue4);
			}
			if ((selected == statue3.Head || selected == statue4.Head) && (toSelect == statue3.Head || toSelect == statue4.Head)) {
				SwitchHead(statue3, statue4);
			}
		}
	}
	/// <summary>
	/// Uses the same two-click logic as SelectLeg, applied to bodies.
	/// </summary>
	private void SelectBody(StatueComponents toSelect) {
		bool noPrevSelect = (selected != StatueComponents.bt_Body1 && selected != StatueComponents.bt_Body2 && selected != StatueComponents.bt_Body3 && selected != StatueComponents.bt_Body4);
		bool toSelectDifferentFromSelected = (selected != toSelect);
		if (noPrevSelect) // nothing previously selected
		{
			ResetSelection();
			selected = toSelect;
			for (int i = 1; i <= 4; i ++) {
				GameObject.Find("bt_Body"+i).GetComponent<tk2dSprite>().color = Color.green;
			}
			GameObject.Find(selected.ToString()).GetComponent<tk2dSprite>().color = Color.cyan;
		}
		else if( toSelectDifferentFromSelected)
		{
			if ((selected == statue1.Body || selected == statue2.Body) && (toSelect == statue1.Body || toSelect == statue2.Body)) {
				SwitchBody(statue1, statue2);
			}
			if ((selected == statue1.Body || selected == statue3.Body) && (toSelect == statue1.Body || toSelect == statue3.Body)) {
				SwitchBody(statue1, statue3);
			}
			if ((selected == statue1.Body || selected == statue4.Body) && (toSelect == statue1.Body || toSelect == statue4.Body)) {
				SwitchBody(statue1, statue4);
			}
			if ((selected == statue2.Body || selected == statue3.Body) && (toSelect == statue2.Body || toSelect == statue3.Body)) {
				SwitchBody(statue2, statue3);
			}
			if ((selected == statue2.Body || selected == statue4.Body) && (toSelect == statue2.Body || toSelect == statue4.Body)) {
				SwitchBody(statue2, statue4);
			}
			if ((selected == statue3.Body || selected == statue4.Body) && (toSelect == statue3.Body || toSelect == statue4.Body)) {
				SwitchBody(statue3, statue4);
			}
		}
	}
	/// <summary>
	/// Uses the same two-click logic as SelectLeg, applied to arms.
	/// </summary>
	private void SelectArm(StatueComponents toSelect) {
		bool noPrevSelect = (selected != StatueComponents.bt_Arms1 && selected != StatueComponents.bt_Arms2 && selected != StatueComponents.bt_Arms3 && selected != StatueComponents.bt_Arms4);
		bool toSelectDifferentFromSelected = (selected != toSelect);
		if (noPrevSelect) // nothing previously selected
		{
			ResetSelection();
			selected = toSelect;
			for (int i = 1; i <= 4; i ++) {
				GameObject.Find("bt_Arms"+i).GetComponent<tk2dSprite>().color = Color.green;
			}
			GameObject.Find(selected.ToString()).GetComponent<tk2dSprite>().color = Color.cyan;
		}
		else if( toSelectDifferentFromSelected)
		{
			if ((selected == statue1.Arm || selected == statue2.Arm) && (toSelect == statue1.Arm || toSelect == statue2.Arm)) {
				SwitchArm(statue1, statue2);
			}
			if ((selected == statue1.Arm || selected == statue3.Arm) && (toSelect == statue1.Arm || toSelect == statue3.Arm)) {
				SwitchArm(statue1, statue3);
			}
			if ((selected == statue1.Arm || selected == statue4.Arm) && (toSelect == statue1.Arm || toSelect == statue4.Arm)) {
				SwitchArm(statue1, statue4);
			}
			if ((selected == statue2.Arm || selected == statue3.Arm) && (toSelect == statue2.Arm || toSelect == statue3.Arm)) {
				SwitchArm(statue2, statue3);
			}
			if ((selected == statue2.Arm || selected == statue4.Arm) && (toSelect == statue2.Arm || toSelect == statue4.Arm)) {
				SwitchArm(statue2, statue4);
			}
			if ((selected == statue3.Arm || selected == statue4.Arm) && (toSelect == statue3.Arm || toSelect == statue4.Arm)) {
				SwitchArm(statue3, statue4);
			}
		}
	}
	/// <summary>
	/// Swaps the legs of two statues through a temporary, moves every statue to its new layout over
	/// one second, then clears the selection and its colours. Argument order does not matter, since
	/// the swap is symmetric.
	/// </summary>
	private void SwitchLeg(Statue from, Statue to) {
		StatueComponents aux = from.Leg;
		from.Leg = to.Leg;
		to.Leg = aux;
		DrawStatues (true);
		ResetSelection ();
	}
	/// <summary>
	/// Works like SwitchLeg, but for heads.
	/// </summary>
	private void SwitchHead(Statue from, Statue to) {
		StatueComponents aux = from.Head;
		from.Head = to.Head;
		to.Head = aux;
		DrawStatues (true);
		ResetSelection ();
	}
	/// <summary>
	/// Works like SwitchLeg, but for bodies.
	/// </summary>
	private void SwitchBody(Statue from, Statue to) {
		StatueComponents aux = from.Body;
		from.Body = to.Body;
		to.Body = aux;
		DrawStatues (true);
		ResetSelection ();
	}
	/// <summary>
	/// Works like SwitchLeg, but for arms.
	/// </summary>
	private void SwitchArm(Statue from, Statue to) {
		StatueComponents aux = from.Arm;
		from.Arm = to.Arm;
		to.Arm = aux;
		DrawStatues (true);
		ResetSelection ();
	}
	/// <summary>
	/// animated picks iTween motion instead of instant placement, for all four statues alike.
	/// </summary>
	private void DrawStatues(bool animated) {
		DrawStatue1 (animated);
		DrawStatue2 (animated);
		DrawStatue3 (animated);
		DrawStatue4 (animated);
	}
	/// <summary>
	/// Stacks a statue's parts upward from its anchor. The leg sits at the anchor's x and y, and
	/// each following part sits at the previous part's target plus the local position of that
	/// previous part's child named top. The order leg, body, arms, head matters because each target
	/// is built from the one before. Every part keeps its own z.
	/// </summary>
	private void DrawStatue(Statue statue, bool animated)
	{
		GameObject Anchor = GameObject.Find(statue.Name + "Anchor");
		
		GameObject L = GameObject.Find(statue.Leg.ToString());
		// The path "name/top" finds the child named top under the part object.
		GameObject L_top = GameObject.Find(statue.Leg.ToString() + "/top");
		float leftx = Anchor.transform.position.x;
		float lefty = Anchor.transform.position.y;
		float leftz = L.transform.position.z;
		if (!animated) {
			// Writing through the collider's transform moves the part itself, since a component
			// shares its GameObject's transform.
			L.GetComponent<Collider> ().transform.position = new Vector3 (leftx, lefty, leftz);
		} else {
			// Targets are computed from the anchor and the top offsets, not from where parts
			// currently are, so they stay correct while earlier parts are still moving.
			iTween.MoveTo (L, new Vector3 (leftx, lefty, leftz), 1);
		}			
		
		GameObject B = GameObject.Find(statue.Body.ToString());
		GameObject B_top = GameObject.Find(statue.Body.ToString() + "/top");
		// Example: an anchor at (2, 1) and a leg whose top child is at local (0, 0.5) put the body
		// at (2, 1.5).
		float bodyx = leftx + L_top.transform.localPosition.x;
		float bodyy = lefty + L_top.transform.localPosition.y;
		float bodyz = B.transform.position.z;
		if (!animated) {
			B.GetComponent<Collider> ().transform.position = new Vector3 (bodyx, bodyy, bodyz);
		} else {
			iTween.MoveTo (B, new Vector3 (bodyx, bodyy, bodyz), 1);
		}
		
		GameObject R = GameObject.Find(statue.Arm.ToString());
		GameObject R_top = GameObject.Find(statue.Arm.ToString() + "/top");
		float rightx = bodyx + B_top.transform.localPosition.x;
		float righty = bodyy + B_top.transform.localPosition.y;
		float rightz = R.transform.position.z;
		if (!animated) {
			R.GetComponent<Collider> ().transform.position = new Vector3 (rightx, righty, rightz);
		} else {
			iTween.MoveTo (R, new Vector3 (rightx, righty, rightz), 1);
		}

		// The head needs no top child, because nothing is stacked above it.
		GameObject H = GameObject.Find(statue.Head.ToString());
		float headx = rightx + R_top.transform.localPosition.x;
		float heady = righty + R_top.transform.localPosition.y;
		float headz = H.transform.position.z;
		if (!animated) {
			H.GetComponent<Collider> ().transform.position = new Vector3 (headx, heady, headz);
		} else {
			iTween.MoveTo (H, new Vector3 (headx, heady, headz), 1);
		}
	}
	
	/// <summary>
	/// Thin wrappers called by DrawStatues, one per statue field.
	/// </summary>
	private void DrawStatue1(bool animated) {
		DrawStatue (statue1, animated);
	}
	
	private void DrawStatue2(bool animated) {
		DrawStatue (statue2, animated);
	}
	
	private void DrawStatue3(bool animated) {
		DrawStatue (statue3, animated);
	}
	
	private void DrawStatue4(bool animated) {
		DrawStatue (statue4, animated);
	}
	
	/// <summary>
	/// Also serves to clear hover tints: all sixteen part buttons are painted white, removing any
	/// yellow, green, cyan or darkening.
	/// </summary>
	private void ResetSelection()
	{
		selected = StatueComponents.None;
		GameObject.Find("bt_Arms1").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Arms2").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Arms3").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Arms4").GetComponent<tk2dSprite>().color = Color.white;

		GameObject.Find("bt_Body1").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Body2").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Body3").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Body4").GetComponent<tk2dSprite>().color = Color.white;

		GameObject.Find("bt_Head1").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Head2").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Head3").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Head4").GetComponent<tk2dSprite>().color = Color.white;

		GameObject.Find("bt_Leg1").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Leg2").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Leg3").GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find("bt_Leg4").GetComponent<tk2dSprite>().color = Color.white;
	}
	
	private void CheckSuccesCondition()
	{
		CalculateWinCondition ();
		if (correctCombination) {
			// Reached at most once per game, since OnClick only calls CheckSuccesCondition while
			// correctCombination is false.
			LogicManager.MinigameSuccess ();
		}
	}
	
	/// <summary>
	/// A statue counts as correct when its four parts carry the same number, whatever that number
	/// is. Trim with a char array strips any of those characters from both ends: bt_Head3 trimmed
	/// of b, t, _, H, e, a, d leaves 3, and bt_Arms3, bt_Body3 and bt_Leg3 likewise leave 3.
	/// Debug.Log writes the head name on every call.
	/// </summary>
	private bool CalculateStatueWinCondition(Statue statue)
	{
		Debug.Log (statue.Head.ToString ());
		string statueCombination = statue.Head.ToString().Trim("bt_Head".ToCharArray());
		bool isWin = statue.Arm.ToString().Trim("bt_Arms".ToCharArray()) == statueCombination &&
			statue.Body.ToString().Trim("bt_Body".ToCharArray()) == statueCombination &&
				statue.Leg.ToString().Trim("bt_Leg".ToCharArray()) == statueCombination;
		return isWin;
	}
	
	/// <summary>
	/// The only writer of the four flags and correctCombination, so callers must run it before
	/// reading them.
	/// </summary>
	void CalculateWinCondition()
	{		
		statue1ok = CalculateStatueWinCondition (statue1);
		statue2ok = CalculateStatueWinCondition (statue2);
		statue3ok = CalculateStatueWinCondition (statue3);
		statue4ok = CalculateStatueWinCondition (statue4);
		correctCombination = statue1ok && statue2ok && statue3ok && statue4ok;
	}
	
	void OnDestroy()
	{
		// Detaches the same two handlers that Start attached.
		InputManager.Mouse0DownDetach (OnClick);
		InputManager.MouseOverDetach (OnOver);
	}
}

/// <summary>
/// Mutable record of one statue: its name, used for the anchor lookup, and the part of each kind it
/// currently holds. Swaps change these properties in place.
/// </summary>
public class Statue
{
	public Statue(string name, StatueComponents head, StatueComponents arm,
	              StatueComponents body, StatueComponents leg)
	{
		Name = name;
		Head = head;
		Arm = arm;
		Body = body;
		Leg = leg;
	}
	public StatueComponents Head {get; set;}
	public StatueComponents Arm {get; set;}
	public StatueComponents Body {get; set;}
	public StatueComponents Leg {get; set;}
	public String Name {get; set;}
}

/// <summary>
/// Each name is the name of the scene object of that part; None (0) means nothing is selected.
/// </summary>
public enum StatueComponents
{
	/// <summary>
	/// None only ever appears as a selection value; statues are filled from the part members alone.
	/// </summary>
	None,
	/// <summary>
	/// Each name ends in the part's digit, which CalculateStatueWinCondition reads. The code looks
	/// members up only by name or compares them for equality.
	/// </summary>
	bt_Head1, bt_Head2, bt_Head3, bt_Head4,
	bt_Arms1, bt_Arms2, bt_Arms3, bt_Arms4,
	bt_Body1, bt_Body2, bt_Body3, bt_Body4,
	bt_Leg1, bt_Leg2, bt_Leg3, bt_Leg4
}
