/*
 * Serializable kerning entry: an amount applied between characters c0 and c1.
 */
using UnityEngine;

[System.Serializable]
public class tk2dFontKerning
{
	public int c0;
	public int c1;
	public float amount;
}
