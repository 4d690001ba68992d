/*
 * Animates a Light's color, range, intensity and position, each on its own timer whose length is a
 * base time plus a random offset. Start primes each enabled channel with first=true. Update
 * advances each enabled channel and restarts it with first=false when its timer expires, so each
 * new interval starts from the value the last one ended on. Color follows the timer fraction,
 * range and intensity change at a fixed rate per second, and position is handed to an iTween move.
 */
using UnityEngine;
using System.Collections;

public class LightTremble2 : MonoBehaviour
{
	Light luce;
	
	public bool useColorTremble = true;
	
	float color_time = 0f;
	float color_max_time;
	
	public Color startColor = Color.white;
	public Color endColor = Color.blue;
	
	Color sColor;
	Color eColor;
	
	public float colorChangeTime = 1f;
	public float colorChangeTimeRange = 0.5f;
	
	public bool useRangeTremble = true;
	
	float range_time = 0f;
	float range_max_time;
	
	public float startRange = 1.5f;
	public float rangeVariation = 1f;
	
	float sRange;
	float eRange;
	
	public float rangeChangeTime = 1f;
	public float rangeChangeTimeRange = 0.5f;
	
	public bool useIntensityTremble = true;
	
	float intensity_time = 0f;
	float intensity_max_time;
	
	public float startIntensity = 1.5f;
	public float intensityVariation = 1f;
	
	float sIntensity;
	float eIntensity;
	
	public float intensityChangeTime = 1f;
	public float intensityChangeTimeRange = 0.5f;
	
	public bool usePositionTremble = true;
	Vector3 startPosition;
	public Vector3 positionVariation;
	
	float position_time = 0f;
	float position_max_time;
	
	public float positionChangeTime = 1f;
	public float positionChangeTimeRange = 0.5f;
	
	Vector3 sPosition;
	Vector3 ePosition;
	
	Hashtable hashPos;

	// Use this for initialization
	void Start ()
	{
		luce = this.gameObject.GetComponent<Light>();
		
		if(useColorTremble == true)
			initColorTremble(true);
		
		if(useRangeTremble == true)
			initRangeTremble(true);
		
		if(useIntensityTremble == true)
			initIntensityTremble(true);
		
		if(usePositionTremble == true)
			initPositionTremble(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(useColorTremble == true)
			colorTremble();
		
		if(useRangeTremble == true)
			rangeTremble();
		
		if(useIntensityTremble == true)
			intensityTremble();
		
		if(usePositionTremble == true)
			positionTremble();
	}
	
	void colorTremble ()
	{
		color_time += Time.deltaTime;
		
		if(color_time >= color_max_time)
		{
			initColorTremble(false);
		}
		
		// After a restart color_time is 0, so the color starts at the new sColor, which is the
		// previous eColor, and there is no jump.
		luce.color = Color.Lerp(sColor, eColor, color_time / color_max_time);
	} 
	
	void initColorTremble (bool first)
	{
		color_time = 0;
		
		// With the defaults 1 ± 0.5, the interval falls between 0.5 and 1.5 seconds.
		color_max_time = colorChangeTime + (UnityEngine.Random.Range(-colorChangeTimeRange , colorChangeTimeRange));
		
		
		
		if(first == true)
		{
			sColor = startColor;
			eColor = endColor;
		}
		else
		{
			
			float fraction = UnityEngine.Random.Range( 0f, 1f);
			
			sColor = eColor;
			
			// The new end color is always startColor plus a random fraction of the way to
			// endColor, on each channel, clamped to 0..1.
			float red = (endColor.r - startColor.r) * fraction;
			float green = (endColor.g - startColor.g) * fraction;
			float blue = (endColor.b - startColor.b) * fraction;
			
			red = Mathf.Clamp(startColor.r + red, 0, 1);
			green = Mathf.Clamp(startColor.g + green, 0, 1);
			blue = Mathf.Clamp(startColor.b + blue, 0, 1);
			
			// The three-argument Color constructor sets alpha to 1, whatever the alpha of
			// startColor or endColor.
			eColor = new Color(red, green, blue);
		}
	}
	
	void rangeTremble ()
	{
		range_time += Time.deltaTime;
		
		if(range_time >= range_max_time)
		{
			initRangeTremble(false);
		}
		
		// Adding (eRange - sRange) / range_max_time per second carries luce.range from sRange to
		// eRange over the interval. This adds to the current value instead of setting it, so it
		// relies on initRangeTremble having reset luce.range to sRange.
		luce.range += ((eRange - sRange) / range_max_time) * Time.deltaTime;
	}
	
	void initRangeTremble (bool first)
	{
		range_time = 0;
		
		range_max_time = rangeChangeTime + (UnityEngine.Random.Range(-rangeChangeTimeRange , rangeChangeTimeRange));
		
		if(first == true)
		{
			sRange = startRange;
			
			// Start and end are equal on the first call, so the first interval holds the range
			// steady at startRange.
			eRange = startRange;
		}
		else
		{
			// With startRange 1.5 and rangeVariation 1, each new target lies between 0.5 and 2.5.
			// It is measured from startRange, not from the previous target, so the range never
			// drifts.
			float rangeDelta = UnityEngine.Random.Range(-rangeVariation , rangeVariation);
			
			sRange = eRange;
			
			// The lower bound stops the range from going negative. For example startRange 1.5 plus
			// rangeDelta -1.7 gives 0.
			eRange = Mathf.Clamp(startRange + rangeDelta, 0, startRange + rangeDelta);
		}

		luce.range = sRange;
	}
	
	void intensityTremble ()
	{
		intensity_time += Time.deltaTime;
		
		if(intensity_time >= intensity_max_time)
		{
			initIntensityTremble(false);
		}
		
		// Works like rangeTremble: a constant per-second rate carries intensity from sIntensity to
		// eIntensity, starting from the value initIntensityTremble writes.
		luce.intensity += ((eIntensity - sIntensity) / intensity_max_time) * Time.deltaTime;
	}
	
	void initIntensityTremble (bool first)
	{
		intensity_time = 0;
		
		intensity_max_time = intensityChangeTime + (UnityEngine.Random.Range(-intensityChangeTimeRange , intensityChangeTimeRange));
		
		if(first == true)
		{
			sIntensity = startIntensity;
			
			eIntensity = startIntensity;
		}
		else
		{
			float intensityDelta = UnityEngine.Random.Range(-intensityVariation , intensityVariation);
			
			sIntensity = eIntensity;
			
			// Clamped at 0 from below, the same way as the range target.
			eIntensity = Mathf.Clamp(startIntensity + intensityDelta, 0, startIntensity + intensityDelta);
		}
		
		luce.intensity = sIntensity;
	}
	
	void positionTremble ()
	{
		// Only the timer runs here; the motion itself comes from the iTween started in
		// initPositionTremble.
		position_time += Time.deltaTime;
		if(position_time >= position_max_time)
		{
			initPositionTremble(false);
		}
	} 
	
	void initPositionTremble (bool first)
	{
		position_time = 0;
		
		position_max_time = positionChangeTime + (UnityEngine.Random.Range(-positionChangeTimeRange , positionChangeTimeRange));
		
		if(first == true)
		{
			// startPosition is captured only once, so every later target is offset from the
			// original position rather than from the last target.
			startPosition = transform.position;
			
			sPosition = transform.position;
		}
		else
			sPosition = ePosition;
		
		float lpx = startPosition.x + UnityEngine.Random.Range(-positionVariation.x , positionVariation.x);
		float lpy = startPosition.y + UnityEngine.Random.Range(-positionVariation.y , positionVariation.y);
		float lpz = startPosition.z + UnityEngine.Random.Range(-positionVariation.z , positionVariation.z);
		
		ePosition = new Vector3(lpx, lpy, lpz);
		
		// Each call starts a new tween named movelight2 toward the new random target, with sine
		// easing and a time equal to the interval length.
		hashPos = iTween.Hash("name", "movelight2", "position", ePosition, "easetype", iTween.EaseType.easeInOutSine, "time", position_max_time);
		
		iTween.MoveTo(gameObject, hashPos);
	}
}
