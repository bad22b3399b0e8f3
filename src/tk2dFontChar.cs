/*
 * Serializable per-glyph record: vectors p0, p1, uv0 and uv1, a flip flag, gradient UVs and
 * advance.
 */
using UnityEngine;

[System.Serializable]
public class tk2dFontChar
{
	// We need these two to properly reflect in the editor
	public Vector3 p0, p1;
	public Vector3 uv0, uv1; // we really only need the x,y. z is used for page #
	public bool flipped = false;
	public Vector2[] gradientUv;
	
	public float advance;
};
