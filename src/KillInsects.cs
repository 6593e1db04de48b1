/*
 * Counts spray particle hits on one insect group and drives a shared fill bar. Each instance
 * refers to its partner through Insects, and the level ends only when the group that finishes
 * second sees its partner already clean.
 */
using UnityEngine;
using UnityEngine.UI;
public class KillInsects : MonoBehaviour
{
    public ParticleSystem fly;
    public ParticleSystem cockroch;

    public KillInsects Insects;
    public bool isClean = false;
    public GameObject glow;
    public IxnofenController ixnofen;
    int Hit;
    Image insectsLeft;

    // Start is called before the first frame update
    void Start()
    {
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, true);
        insectsLeft = GameObject.Find("FillBarFlies").GetComponent<Image>();
        isClean = false;
    }

    void OnParticleCollision(GameObject other)
    {
        if (!isClean)
        {
            print("Collided with ixnofen: " + Hit);
            Hit++;
            // Dividing by 300d uses double division, so 150 hits give a fill of 0.5 rather than an
            // integer result of 0.
            insectsLeft.fillAmount = (float)(Hit / 300d);
            // At 200 hits the flies stop. At 300 hits the group counts as clean, and any later
            // collisions are ignored.
            if (Hit == 200)
            {
                fly.Stop();
            }
            if (Hit == 300)
            {
                glow.SetActive(false);
                cockroch.Stop();
                isClean = true;
                if (Insects.isClean)
                {
                    Invoke("End", 3f);
                }
                else
                {
                    // If the partner is still dirty, the bar switches to the partner's progress:
                    // 120 partner hits show as 0.4.
                    insectsLeft.fillAmount = (float)(Insects.Hit / 300d);
                }
            }
        }
    }

    void End()
    {
        ixnofen.EndLevel();
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.insects, false);
    }
}
