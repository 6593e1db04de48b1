/*
 * Reacts to trigger volumes reached during a shopping task. The Pos1 and Pos2 markers stop the
 * walk animation on the object assigned as david, and Pos2 also starts ShoppingTask's final
 * coroutine. EndTask reports completion to the quest system.
 */
using UnityEngine;
using UnityEngine.UI;

public class MomBehaviorShoppingTask : MonoBehaviour {

    public GameObject david;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    private void OnTriggerEnter(Collider collider) {
        if (collider.name == "Pos1") {
            david.GetComponent<Animator>().SetBool("ToWalking", false);
            // Deactivating the marker keeps it from firing again on a later pass.
            collider.gameObject.SetActive(false);
            SoundManager.Instance.StopLoopedSound();
        }
        else if (collider.name == "Pos2") {
            StartCoroutine(FindObjectOfType<ShoppingTask>().StartFinalBehavior());
            david.GetComponent<Animator>().SetBool("ToWalking", false);
            collider.gameObject.SetActive(false);
        }
        else if(collider.name == "EndTask") {
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
