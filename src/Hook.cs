/*
 * Catches the first object whose name contains "Fish" while hookOnce is set: it sends the
 * FishingController hook back toward its start, disables the hook collider and hands the hook end
 * to FishMover.CaptureFish, and FishingController.ResetInput sets hookOnce again.
 */
using UnityEngine;

public class Hook : MonoBehaviour
{
    public FishingController fc;
    public bool hookOnce = true;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.transform.name.Contains("Fish") && hookOnce)
        {
            hookOnce = false;
            fc.hookTargetPosition = fc.hookStartPoint.position;
            fc.hookEndPoint.GetChild(0).GetComponent<SpriteRenderer>().flipY = false;
            fc.hookEndPoint.LookAt(fc.hookStartPoint);
            fc.hookEndPoint.GetComponent<SphereCollider>().enabled = false;
            other.GetComponent<FishMover>().CaptureFish(fc.hookEndPoint);
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
        }

    }
}
