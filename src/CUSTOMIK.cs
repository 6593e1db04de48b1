using System;
using UnityEngine;

/// <summary>
/// Moves the character along the way into or out of a car seat: SitInCar sets the sitInCar
/// parameter of its animator, then over duration seconds it carries the character from P1 to P2,
/// scales it to targetScale and, with useDirection, turns it to LookDirection's facing. At the end
/// it calls onComplete, to which SitInCar adds its callback, and clears it, so the next run calls
/// only its own. It works in Update, so disabling it stops the move. A missing P1 starts from where
/// the character stands; a missing P2 keeps it there.
/// </summary>
public class CUSTOMIK : MonoBehaviour
{
    public Transform P1;
    public Transform P2;
    public Transform LookDirection;
    public bool useDirection;
    public bool sitInCar = true;
    public float targetScale = 1;
    public float duration = 1.5f;
    public Action onComplete;

    bool moving;
    float elapsed;
    Vector3 startPosition, endPosition, startScale;
    Quaternion startRotation;

    public void SitInCar(Action callback)
    {
        onComplete += callback;
        GetComponent<Animator>().SetBool("sitInCar", sitInCar);

        startPosition = P1 ? P1.position : transform.position;
        endPosition = P2 ? P2.position : startPosition;
        startScale = transform.localScale;
        startRotation = transform.rotation;
        elapsed = 0;
        moving = true;
    }

    void Update()
    {
        if (!moving)
            return;

        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        transform.position = Vector3.Lerp(startPosition, endPosition, t);
        transform.localScale = Vector3.Lerp(startScale, Vector3.one * targetScale, t);
        if (useDirection)
            transform.rotation = Quaternion.Slerp(startRotation, LookDirection.rotation, t);

        if (t >= 1)
        {
            moving = false;
            Action done = onComplete;
            onComplete = null;
            if (done != null)
                done();
        }
    }
}
