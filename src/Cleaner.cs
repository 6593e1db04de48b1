using UnityEngine;

/// <summary>
/// Wipes a dirt texture along a stroke, in texture pixels: the scraper takes what it passes down to
/// half the original alpha, the towel fades pixels under a soft round brush, the shovel digs a
/// block out. hardness (0..1) is how much one pass takes away.
/// </summary>
public static class Cleaner
{
    /// <summary>
    /// Sweeps a size-pixel blade from p1 to p2. Each pixel it touches loses hardness times half
    /// its original alpha (from reference) but keeps at least half of it, so one full scrape of an
    /// opaque pixel leaves 127.
    /// </summary>
    public static void ScraperClean(Texture2D texture, Texture2D reference, Vector2 p1, Vector2 p2, Vector2 size, float hardness)
    {
        Color32[] pixels = texture.GetPixels32();
        Color32[] original = reference.GetPixels32();
        Vector2 half = size * 0.5f;
        Vector2 min = Vector2.Min(p1, p2) - half;
        Vector2 max = Vector2.Max(p1, p2) + half;

        for (int y = Mathf.Max(0, Mathf.CeilToInt(min.y)); y <= Mathf.Min(texture.height - 1, Mathf.FloorToInt(max.y)); y++)
        {
            for (int x = Mathf.Max(0, Mathf.CeilToInt(min.x)); x <= Mathf.Min(texture.width - 1, Mathf.FloorToInt(max.x)); x++)
            {
                Vector2 pixel = new Vector2(x, y);
                if (!SegmentTouchesBox(p1, p2, pixel - half, pixel + half))
                    continue;

                int i = y * texture.width + x;
                int scraped = Mathf.Max(original[i].a / 2, pixels[i].a - (int)(original[i].a * hardness / 2f));
                pixels[i].a = (byte)Mathf.Min(pixels[i].a, scraped);
            }
        }
        texture.SetPixels32(pixels);
    }

    /// <summary>
    /// Wipes from p1 to p2 with a round brush of the given radius: a pixel keeps (1 - hardness x
    /// falloff) of its alpha, falloff going from 1 on the stroke to 0 at the brush's edge.
    /// </summary>
    public static void TowelClean(Texture2D texture, Vector2 p1, Vector2 p2, float radius, float hardness)
    {
        Color32[] pixels = texture.GetPixels32();
        Vector2 min = Vector2.Min(p1, p2) - Vector2.one * radius;
        Vector2 max = Vector2.Max(p1, p2) + Vector2.one * radius;

        for (int y = Mathf.Max(0, Mathf.CeilToInt(min.y)); y <= Mathf.Min(texture.height - 1, Mathf.FloorToInt(max.y)); y++)
        {
            for (int x = Mathf.Max(0, Mathf.CeilToInt(min.x)); x <= Mathf.Min(texture.width - 1, Mathf.FloorToInt(max.x)); x++)
            {
                float falloff = 1f - DistanceToSegment(new Vector2(x, y), p1, p2) / radius;
                if (falloff <= 0f)
                    continue;

                int i = y * texture.width + x;
                pixels[i].a = (byte)(pixels[i].a * (1f - hardness * falloff));
            }
        }
        texture.SetPixels32(pixels);
    }

    /// <summary>
    /// Digs a size-pixel block centred on p: each pixel loses hardness times its original alpha.
    /// </summary>
    public static void ShovelClean(Texture2D texture, Texture2D reference, Vector2 p, Vector2 size, float hardness)
    {
        Color32[] pixels = texture.GetPixels32();
        Color32[] original = reference.GetPixels32();
        Vector2 min = p - size * 0.5f;
        Vector2 max = p + size * 0.5f;

        for (int y = Mathf.Max(0, Mathf.CeilToInt(min.y)); y <= Mathf.Min(texture.height - 1, Mathf.FloorToInt(max.y)); y++)
        {
            for (int x = Mathf.Max(0, Mathf.CeilToInt(min.x)); x <= Mathf.Min(texture.width - 1, Mathf.FloorToInt(max.x)); x++)
            {
                int i = y * texture.width + x;
                pixels[i].a = (byte)Mathf.Max(0, pixels[i].a - (int)(original[i].a * hardness));
            }
        }
        texture.SetPixels32(pixels);
    }

    static float DistanceToSegment(Vector2 point, Vector2 a, Vector2 b)
    {
        Vector2 ab = b - a;
        float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector2.Dot(point - a, ab) / ab.sqrMagnitude) : 0f;
        return Vector2.Distance(point, a + ab * t);
    }

    /// <summary>
    /// Whether the segment a-b passes through the axis-aligned box min-max (slab test).
    /// </summary>
    static bool SegmentTouchesBox(Vector2 a, Vector2 b, Vector2 min, Vector2 max)
    {
        float enter = 0f, exit = 1f;
        for (int axis = 0; axis < 2; axis++)
        {
            float d = b[axis] - a[axis];
            if (d == 0f)
            {
                if (a[axis] < min[axis] || a[axis] > max[axis])
                    return false;
                continue;
            }
            float t0 = (min[axis] - a[axis]) / d;
            float t1 = (max[axis] - a[axis]) / d;
            enter = Mathf.Max(enter, Mathf.Min(t0, t1));
            exit = Mathf.Min(exit, Mathf.Max(t0, t1));
            if (enter > exit)
                return false;
        }
        return true;
    }
}
