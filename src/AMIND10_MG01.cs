/*
 * Runs a 4×4 swap puzzle. Sixteen Slot objects are tied by name to scene objects slot1 … slot16,
 * and StartCombination places them in a fixed scrambled layout. A click selects a slot (tinted
 * green), and a click on a different slot swaps the two through SwitchSlots. DrawSlotToPosition
 * records each slot's grid cell and moves its object there. Every click then re-checks whether
 * every slot sits in its home cell and, if so, reports success to LogicManager. The input handlers
 * are attached in Start and detached in OnDestroy.
 */
using System;
using UnityEngine;

public class AMIND10_MG01 : MonoBehaviour 
{

	/// <summary>
	/// Once this is true, clicks are ignored and hover no longer greys slots.
	/// </summary>
	bool correctCombination;
	private Slot selected;
	/// <summary>
	/// Local-space distance between neighbouring grid cells, used by DrawSlotToPosition.
	/// </summary>
	private float offset = 0.356f;

	/// <summary>
	/// Index 0 is a "nothing selected" sentinel; indexes 1–16 match the Slots value with the same
	/// number.
	/// </summary>
	Slot[] slots = new Slot[17];

	void Start () 
	{
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		InputManager.Mouse0DownAttach(new InputManager.MouseButtonPressed(OnClick));
		InputManager.MouseOverAttach(new InputManager.MouseOver(OnOver));

		// The sentinel has no scene object, which is why OnClick skips recolouring when selected
		// is slots[0].
		slots[0] = new Slot(new Point(0,0), Slots.None, null);
		// Each constructor Point is the slot's home cell in row-major order: slot n sits at column
		// (n−1)%4, row (n−1)/4. StartCombination replaces all of these.
		slots[1] = new Slot(new Point(0,0), Slots.slot1, GameObject.Find("slot1"));
		slots[2] = new Slot(new Point(1,0),Slots.slot2, GameObject.Find("slot2"));
		slots[3] = new Slot(new Point(2,0),Slots.slot3, GameObject.Find("slot3"));
		slots[4] = new Slot(new Point(3,0),Slots.slot4, GameObject.Find("slot4"));
		slots[5] = new Slot(new Point(0,1),Slots.slot5, GameObject.Find("slot5"));
		slots[6] = new Slot(new Point(1,1),Slots.slot6, GameObject.Find("slot6"));
		slots[7] = new Slot(new Point(2,1),Slots.slot7, GameObject.Find("slot7"));
		slots[8] = new Slot(new Point(3,1),Slots.slot8, GameObject.Find("slot8"));
		slots[9] = new Slot(new Point(0,2),Slots.slot9, GameObject.Find("slot9"));
		slots[10] = new Slot(new Point(1,2),Slots.slot10, GameObject.Find("slot10"));
		slots[11] = new Slot(new Point(2,2),Slots.slot11, GameObject.Find("slot11"));
		slots[12] = new Slot(new Point(3,2),Slots.slot12, GameObject.Find("slot12"));
		slots[13] = new Slot(new Point(0,3),Slots.slot13, GameObject.Find("slot13"));
		slots[14] = new Slot(new Point(1,3),Slots.slot14, GameObject.Find("slot14"));
		slots[15] = new Slot(new Point(2,3),Slots.slot15, GameObject.Find("slot15"));
		slots[16] = new Slot(new Point(3,3),Slots.slot16, GameObject.Find("slot16"));
		
		selected = slots[0];
		
		StartCombination();
	}
	
	void OnDestroy()
	{
		InputManager.Mouse0DownDetach(new InputManager.MouseButtonPressed(OnClick));
		InputManager.MouseOverDetach(new InputManager.MouseOver(OnOver));
	}

	/// <summary>
	/// The starting layout is the same on every run. Each of the 16 cells receives exactly one
	/// slot; for example, slot6 starts at (0,0) instead of its home (1,1).
	/// </summary>
	void StartCombination()
	{
		DrawSlotToPosition(slots[6], new Point(0,0));
		DrawSlotToPosition(slots[13], new Point(1,0));
		DrawSlotToPosition(slots[12], new Point(2,0));
		DrawSlotToPosition(slots[2], new Point(3,0));
		
		DrawSlotToPosition(slots[4], new Point(0,1));
		DrawSlotToPosition(slots[14], new Point(1,1));
		DrawSlotToPosition(slots[1], new Point(2,1));
		DrawSlotToPosition(slots[11], new Point(3,1));

		DrawSlotToPosition(slots[15], new Point(0,2));
		DrawSlotToPosition(slots[16], new Point(1,2));
		DrawSlotToPosition(slots[10], new Point(2,2));
		DrawSlotToPosition(slots[9], new Point(3,2));

		DrawSlotToPosition(slots[3], new Point(0,3));
		DrawSlotToPosition(slots[5], new Point(1,3));
		DrawSlotToPosition(slots[8], new Point(2,3));
		DrawSlotToPosition(slots[7], new Point(3,3));
	}

	/// <summary>
	/// Leaving a slot turns it white and hovering one turns it grey, except for the selected slot,
	/// which keeps its green. The match uses the enum name, so scene object names must equal it
	/// exactly; with nothing selected the name compared is "None".
	/// </summary>
	public void OnOver(MouseOverArgs e)
	{
		
		if (e.prev_over_obj != null && e.prev_over_obj.name.StartsWith("slot")&& (!e.prev_over_obj.name.Equals(selected.ToString())) ) 
		{
			e.prev_over_obj.GetComponent<tk2dSprite>().color = Color.white;
		}
		if (e.new_over_obj != null && e.new_over_obj.name.StartsWith("slot") && correctCombination == false&& (!e.new_over_obj.name.Equals(selected.ToString())) ) 
		{
			e.new_over_obj.GetComponent<tk2dSprite>().color = Color.grey;
		}
	}

	public void OnClick(InputEventArgs e)
	{
		if (e.hit_obj != null && correctCombination == false ) 
		{
			audio.Play();
			// Clears the previous selection's green before handling the new click.
			if(selected != slots[0])
				GameObject.Find(selected.ToString()).GetComponent<tk2dSprite>().color = Color.white;
			if (e.hit_obj.name.StartsWith("slot")) 
			{
				// The clicked slot turns green; on a swap, SwitchSlots turns both slots back to
				// white straight after.
				e.hit_obj.GetComponent<tk2dSprite>().color = Color.green;
			}

			// Clicking the already selected slot deselects it.
			if (e.hit_obj.name.Equals(selected.ToString()))
			{
				GameObject.Find(selected.ToString()).GetComponent<tk2dSprite>().color = Color.white;
				selected = slots[0];
			}
			else
			switch(e.hit_obj.name)
			{
				
				// Every case follows one pattern: with no selection the clicked slot becomes
				// selected, otherwise it swaps with the selected slot.
				case "slot1":
					if(selected == slots[0])
					{
						selected = slots[1];
					}
					else
					{
						SwitchSlots(selected, slots[1]);
					}
					break;
				case "slot2":
					if(selected == slots[0])
					{
						selected = slots[2];
					}
					else
					{
						SwitchSlots(selected, slots[2]);
					}
					break;
				case "slot3":
					if(selected == slots[0])
					{
						selected = slots[3];
					}
					else
					{
						SwitchSlots(selected, slots[3]);
					}
					break;
				case "slot4":
					if(selected == slots[0])
					{
						selected = slots[4];
					}
					else
					{
						SwitchSlots(selected, slots[4]);
					}
					break;
				case "slot5":
					if(selected == slots[0])
					{
						selected = slots[5];
					}
					else
					{
						SwitchSlots(selected, slots[5]);
					}
					break;
				case "slot6":
					if(selected == slots[0])
					{
						selected = slots[6];
					}
					else
					{
						SwitchSlots(selected, slots[6]);
					}
					break;
				case "slot7":
					if(selected == slots[0])
					{
						selected = slots[7];
					}
					else
					{
						SwitchSlots(selected, slots[7]);
					}
					break;
				case "slot8":
					if(selected == slots[0])
					{
						selected = slots[8];
					}
					else
					{
						SwitchSlots(selected, slots[8]);
					}
					break;
				case "slot9":
					if(selected == slots[0])
					{
						selected = slots[9];
					}
					else
					{
						SwitchSlots(selected, slots[9]);
					}
					break;
				case "slot10":
					if(selected == slots[0])
					{
						selected = slots[10];
					}
					else
					{
						SwitchSlots(selected, slots[10]);
					}
					break;
				case "slot11":
					if(selected == slots[0])
					{
						selected = slots[11];
					}
					else
					{
						SwitchSlots(selected, slots[11]);
					}
					break;
				case "slot12":
					if(selected == slots[0])
					{
						selected = slots[12];
					}
					else
					{
						SwitchSlots(selected, slots[12]);
					}
					break;
				case "slot13":
					if(selected == slots[0])
					{
						selected = slots[13];
					}
					else
					{
						SwitchSlots(selected, slots[13]);
					}
					break;
				case "slot14":
					if(selected == slots[0])
					{
						selected = slots[14];
					}
					else
					{
						SwitchSlots(selected, slots[14]);
					}
					break;
				case "slot15":
					if(selected == slots[0])
					{
						selected = slots[15];
					}
					else
					{
						SwitchSlots(selected, slots[15]);
					}
					break;
				case "slot16":
					if(selected == slots[0])
					{
						selected = slots[16];
					}
					else
					{
						SwitchSlots(selected, slots[16]);
					}
					break;
				// Clicking any other object on the MG layer clears the selection; its green was
				// already removed above.
				default:
					selected = slots[0];
					break;
			}	

		}

		// This runs on every click, including clicks that hit nothing or come after the puzzle is
		// solved.
		CheckSuccesCondition();

	}
	
	/// <summary>
	/// Both slots are reset to white and the selection is cleared before the swap.
	/// </summary>
	void SwitchSlots(Slot slot1, Slot slot2)
	{
		GameObject.Find(slot1.ToString()).GetComponent<tk2dSprite>().color = Color.white;
		GameObject.Find(slot2.ToString()).GetComponent<tk2dSprite>().color = Color.white;
		selected = slots[0];
		// Both positions are read before either draw, because the first DrawSlotToPosition
		// overwrites slot1.Position, which slot2 still needs.
		var slot2Position = slot2.Position;
		var slot1Position = slot1.Position;
		DrawSlotToPosition(slot1, slot2Position);
		DrawSlotToPosition(slot2, slot1Position);
	}
	
	/// <summary>
	/// The object's local position is ((offset.X + col) × 0.356, (offset.Y − row) × 0.356). For
	/// slot6, offset (−1,1): at home (1,1) this gives (0,0), and at (0,0) it gives (−0.356, 0.356).
	/// Any slot at its home cell lands at the local origin.
	/// </summary>
	void DrawSlotToPosition(Slot slot, Point to)
	{
		// This local offset shadows the spacing field, which is read below through this.offset.
		var offset = slot.GetPosition1Offset();
		slot.Position = to;
		
		slot.AssociatedGameObject.transform.localPosition = new Vector3((offset.X+to.X)*this.offset, (offset.Y-to.Y)*this.offset, 0f);
	}

	void CheckSuccesCondition()
	{
		CalculateWinCondition();
		if (correctCombination == true ) 
		{
			LogicManager.MinigameSuccess();
		}
	}

	/// <summary>
	/// Solved means slot n is at its home cell ((n−1)%4, (n−1)/4) for all sixteen slots, matching
	/// the Points given in Start.
	/// </summary>
	void CalculateWinCondition()
	{
		correctCombination = (slots[1].Position.X == 0 && slots[1].Position.Y == 0 &&
		                      slots[2].Position.X == 1 && slots[2].Position.Y == 0 &&
		                      slots[3].Position.X == 2 && slots[3].Position.Y == 0 &&
		                      slots[4].Position.X == 3 && slots[4].Position.Y == 0 &&
		                      slots[5].Position.X == 0 && slots[5].Position.Y == 1 &&
		                      slots[6].Position.X == 1 && slots[6].Position.Y == 1 &&
		                      slots[7].Position.X == 2 && slots[7].Position.Y == 1 &&
		                      slots[8].Position.X == 3 && slots[8].Position.Y == 1 &&
		                      slots[9].Position.X == 0 && slots[9].Position.Y == 2 &&
		                      slots[10].Position.X == 1 && slots[10].Position.Y == 2 &&
		                      slots[11].Position.X == 2 && slots[11].Position.Y == 2 &&
		                      slots[12].Position.X == 3 && slots[12].Position.Y == 2 &&
		                      slots[13].Position.X == 0 && slots[13].Position.Y == 3 &&
		                      slots[14].Position.X == 1 && slots[14].Position.Y == 3 &&
		                      slots[15].Position.X == 2 && slots[15].Position.Y == 3 &&
		                      slots[16].Position.X == 3 && slots[16].Position.Y == 3);
	}
}

/// <summary>
/// ToString of these values is what OnClick, OnOver and SwitchSlots compare with or look up as
/// scene object names; None belongs to the sentinel slot.
/// </summary>
public enum Slots
{
	None,
	slot1,
	slot2,
	slot3,
	slot4,
	slot5,
	slot6,
	slot7,
	slot8,
	slot9,
	slot10,
	slot11,
	slot12,
	slot13,
	slot14,
	slot15,
	slot16
}

/// <summary>
/// A mutable reference type, but the shown code only ever replaces a slot's Position; it never
/// changes X or Y in place.
/// </summary>
public class Point
{
	public Point(int x, int y)
	{
		this.X = x;
		this.Y = y;
	}
	public int X {get;set;}
	public int Y { get; set; }
}

public class Slot
{
	public Slot(Point position, Slots slotValue, GameObject associated)
	{
		Position = position;
		SlotValue = slotValue;
		AssociatedGameObject = associated;
	}

	public Point Position { get; set; }
	public Slots SlotValue {get;set;}
	public GameObject AssociatedGameObject { get; set; }

	public override string ToString()
	{
		return SlotValue.ToString();
	}

	/// <summary>
	/// Returns the home cell as (−col, row). Adding it in DrawSlotToPosition cancels the home cell,
	/// so placement depends only on the distance from home. None falls to (0,0).
	/// </summary>
	public Point GetPosition1Offset()
	{
		switch (SlotValue)
		{
			case Slots.slot1:
				return new Point(0, 0);
			case Slots.slot2:
				return new Point(-1, 0);
			case Slots.slot3:
				return new Point(-2, 0);
			case Slots.slot4:
				return new Point(-3, 0);
			case Slots.slot5:
				return new Point(0, 1); 
			case Slots.slot6:
				return new Point(-1, 1);
			case Slots.slot7:
				return new Point(-2, 1);
			case Slots.slot8:
				return new Point(-3, 1);
			case Slots.slot9:
				return new Point(0, 2);
			case Slots.slot10:
				return new Point(-1, 2);
			case Slots.slot11:
				return new Point(-2, 2);
			case Slots.slot12:
				return new Point(-3, 2);
			case Slots.slot13:
				return new Point(0, 3);
			case Slots.slot14:
				return new Point(-1, 3);
			case Slots.slot15:
				return new Point(-2, 3);
			case Slots.slot16:
				return new Point(-3, 3);
			default:
				return new Point(0, 0);
		}
	}


	/// <summary>
	/// The sign-flipped counterpart of GetPosition1Offset: it returns the home cell as (col, −row).
	/// </summary>
	public Point GetDrawPositionOffset()
	{
		switch (SlotValue)
		{
			case Slots.slot1:
				return new Point(0, 0);
			case Slots.slot2:
				return new Point(1, 0);
			case Slots.slot3:
				return new Point(2, 0);
			case Slots.slot4:
				return new Point(3, 0);
			case Slots.slot5:
				return new Point(0, -1);
			case Slots.slot6:
				return new Point(1, -1);
			case Slots.slot7:
				return new Point(2, -1);
			case Slots.slot8:
				return new Point(3, -1);
			case Slots.slot9:
				return new Point(0, -2);
			case Slots.slot10:
				return new Point(1, -2);
			case Slots.slot11:
				return new Point(2, -2);
			case Slots.slot12:
				return new Point(3, -2);
			case Slots.slot13:
				return new Point(0, -3);
			case Slots.slot14:
				return new Point(1, -3);
			case Slots.slot15:
				return new Point(2, -3);
			case Slots.slot16:
				return new Point(3, -3);
			default:
				return new Point(0, 0);
		}
	}
}
