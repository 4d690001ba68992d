/*
 * Lights a room step by step after Execute: every two seconds Update fades in the next light from
 * LightList through an iTween value tween and activates candles, and when the last light is
 * reached it plays a short monitor animation and ends the action. Start hides the candles and sets
 * the camera bloom and lens-flare values that the light steps then shift. OnGameContinue jumps
 * straight to the finished state: monitor hidden, all candles active, main light faded up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AMTAN_AC01 : Action {
	
	bool isStarted = false;
	/// <summary>
	/// Starts at -1 because Update increments before use, so the first tick lights index 0.
	/// </summary>
	int idxLight=-1;
	public List<Light> LightList;
	public List<GameObject> CandleList;
	public tk2dSprite schermo;
	int idxCandle;
	float _timerGoal = 2;
	float _timer;
	bool stop = false;
	BloomAndLensFlares bloomy;
	
	public override void Execute()
	{
		base.Execute();
		isStarted=true;
		_timer = Time.time;
		
	}
	// Use this for initialization
	void Start () {
		_timer = Time.time;
		
		foreach (GameObject candle in CandleList)
		{
			candle.SetActive(false);
		}
		
		
		bloomy = Camera.main.GetComponent<BloomAndLensFlares>();
		//setto i parametri del bloom
		bloomy.lensflares = true;
		bloomy.lensflareMode = LensflareStyle34.Combined;
		bloomy.bloomThreshhold = 0.1f;
		bloomy.lensflareThreshhold = 0.01f;
		bloomy.bloomIntensity = 1.0f;
		bloomy.lensflareIntensity = 2.0f;
	}
	
	/// <summary>
	/// Seven frames 0.1 s apart, then the screen sprite is hidden and the action ends about 0.7 s
	/// after the last light tick.
	/// </summary>
	IEnumerator DelayedPlayMonitor(){
		schermo.spriteId = schermo.GetSpriteIdByName("Tana_schermiframe_0");
		yield return new WaitForSeconds(0.1f);
		schermo.spriteId = schermo.GetSpriteIdByName("Tana_schermiframe_1");
		yield return new WaitForSeconds(0.1f);
		schermo.spriteId = schermo.GetSpriteIdByName("Tana_schermiframe_2");
		yield return new WaitForSeconds(0.1f);
		schermo.spriteId = schermo.GetSpriteIdByName("Tana_schermiframe_3");
		yield return new WaitForSeconds(0.1f);
		schermo.spriteId = schermo.GetSpriteIdByName("Tana_schermiframe_4");
		yield return new WaitForSeconds(0.1f);
		schermo.spriteId = schermo.GetSpriteIdByName("Tana_schermiframe_5");
		yield return new WaitForSeconds(0.1f);
		schermo.spriteId = schermo.GetSpriteIdByName("Tana_schermiframe_6");
		yield return new WaitForSeconds(0.1f);
		schermo.renderer.enabled =false;
		EndAction();
	}
	
	// Update is called once per frame
	void Update () {
		if(!isStarted)
			return;
		
		// Ticks every _timerGoal seconds while idxLight < Count; with six lights the ticks light
		// indices 0 to 5, and one more tick raises idxLight to 6, which OnPlaylightStep's guard
		// ignores.
		if (idxLight<LightList.Count && Time.time-_timer>=_timerGoal){
			idxLight++;
			
			PlayLight();
			if(idxCandle<CandleList.Count)
			{
				Ariel.Play("triggerFireOn_sfx", Ariel.SoundType.SFX, "OneshotSound", false, true);
				// The first two ticks activate candles 0 and 1; the third activates 2 and then,
				// through the chained checks, 3, 4 and 5 at once, so CandleList needs at least six
				// entries.
				CandleList[idxCandle++].SetActive(true);
				if(idxCandle==3)
					CandleList[idxCandle++].SetActive(true);
				if(idxCandle==4)
					CandleList[idxCandle++].SetActive(true);
				if(idxCandle==5)
					CandleList[idxCandle++].SetActive(true);
				
		
			}
			_timer=Time.time;
			
			// Reached on the tick that lights the last index; stop keeps the monitor from starting
			// twice.
			if (idxLight==LightList.Count-1 && !stop)
			{
				PlayMonitor();
				stop=true;
			}

		}
	}
	
	
	void PlayMonitor(){
		StartCoroutine("DelayedPlayMonitor");
	}
	
	void PlayLight(){
		// Tweens 0 to 1 over 1 s; the penultimate light instead gets 1.8 s with a bouncing ease.
		Hashtable hashy = iTween.Hash("from", 0f, "to", 1f, "time", 1f, "onupdate", "OnPlaylightStep", "easetype", iTween.EaseType.linear, "oncomplete", "OnPlaylightComplete");
		if (idxLight==LightList.Count-2) {// il penultimo cammellia
			hashy = iTween.Hash("from", 0f, "to", 1f, "time", 1.8f, "onupdate", "OnPlaylightStep", "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnPlaylightComplete");

		}

		iTween.ValueTo(this.gameObject, hashy);
		Debug.Log("PlayLight");
	}
	
	void PlayAllLight(){
		Hashtable hashy = iTween.Hash("from", 0.1f, "to", 0.5f, "time", 1, "onupdate", "OnPlayAllLightStep", "easetype", iTween.EaseType.linear);
		iTween.ValueTo(this.gameObject, hashy);
		
		foreach (Light light in LightList){
			light.intensity =0;		
		}
		
		Debug.Log("PlayAllLight");
	}
	
	public void OnPlaylightComplete(){
		
	}
	
	public void OnPlaylightStep(float fValue){
		if (idxLight<LightList.Count){

			if(idxLight<LightList.Count-2){
				LightList[idxLight].intensity=fValue;
			}

			if (idxLight>=LightList.Count-2){ //penultimo e ultimo cammellia o reo pulitore
				LightList[idxLight].intensity=fValue;
				
				
				
				// These adjustments accumulate on every tween update, so total drift depends on
				// the frame count, not only on the tween range; for example fValue 0.7 adds 0.001
				// to each threshold per call.
				bloomy.bloomThreshhold+=fValue/700;
				bloomy.lensflareThreshhold+=fValue/700;
				
				bloomy.bloomIntensity-=fValue/550;
				bloomy.lensflareIntensity-=fValue/550;
				
			}
			
			// The last light passes both this test and the one above, so its intensity ends at
			// fValue / 2.5 and bloom is shifted by both sets of divisors.
			if (idxLight>=LightList.Count-1){ 
				LightList[idxLight].intensity=fValue/2.5f;
				
				bloomy.bloomThreshhold+=fValue/200;
				bloomy.lensflareThreshhold+=fValue/125;
				
				bloomy.bloomIntensity-=fValue/200;
				bloomy.lensflareIntensity-=fValue/125;
				
			
			}
				

		}
		
	}
	
	public void OnPlayAllLightStep(float fValue){
		//Luce grande quella posteriore
		Debug.Log("Turn On Main Light");
		// Needs LightList to hold at least six entries; only index 5 is raised, after PlayAllLight
		// set every light to zero.
		LightList[5].intensity = fValue;
		bloomy.bloomThreshhold=0.1f;
		bloomy.lensflareThreshhold=0.1f;
		
		bloomy.bloomIntensity=0.1f;
		bloomy.lensflareIntensity=0.1f;
	}
	
	/// <summary>
	/// Restores the finished scene directly instead of replaying the light sequence.
	/// </summary>
	public override void OnGameContinue(){
		schermo.renderer.enabled =false;
		PlayAllLight();
		foreach (GameObject candle in CandleList){
			candle.SetActive(true);
		}
	}
	
	public void OnDisable(){
	
	}
}
