// Stand-in for the iTween Magic plugin's ITweenMagic: plays its UI movement, the RectTransform's
// anchoredPosition going from startPosition to endPosition (forward) or back (reverse) over
// movementTime seconds, in Update.
using UnityEngine;

public class ITweenMagic : MonoBehaviour
{
    public Vector2 startPosition;
    public Vector2 endPosition;
    public float movementTime = 1f;

    Vector2 from, to;
    float elapsed;
    bool moving;

    public void PlayForwardUIMovement() { Play(endPosition); }
    public void PlayReverseUIMovement() { Play(startPosition); }

    void Play(Vector2 target)
    {
        from = ((RectTransform)transform).anchoredPosition;
        to = target;
        elapsed = 0f;
        moving = true;
    }

    void Update()
    {
        if (!moving) return;
        elapsed += Time.deltaTime;
        float t = movementTime <= 0f ? 1f : Mathf.Clamp01(elapsed / movementTime);
        ((RectTransform)transform).anchoredPosition = Vector2.Lerp(from, to, t);
        if (t >= 1f) moving = false;
    }
}
