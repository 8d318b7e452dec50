/*
 * Seeded 2-D gradient noise. The seed shuffles the permutation table, so the same seed and point
 * always give the same value. FractalNoise2D sums octaves, each at twice the frequency and half
 * the weight of the last, divides the coordinates by freq and scales the weighted mean by amp, so
 * the result lies in [-amp, amp].
 */
using UnityEngine;

public class RenroRix_PerlinNoise
{
    readonly int[] perm = new int[512];

    public RenroRix_PerlinNoise(int seed)
    {
        System.Random rnd = new System.Random(seed);
        int[] p = new int[256];
        for (int i = 0; i < 256; i++) p[i] = i;
        for (int i = 255; i > 0; i--)
        {
            int j = rnd.Next(i + 1);
            int t = p[i]; p[i] = p[j]; p[j] = t;
        }
        for (int i = 0; i < 512; i++) perm[i] = p[i & 255];
    }

    static float Fade(float t) { return t * t * t * (t * (t * 6f - 15f) + 10f); }

    static float Grad(int hash, float x, float y)
    {
        switch (hash & 7)
        {
            case 0: return x + y;
            case 1: return -x + y;
            case 2: return x - y;
            case 3: return -x - y;
            case 4: return x;
            case 5: return -x;
            case 6: return y;
            default: return -y;
        }
    }

    public float Noise(float x, float y)
    {
        int xi = Mathf.FloorToInt(x), yi = Mathf.FloorToInt(y);
        float xf = x - xi, yf = y - yi;
        xi &= 255; yi &= 255;
        float u = Fade(xf), v = Fade(yf);
        int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1];
        int ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
        float x1 = Mathf.Lerp(Grad(aa, xf, yf), Grad(ba, xf - 1f, yf), u);
        float x2 = Mathf.Lerp(Grad(ab, xf, yf - 1f), Grad(bb, xf - 1f, yf - 1f), u);
        return Mathf.Clamp(Mathf.Lerp(x1, x2, v), -1f, 1f);
    }

    public float FractalNoise2D(float x, float y, int octNum, float frq, float amp)
    {
        float gain = 1f, sum = 0f, weight = 0f;
        for (int i = 0; i < octNum; i++)
        {
            sum += Noise(x * gain / frq, y * gain / frq) / gain;
            weight += 1f / gain;
            gain *= 2f;
        }
        return weight > 0f ? sum / weight * amp : 0f;
    }
}
