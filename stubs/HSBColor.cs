// Stand-in for the HSBColor helper script: a colour as hue, saturation and brightness, each 0..1.
using UnityEngine;

public struct HSBColor
{
	public float h;
	public float s;
	public float b;

	public static HSBColor FromColor(Color c)
	{
		HSBColor ret = new HSBColor();
		float max = Mathf.Max(c.r, Mathf.Max(c.g, c.b));
		float min = Mathf.Min(c.r, Mathf.Min(c.g, c.b));
		float delta = max - min;
		ret.b = max;
		ret.s = max > 0f ? delta / max : 0f;
		if (delta > 0f)
		{
			if (max == c.r) ret.h = (c.g - c.b) / delta;
			else if (max == c.g) ret.h = 2f + (c.b - c.r) / delta;
			else ret.h = 4f + (c.r - c.g) / delta;
			ret.h /= 6f;
			if (ret.h < 0f) ret.h += 1f;
		}
		return ret;
	}
}
