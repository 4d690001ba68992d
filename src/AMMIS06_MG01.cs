/*
 * Runs a lighter minigame: a zippo sprite follows the cursor, and the player must keep its flame
 * lit while either clicking five goal objects in order or holding the cursor on the goal object.
 * The flame starts lit, and a timed Invoke puts it out after five seconds. Clicks try to relight
 * it through a strike step and then a delayed coin flip. The shared acceso flag gates both the
 * click sequence and the hover timer, and the success flag makes LogicManager.MinigameSuccess fire
 * only once, whichever path finishes first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AMMIS06_MG01 : MonoBehaviour
{
	public GameObject zippo;
	/// <summary>
	/// Found by name in Start; Update pins the zippo 0.05 units left of and below it each frame,
	/// keeping the zippo's own z.
	/// </summary>
	private GameObject mouseCursor;
	public GameObject goal;
	public List<GameObject> GoalsList;
	public List<GameObject> PasswordList;
	public ParticleSystem smoke;
	public ParticleSystem fire;
	public ParticleSystem fireDust;
	public ParticleSystem scintille;

	/// <summary>
	/// Seconds the cursor has stayed continuously over goal with the flame lit; any frame that
	/// breaks either condition resets it to zero.
	/// </summary>
	private float goaltimer = 0f;
	private bool success;
	/// <summary>
	/// Index into GoalsList and PasswordList of the next goal to click; it runs from 0 to 5, and 5
	/// means every goal is done.
	/// </summary>
	private int currentGoal = 0;

	/// <summary>
	/// True while the flame burns; it starts true, so the first five seconds are lit.
	/// </summary>
	private bool acceso = true;
	
	public void Start(){
		mouseCursor = GameObject.Find ("Cursor");
		InputManager.currentLayer.value = LayerMask.NameToLayer("MG");
		InputManager.Mouse0DownAttach(new InputManager.MouseButtonPressed(this.OnClick));
		InputManager.MouseOverAttach(new InputManager.MouseOver(this.OnOver));

		// Only the first extinguish is scheduled here; later ones are scheduled by
		// AccendiAccendinoDelayed each time a relight succeeds.
		Invoke("SpegniAccendino", 5f);

		// abilito monologo
		LogicManager.InstanceLogicManager().UnlockLogic("AMMIS06_ML06");
		LogicManager.currentActiveMonologue = LogicManager.FindLeInLogic( "AMMIS06_ML06" );
		GameObject.Find("LogicManager").GetComponent<LogicManager>().LoadMonologueNonStatic();

		// imposto camera bloom
		Bloom bloom = Camera.main.GetComponent<Bloom>();
		bloom.lensflareMode = Bloom.LensFlareStyle.Combined;
		bloom.bloomThreshhold = 0.25f;
		bloom.lensflareThreshhold = 0.1f;
		bloom.bloomIntensity = 0.5f;
		bloom.lensflareIntensity = 0.5f;
	}

	public void Update(){
		zippo.transform.position = new Vector3(mouseCursor.transform.position.x - 0.05f, mouseCursor.transform.position.y - 0.05f, zippo.transform.position.z);

		if(!success){
			if(acceso && InputManager.lastObjHit == goal){
				goaltimer += Time.deltaTime;
			} else {
				goaltimer = 0f;
			}
			// At 60 frames per second the flame must stay lit with the cursor on goal for about
			// 169 consecutive frames (2.8 / 0.0167).
			if(goaltimer > 2.8){
				success = true;
				Ariel.Play ("menuWindowOpen_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
				CancelInvoke("AccendiAccendino");
				LogicManager.MinigameSuccess();
			}
		}
	}

	void OnDestroy(){
		InputManager.Mouse0DownDetach(new InputManager.MouseButtonPressed(this.OnClick));
		InputManager.MouseOverDetach(new InputManager.MouseOver(this.OnOver));
		CancelInvoke("AccendiAccendino");
	}

	/// <summary>
	/// Puts the flame out: clearing acceso stops the hover timer and blocks goal clicks, and the
	/// flame particles and light are switched off.
	/// </summary>
	private void SpegniAccendino(){
		this.acceso = false;
		smoke.Stop ();
		fire.Stop ();
		fireDust.Stop ();
		GameObject.Find ("zippo_light").light.enabled = false;
	}
	/// <summary>
	/// First step of a relight attempt, run on every click: it does nothing while lit; otherwise it
	/// plays the strike sound, turns the light on, emits 50 sparks and resolves the attempt 0.25
	/// seconds later.
	/// </summary>
	private void AccendiAccendino(){
		if (this.acceso)
						return;
				
		Ariel.Play ("zippo_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		GameObject.Find ("zippo_light").light.enabled = true;

		this.scintille.Emit (50);
		Invoke ("AccendiAccendinoDelayed", 0.25f);
	}
	private void AccendiAccendinoDelayed(){
		if (this.acceso)
			return;

		// Integer Random.Range excludes its maximum, so this picks 0 or 1 and a strike lights the
		// flame half the time; a failed strike switches the light back off.
		if (UnityEngine.Random.Range (0, 2) == 0) {
			CancelInvoke ("AccendiAccendinoDelayed");
			this.acceso = true;
			smoke.Play ();
			fire.Play ();
			fireDust.Play ();
			Ariel.Play ("triggerFireOn_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
			// Integer Range gives 4 to 7 whole seconds until the flame goes out again.
			Invoke ("SpegniAccendino", UnityEngine.Random.Range (4, 8));
			GameObject.Find ("zippo_light").light.enabled = true;
		} else {
			GameObject.Find ("zippo_light").light.enabled = false;
		}
	}
	
	/// <summary>
	/// A click both tries to relight and, only if the flame was already lit, checks the goal;
	/// because the relight resolves 0.25 seconds later, the click that strikes the flame never
	/// counts as a goal hit.
	/// </summary>
	private void OnClick(InputEventArgs e){
		AccendiAccendino ();
		if (!this.acceso)
			return;

		// Each branch accepts only the object at the current index, so goals must be hit in list
		// order; a hit fades in the matching password entry, starts its particles, advances the
		// index and shows the PSW child of the next goal.
		if(currentGoal == 0 && e.hit_obj == GoalsList[currentGoal]){
			PasswordList[currentGoal].GetComponent<FadeObject>().FadeIn(1f);
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().enableEmission = true;
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().Play();
			currentGoal++;
			GoalsList[currentGoal].transform.Find("PSW").renderer.enabled = true;
			Ariel.Play ("loginOk_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		} else if(currentGoal == 1 && e.hit_obj == GoalsList[currentGoal]){
			PasswordList[currentGoal].GetComponent<FadeObject>().FadeIn(1f);
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().enableEmission = true;
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().Play();
			currentGoal++;
			GoalsList[currentGoal].transform.Find("PSW").renderer.enabled = true;
			Ariel.Play ("loginOk_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		} else if(currentGoal == 2 && e.hit_obj == GoalsList[currentGoal]){
			PasswordList[currentGoal].GetComponent<FadeObject>().FadeIn(1f);
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().enableEmission = true;
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().Play();
			currentGoal++;
			GoalsList[currentGoal].transform.Find("PSW").renderer.enabled = true;
			Ariel.Play ("loginOk_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		} else if(currentGoal == 3 && e.hit_obj == GoalsList[currentGoal]){
			PasswordList[currentGoal].GetComponent<FadeObject>().FadeIn(1f);
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().enableEmission = true;
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().Play();
			currentGoal++;
			GoalsList[currentGoal].transform.Find("PSW").renderer.enabled = true;
			Ariel.Play ("loginOk_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		} else if(currentGoal == 4 && e.hit_obj == GoalsList[currentGoal]){
			PasswordList[currentGoal].GetComponent<FadeObject>().FadeIn(1f);
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().enableEmission = true;
			PasswordList[currentGoal].GetComponentInChildren<ParticleSystem>().Play();
			currentGoal++;
			Ariel.Play ("loginOk_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
		}

		// The success flag, shared with the hover path in Update, reports success once.
		if(currentGoal == 5 && !success){
			success = true;
			LogicManager.MinigameSuccess();
		}
	}
	
	// called when user mouse is over an object
	private void OnOver(MouseOverArgs e){
	}
}
