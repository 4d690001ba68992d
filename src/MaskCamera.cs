/*
 * Base mask switch whose enable and disable do nothing here.
 */
using UnityEngine;

public class MaskCamera : MonoBehaviour
{
		
		// Use this for initialization
		void Start ()
		{
				
		}
		
		public virtual void EnableMask ()
		{
				
		}
		
		public virtual void DisableMask ()
		{
		
		}
}
