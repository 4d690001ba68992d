/*
 * When enabled with onAndroid set, assigns newMaterial to the renderer of every object in
 * GoToSwitch.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchShaderOnMobile : MonoBehaviour
{
		public List<GameObject> GoToSwitch;
		
		public Material newMaterial;
		
		public bool onIos = true;
		public bool onAndroid = true;
		
		void OnEnable ()
		{
				if (!onAndroid)
						return;
				foreach (GameObject go in GoToSwitch) {
						go.renderer.material = newMaterial;
				}
		}
}
