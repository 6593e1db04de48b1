using UnityEngine;

public class OnCollisionEffectDestroy : MonoBehaviour
{
    /// <summary>
    /// Runs only for trigger colliders. The object is removed after this frame ends.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player") //When the colliding gameobject is tagged with "Player" the game object is destroyed
        {
            Destroy(this.gameObject);
        }
    }
}
