using UnityEngine;

/// <summary>
/// The project's brightness effect on the camera: a colour overlay blended over the image with
/// overlayShader in blendMode. Nothing is drawn here; it keeps only the settings the Options
/// slider and LogicManager give it.
/// </summary>
public class GammaCorrection : MonoBehaviour {

	public enum OverlayBlendMode {Burn, OverlayMode, HardLight, Soft}

	public Color color;
	public OverlayBlendMode blendMode;
	public Shader overlayShader;
}
