using UnityEngine;

/// <summary>
/// PaintingScript's strokes on its texture: the same scraper and towel as CleanerTool's (Cleaner).
/// </summary>
public static class Drawing
{
    public static void ScraperClean(Texture2D texture, Texture2D reference, Vector2 p1, Vector2 p2, Vector2 size, float hardness)
    {
        Cleaner.ScraperClean(texture, reference, p1, p2, size, hardness);
    }

    public static void TowelClean(Texture2D texture, Vector2 p1, Vector2 p2, float radius, float hardness)
    {
        Cleaner.TowelClean(texture, p1, p2, radius, hardness);
    }
}
