/*
 * Serializable kerning record pairing integer fields c0 and c1 with a float amount.
 */
using UnityEngine;

[System.Serializable]
public class tk2dFontKerning
{
	public int c0, c1;
	public float amount;
};
