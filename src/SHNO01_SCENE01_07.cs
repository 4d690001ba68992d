/*
 * Runs a light-up sequence. Every _timerGoal (2) seconds, Update moves idxLight to the next light
 * in LightList, starts an iTween value tween that OnPlaylightStep turns into that light's
 * intensity, and activates the next candles. The last two lights also shift the bloom and
 * lens-flare settings of the main camera's BloomAndLensFlares, which Start turns on with low
 * thresholds. When idxLight reaches the last light, DelayedPlayMonitor steps the schermo sprite
 * through seven frames 0.1 seconds apart and then hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SHNO01_SCENE01_07 : MonoBehaviour {
	
	/// <summary>
	/// Starts at -1 so the first increment in Update lights index 0.
	/// </summary>
	private int idxLight = -1;
	public List<Light> LightList;
    public List<GameObject> CandleList;
	private float _timerGoal = 2f;
	private int idxCandle = 0;
	public tk2dSprite schermo;
	private float _timer;
    private bool stop;
	private BloomAndLensFlares bloomy;
	
	void Start () {
		
		_timer = Time.time;

		bloomy = Camera.main.GetComponent<BloomAndLensFlares>();
		bloomy.enabled = true;
		bloomy.lensflares = true;
		bloomy.lensflareMode = LensflareStyle34.Combined;
		bloomy.bloomThreshhold = 0.1f;
		bloomy.lensflareThreshhold = 0.01f;
		bloomy.bloomIntensity = 1.0f;
		bloomy.lensflareIntensity = 2.0f;
	}

    /// <summary>
    /// Started by name through StartCoroutine("DelayedPlayMonitor"), so the method name must match
    /// that string. The run takes 0.7 seconds in total.
    /// </summary>
    IEnumerator DelayedPlayMonitor()
    {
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

        schermo.renderer.enabled = false;

    }

	
	// Update is called once per frame
	void Update () {
		
		// The last pass runs with idxLight equal to Count, because the check happens before the
		// increment. OnPlaylightStep's own bound check then skips the light writes for that pass.
		if (idxLight < LightList.Count)
		{
			
			if (Time.time - _timer >= _timerGoal)
			{
				
				idxLight++;
				PlayLight();
				
			
				
				// Trace: pass 1 activates candle 0 and pass 2 activates candle 1. Pass 3 activates
				// candle 2, and the chained checks for 3, 4 and 5 then activate candles 3, 4 and
				// 5. A third pass therefore needs at least six candles, because these indexes are
				// not bounds-checked.
				if (idxCandle < CandleList.Count)
				{
					CandleList[idxCandle++].SetActive(true);
					
					if (idxCandle == 3)
					{
						CandleList[idxCandle++].SetActive(true);
					}
					
					if (idxCandle == 4)
					{
						CandleList[idxCandle++].SetActive(true);
					}
					
					if (idxCandle == 5)
					{
						CandleList[idxCandle++].SetActive(true);
					}
					
				}
				
				_timer = Time.time;

                // The stop flag makes the monitor play only once, even though the idxLight check
                // alone could match again.
                if (idxLight == LightList.Count - 1 && stop == false)
                {
                    PlayMonitor();
                    stop = true;
                }
			}
		}
	}

    private void PlayMonitor()
    {
        StartCoroutine("DelayedPlayMonitor");

    }
	
	private void PlayLight()
	{
		
		// The tween runs from 0 to 1 linearly over 1 second. The second-to-last light uses 1.8
		// seconds with a bounce ease instead.
		Hashtable hasta = iTween.Hash("from", 0f, "to", 1f, "time", 1f, "onupdate", "OnPlaylightStep", "easetype", iTween.EaseType.linear, "oncomplete", "OnPlaylightComplete");
		
		if (idxLight == LightList.Count-2)
		{
			hasta = iTween.Hash("from", 0f, "to", 1f, "time", 1.8f, "onupdate", "OnPlaylightStep", "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "OnPlaylightComplete");
		}
	
		
		iTween.ValueTo(this.gameObject,hasta);
		
		Debug.Log("PlayLight");
	}
	
	private void PlayAllLight()
	{
		
		// Tweens from 0.1 to 0.2 over 1 second through OnPlayAllLightStep, after zeroing every
		// light's intensity in the loop below.
		Hashtable hasta = iTween.Hash("from", 0.1f, "to", 0.2f, "time", 1, "onupdate", "OnPlayAllLightStep", "easetype", iTween.EaseType.linear);
		iTween.ValueTo(this.gameObject,hasta);
		
		foreach (Light l in LightList)
		{
			l.intensity = 0;
		}
		
		Debug.Log("PlayAllLight");
	}
	
	public void OnPlaylightComplete()
	{
		
	}
	
	/// <summary>
	/// Called on every tween update with a value in 0..1. The bloom changes are added on every
	/// update, so their total depends on how many updates run. For example, a step of 0.7 raises
	/// both thresholds by 0.001. On the last light both lower blocks apply: the intensity ends up
	/// at fValue/2.5, and both sets of increments are added.
	/// </summary>
	public void OnPlaylightStep(float fValue)
	{
		
		if (idxLight < LightList.Count)
		{
			
			if (idxLight < LightList.Count-2)
			{
				LightList[idxLight].intensity = fValue;
			}
			
			if (idxLight >= LightList.Count-2)
			{
				LightList[idxLight].intensity = fValue;
				
				bloomy.bloomThreshhold += fValue/700;
				bloomy.lensflareThreshhold += fValue/700;
				bloomy.bloomIntensity -= fValue/550;
				bloomy.lensflareIntensity -= fValue/550;
			}
			
			if (idxLight >= LightList.Count-1)
			{
				LightList[idxLight].intensity = fValue/2.5f;
				
				bloomy.bloomThreshhold += fValue/200;
				bloomy.lensflareThreshhold += fValue/125;
				bloomy.bloomIntensity -= fValue/200;
				bloomy.lensflareIntensity -= fValue/125;
			}
		}
		
	}
	
	public void OnPlayAllLightStep(float fValue)
	{
		
		Debug.Log("Turn On Main Light");
		// Fixed index 5 requires LightList to hold at least six lights. The bloom values are reset
		// to constants on every step.
		LightList[5].intensity = fValue;
		
		bloomy.bloomThreshhold = 0.1f;
		bloomy.lensflareThreshhold = 0.1f;
		bloomy.bloomIntensity = 0.1f;
		bloomy.lensflareIntensity = 0.1f;
	}
	
	public void OnDisable()
	{
	}
}
