/*
 * Rotates a minimap arrow through its RectTransform, which is looked up once and cached; a missing
 * RectTransform is logged as an error.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    private RectTransform _arrowRect;


    public RectTransform ArrowRect
    {
        get
        {
            if (!_arrowRect)
            {
                _arrowRect = GetComponent<RectTransform>();
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }

            }
            return _arrowRect;
        }
    }

    /// <summary>
    /// Sets world rotation, replacing any earlier rotation rather than adding to it.
    /// </summary>
    public void rotate(Quaternion quat)
    {
        ArrowRect.rotation = quat;
    }
}
