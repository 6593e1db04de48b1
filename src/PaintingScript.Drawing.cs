using UnityEngine;

/// <summary>
/// PaintingScript's sprite pick: the same as CleanerTool's, on the painted sprite.
/// </summary>
public partial class PaintingScript
{
    static bool IntersectsSprite(SpriteRenderer spriteRenderer, Ray ray, out Color color, out Vector2 position)
    {
        return CleanerTool.IntersectsSprite(spriteRenderer, ray, out color, out position);
    }
}
