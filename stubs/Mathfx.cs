// Stand-in for the Mathfx interpolation helper script: only Hermite, the eased blend the game calls.
using UnityEngine;

public static class Mathfx
{
	/// <summary>Blends start to end along the smooth curve 3t^2 - 2t^3.</summary>
	public static float Hermite(float start, float end, float value)
	{
		float t = value * value * (3f - 2f * value);
		return start + (end - start) * t;
	}
}
