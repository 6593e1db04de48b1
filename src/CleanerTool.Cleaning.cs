using UnityEngine;

/// <summary>
/// CleanerTool's sprite pick: finds the texture pixel of the dirt sprite under a camera ray.
/// </summary>
public partial class CleanerTool
{
    /// <summary>
    /// Meets the ray with the sprite's plane (its transform's local XY plane) and, when the point
    /// lies on the sprite, gives that texture pixel's colour and its pixel coordinates, which
    /// Brush passes to Cleaner.
    /// </summary>
    internal static bool IntersectsSprite(SpriteRenderer spriteRenderer, Ray ray, out Color color, out Vector2 position)
    {
        color = new Color();
        position = Vector2.zero;
        Sprite sprite = spriteRenderer.sprite;
        Transform t = spriteRenderer.transform;

        // A ray parallel to the plane or pointing away from it misses.
        float facing = Vector3.Dot(t.forward, ray.direction);
        if (facing == 0f)
            return false;
        float distance = Vector3.Dot(t.forward, t.position - ray.origin) / facing;
        if (distance < 0f)
            return false;

        // Local units to sprite pixels: the pivot pixel sits at the transform's origin.
        Vector3 local = t.InverseTransformPoint(ray.GetPoint(distance));
        Rect rect = sprite.textureRect;
        Vector2 pixel = (Vector2)local * sprite.pixelsPerUnit + sprite.pivot;
        if (!new Rect(0, 0, rect.width, rect.height).Contains(pixel))
            return false;

        position = new Vector2(Mathf.Floor(rect.x + pixel.x), Mathf.Floor(rect.y + pixel.y));
        color = sprite.texture.GetPixel((int)position.x, (int)position.y);
        return true;
    }
}
