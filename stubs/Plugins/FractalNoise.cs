// Stand-in for the fractal noise helper used by SmoothRandom: own 2D gradient noise summed as a hybrid multifractal.
using System;

/// <summary>
/// The constructor fills the permutation table and the octave weights. Noise fades between
/// gradients at four corners. HybridMultifractal adds octaves at lacunarity-scaled points, each
/// weighted by the running product capped at 1, then a fractional last octave.
/// </summary>
public class FractalNoise
{
	readonly int[] perm = new int[512];
	readonly float[] exponents;
	readonly float lacunarity, octaves;

	public FractalNoise(float inH, float inLacunarity, float inOctaves)
	{
		lacunarity = inLacunarity;
		octaves = inOctaves;
		// Fixed permutation table from a fixed seed (own LCG, so it never changes).
		int[] p = new int[256];
		for (int i = 0; i < 256; i++) p[i] = i;
		uint s = 12345u;
		for (int i = 255; i > 0; i--)
		{
			s = s * 1664525u + 1013904223u;
			int j = (int)((s >> 8) % (uint)(i + 1));
			int t = p[i]; p[i] = p[j]; p[j] = t;
		}
		for (int i = 0; i < 512; i++) perm[i] = p[i & 255];
		// Spectral weights: frequency^-H for each octave.
		exponents = new float[(int)octaves + 1];
		float frequency = 1;
		for (int i = 0; i < exponents.Length; i++)
		{
			exponents[i] = (float)Math.Pow(frequency, -inH);
			frequency *= lacunarity;
		}
	}

	static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

	static float Grad(int h, float x, float y)
	{
		switch (h & 7)
		{
			case 0: return x + y; case 1: return -x + y; case 2: return x - y; case 3: return -x - y;
			case 4: return x; case 5: return -x; case 6: return y; default: return -y;
		}
	}

	// Smooth 2D gradient noise, roughly in [-1, 1].
	public float Noise(float x, float y)
	{
		float fx = (float)Math.Floor(x), fy = (float)Math.Floor(y);
		int X = (int)fx & 255, Y = (int)fy & 255;
		x -= fx; y -= fy;
		float u = Fade(x), v = Fade(y);
		int a = perm[X] + Y, b = perm[X + 1] + Y;
		return Lerp(Lerp(Grad(perm[a], x, y), Grad(perm[b], x - 1, y), u),
		            Lerp(Grad(perm[a + 1], x, y - 1), Grad(perm[b + 1], x - 1, y - 1), u), v);
	}

	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity; y *= lacunarity;
		int i = 1;
		for (; i < (int)octaves; i++)
		{
			if (weight > 1) weight = 1;
			float signal = (Noise(x, y) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity; y *= lacunarity;
		}
		float remainder = octaves - (int)octaves;
		if (remainder != 0) result += remainder * Noise(x, y) * exponents[i];
		return result;
	}
}
