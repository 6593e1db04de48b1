/*
 * Supplies the minimap's inner image rectangle and the radius of the largest circle centered in
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
    private RectTransform _innerMapRect;

    public RectTransform InnerMapRect
    {
        get
        {
            if (!_innerMapRect)
            {
                _innerMapRect = GetComponent<RectTransform>();
            }
            return _innerMapRect;
        }
    }

    /// <summary>
    /// Reads the bottom-left local corner, whose coordinates are the negative half extents when the
    /// pivot is centered, and returns the smaller one. For example, a 200 by 100 rect gives (-100,
    /// -50), so the radius is 50.
    /// </summary>
    public float getMapRadius()
    {
        var corners = new Vector3[4];
        InnerMapRect.GetLocalCorners(corners);

        //u pravougaoniku, poluprecnik date duzi je manji.
        float radius;
        if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
        {
            radius = Mathf.Abs(corners[0].x);
        }
        else
        {
            radius = Mathf.Abs(corners[0].y);
        }

        return radius;
    }


}
