/*
 * Drives a minigame's control panel: a skip button that fades in over a countdown based on
 * difficulty, plus info, reset and quit buttons. Start sets the countdown and records its start
 * time. Update redraws the seconds left and unlocks skipping when they run out. OnClick is
 * attached to InputManager while the window is enabled and routes each press by the object that
 * was hit.
 */
using UnityEngine;

public class MinigameWindow : MonoBehaviour
{
		public GameObject skipButton;
		public GameObject infoButton;
		public GameObject resetButton;
		public GameObject quitButton;
		public GameObject infoWindow;
		
		
		tk2dSprite skipSprite;
		
		public bool notSkippable;
		public bool notResettable;
		public bool canSkip;
		
		GameObject skipParticleInstance;
		GameObject instructionParticleTemplate;
		GameObject instructionParticleInstance;
		
		TextMesh skipText;
		float skipTimer;
		int secondsLeft;
		float startingTime;
		
		// Use this for initialization
		void Start ()
		{
				if (HOEngine.difficulty == Difficulty.EASY) {
						// The value is multiplied by 60 and then compared with elapsed Time.time,
						// so skipTimer is in seconds. For a difficulty outside these three cases
						// it stays 0, and skipping unlocks on the first Update.
						skipTimer = HOEngine.SKIPTIMER_EASY * 60.0f;
				} else if (HOEngine.difficulty == Difficulty.NORMAL) {
						skipTimer = HOEngine.SKIPTIMER_NORMAL * 60.0f;
				} else if (HOEngine.difficulty == Difficulty.HARD) {
						skipTimer = HOEngine.SKIPTIMER_HARD * 60.0f;
				}
				skipText = GameObject.Find ("SKIP_text").GetComponent<TextMesh> ();
				skipText.text = "Skip "+skipTimer;
				
				GameObject.Find ("INFO_text").GetComponent<TextMesh> ().text = TranslationManager.GetTranslatedInterfaceName ("INFO_text");
				
				skipParticleInstance = Resources.Load ("Prefabs/Particles/SkipParticle") as GameObject;
				instructionParticleTemplate = Resources.Load ("Prefabs/GUI/WINDOW_INSTRUCTION") as GameObject;

				startingTime = Time.time;
				
				skipSprite = skipButton.GetComponent<tk2dSprite> ();
				skipSprite.color = new Color (1, 1, 1, 0);
				
				// While notSkippable is set, Update skips the countdown entirely until
				// EnableSkipButton clears the flag and restarts the clock.
				if (notSkippable) {
						skipText.text = "9999";	
						
				}  
		}
		
		public void EnableSkipButton ()
		{
				notSkippable = false;
				skipText = GameObject.Find ("SKIP_text").GetComponent<TextMesh> ();
				skipText.text = TranslationManager.GetTranslatedInterfaceName ("SKIP_text")+" " + skipTimer;
				startingTime = Time.time;
		}
		
		
		// Update is called once per frame
		void Update ()
		{
				if (!notSkippable && !canSkip) {
						// Truncated to whole seconds: with skipTimer 120 and 30.4 s elapsed, 89.6
						// becomes 89, and the alpha is 1 - 89/120, about 0.26.
						secondsLeft =(int)(skipTimer + (startingTime - Time.time));
						if (secondsLeft > 0) {
								skipText.text = TranslationManager.GetTranslatedInterfaceName ("SKIP_text")+" " + secondsLeft;
								skipSprite.color = new Color (1, 1, 1, 1 - secondsLeft / skipTimer);
						} else {
								skipSprite.color = Color.white;
								// Runs only once, because canSkip is set below and gates the whole
								// block. The particle is placed 0.5 in front of the center of the
								// button's collider and parented to the button.
								skipParticleInstance = Instantiate (skipParticleInstance, new Vector3 (skipButton.collider.bounds.center.x, skipButton.collider.bounds.center.y, skipButton.collider.bounds.center.z - 0.5f), new Quaternion (0, 0, 0, 0)) as GameObject;
								skipParticleInstance.transform.parent = skipButton.transform;
								skipText.text = TranslationManager.GetTranslatedInterfaceName ("SKIP_text");
								canSkip = true;
						}
				}
		}
		
		void OnClick (InputEventArgs e)
		{	
				if (e.hit_obj == skipButton) {
						if (!notSkippable && canSkip)
								LogicManager.MinigameSuccess ();	
				} else if (e.hit_obj == infoButton) {
						// Opens the instruction window only if none is open at the moment.
						if (instructionParticleInstance == null)
								instructionParticleInstance = Instantiate (instructionParticleTemplate, new Vector3 (0, 1, -15), new Quaternion (0, 0, 0, 0)) as GameObject;	
				} else if (e.hit_obj == resetButton) {
						if (!notResettable)
								Interface._instance.ResetMinigame ();	
				} else if (e.hit_obj == quitButton) {
						GameObject.Find ("_GUI").GetComponent<Interface> ().CloseMinigame ();
				}
		}
		
		void OnOver (MouseOverArgs e)
		{
		}
		
		public void OnEnable ()
		{
				InputManager.Mouse0DownAttach (new InputManager.MouseButtonPressed (OnClick));
				
				InputManager.MouseOverAttach (new InputManager.MouseOver (OnOver));
		}
		
		public void OnDisable ()
		{
				InputManager.Mouse0DownDetach (new InputManager.MouseButtonPressed (OnClick));
				
				InputManager.MouseOverDetach (new InputManager.MouseOver (OnOver));
		}
}
