/*
 * Switches a room to a darkened look when executed. Six monitors get alternate sprites, lens
 * flares under root are disabled, and every renderer under the background and object roots gets
 * newShader. The logic manager is then told the area trigger is done. Renderers and flares are
 * gathered once in Awake.
 */
using UnityEngine;

public class Trigger_AM_AMMIS06_spegniluci : Trigger_AM {
	
	public GameObject root;
	
	public GameObject rootBg;	
	public GameObject rootHo;
	
	public tk2dSprite monitor1;
	public tk2dSprite monitor2;
	public tk2dSprite monitor3;
	public tk2dSprite monitor4;
	public tk2dSprite monitor5;
	public tk2dSprite monitor6;
	
	public Shader newShader;
	
	private LensFlare[] roomLens;
	private Renderer[] roomShaders;
	private Renderer[] roomShaders2;

	void Awake () {
		
		// get ref to logicManager
		LOGIC_MANAGER = LogicManager.InstanceLogicManager();
		
		// Collected once, so objects added under these roots later are not changed; root is
		// optional, and without it roomLens stays null.
		roomShaders = rootBg.GetComponentsInChildren<Renderer>();
		roomShaders2 = rootHo.GetComponentsInChildren<Renderer>();
		
		
		if(root != null)
			roomLens = root.GetComponentsInChildren<LensFlare>();
	}
	

	void Update () {}
	

	public override void Execute()
	{
		Debug.Log("Spegni luci start");
		
		monitor1.SetSprite("AMMIS06_ITEM01b") ;
		monitor2.SetSprite("AMMIS06_ITEM02b") ;
		monitor3.SetSprite("AMMIS06_ITEM03b") ;
		monitor4.SetSprite("AMMIS06_ITEM04b") ;
		monitor5.SetSprite("AMMIS06_ITEM05b") ;
		monitor6.SetSprite("AMMIS06_ITEM08b") ;
		
		if(roomLens != null) {
			foreach(LensFlare l in roomLens) {
				if(l != null)
					l.enabled = false;
			}
		}
		
		foreach(Renderer r in roomShaders) {
			if(r != null)
				r.material.shader = newShader;
		}
		
		foreach(Renderer r in roomShaders2) {
			if(r != null)
				r.material.shader = newShader;
		}
		
		
		Debug.Log("Spegni luci end");
		LOGIC_MANAGER.Trigger_AM_Done();
	} 
	
	public virtual void OnTrigger_AM_Click(InputEventArgs e)	
	{
	}
}
