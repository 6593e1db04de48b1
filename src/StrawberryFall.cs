/*
 * A falling berry reacts to triggers by exact object name. Hitting BaseCollider leaves a broken
 * berry and plays a sound, and hitting Basket counts a catch. In both cases it destroys itself.
 */
using UnityEngine;

public class StrawberryFall : MonoBehaviour
{
    [HideInInspector]
    public StrawberryController sc;
    public GameObject strawberryBroken;
    void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "BaseCollider")
        {
            Instantiate(strawberryBroken, transform.position, Quaternion.identity);
            SoundManager.Instance.PlaySound(GameManager.SoundState.STRAWBERRYFALLSOUND);
            Destroy(gameObject);
        }
        else if(other.transform.name == "Basket")
        {
            sc.CaptureStrawberry();
            Destroy(gameObject);
        }
    }
}
