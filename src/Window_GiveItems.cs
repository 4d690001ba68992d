/*
 * Shows items handed to the player one at a time. Each left click gives the shown item to
 * Interface, drops it from the list and shows the next one. Once the list is empty, the window
 * ends itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_GiveItems : MonoBehaviour
{
	public GameObject item_template;
	public GameObject currentItemInstance;

	List<string> ItemsToGive;
	bool isStarted;	

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void GiveItems (List<string> itemsToGive){
		if (itemsToGive.Count > 0) {
			this.ItemsToGive = itemsToGive;
			isStarted = true;
			currentItemInstance = Instantiate (item_template) as GameObject;
			currentItemInstance.GetComponent<tk2dSprite>().SetSprite(ItemsToGive[0]);
			GameObject.Find("GiveItem_text").GetComponent<TextMesh>().text = TranslationManager.GetTranslatedName(LogicManager.FindItemInLogic(ItemsToGive[0]).id);
		} else {
			EndGiveItems();
		}

	}
	
	public void EndGiveItems () {
		if (InputManager._instance.zoomInstance != null) {
			Destroy (InputManager._instance.zoomInstance );
		}
		LogicManager.InstanceLogicManager().CheckLogic();
		Destroy (this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isStarted) {
			if (Input.GetMouseButtonDown (0)) {
				DestroyImmediate(currentItemInstance);
				Interface._instance.GiveItem(ItemsToGive[0]);
				ItemsToGive.RemoveAt(0);
				// For a list of a and b, the first click gives a and shows b; the second click
				// gives b, finds the list empty and ends the window.
				GiveItems(ItemsToGive);
		        Ariel.Play ("oggettoInventario_sfx", Ariel.SoundType.SFX, "OneshotSound",false,true);
			}
		}
	}
}
