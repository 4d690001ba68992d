// Stand-in for Unity's Standard Assets image effects (Image Effects (Pro Only) package, Unity 4.x):
// BloomAndLensFlares with LensflareStyle34, Bloom with Bloom.LensFlareStyle, BlurEffect,
// VortexEffect, NoiseEffect, MotionBlur, DepthOfField34 and Vignetting. They are camera components
// that keep the settings the scripts give them (with the package's defaults) and whether they are
// enabled; nothing is drawn.
using UnityEngine;

public enum LensflareStyle34
{
	Anamorphic = 1,
	Combined = 2,
}

public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomIntensity = 1.0f;
	public float bloomThreshhold = 0.5f;
	public bool lensflares = false;
	public LensflareStyle34 lensflareMode = LensflareStyle34.Anamorphic;
	public float lensflareIntensity = 1.0f;
	public float lensflareThreshhold = 0.3f;
}

public class Bloom : MonoBehaviour
{
	public enum LensFlareStyle
	{
		Anamorphic = 1,
		Combined = 2,
	}

	public float bloomIntensity = 0.5f;
	public float bloomThreshhold = 0.5f;
	public LensFlareStyle lensflareMode = LensFlareStyle.Anamorphic;
	public float lensflareIntensity = 0.0f;
	public float lensflareThreshhold = 0.3f;
}

public class BlurEffect : MonoBehaviour
{
	public int iterations = 3;
	public float blurSpread = 0.6f;
}

public class VortexEffect : MonoBehaviour
{
	public float angle = 50f;
}

public class NoiseEffect : MonoBehaviour { }

public class MotionBlur : MonoBehaviour { }

public class DepthOfField34 : MonoBehaviour { }

public class Vignetting : MonoBehaviour { }
