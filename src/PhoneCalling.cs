using UnityEngine;

public class PhoneCalling : MonoBehaviour
{
		bool ringing = true;
		// Use this for initialization
		void Start ()
		{
				// Shakes the object every 1.5 s until any left click stops it.
				Invoke ("Vibra", 1.5f);	
		}
	
		public void Vibra ()
		{
			if(ringing)
			{
				iTween.PunchRotation (gameObject, new Vector3 (6.0f, 6.0f, 6.0f), 0.75f);
				Invoke ("Vibra", 1.5f);
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
				if (Input.GetMouseButtonDown (0)) {
						// Any left click anywhere stops the ringing, not just a click on the
						// phone.
						ringing = false;
						audio.Stop ();
				}
		}
	
}
