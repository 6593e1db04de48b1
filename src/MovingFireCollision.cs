/*
 * Counts particle hits on this object while the level reports the fire as moving. At 50 hits it
 * stops the NavMeshAgent and the particles, hides the use button and destroys the object, and it
 * ends the level first if fire.stopped is set.
 */
using UnityEngine;

public class MovingFireCollision : MonoBehaviour {
    int Hit = 0;

    public Level10Manager fire;
    public ParticleSystem fireParticle;

    void OnParticleCollision(GameObject other) {
        if(FindObjectOfType<Level10Manager>().fireMoving) {
            Hit++;
            // Each hit fills one fiftieth of the bar, so 25 hits show 0.5.
            fire.insectsLeft.fillAmount = (float)Hit / 50; 
            if(Hit == 50) {
                GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                if(fire.stopped) {
                    End();
                }
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                FindObjectOfType<Level10Manager>().fireMoving = false;
                fireParticle.Stop();
                Destroy(gameObject);
            }
        }
    }

    void End() {
        FindObjectOfType<IxnofenController>().EndLevel();
    }
}
