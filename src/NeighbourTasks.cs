/*
 * A neighbour picks one of three wanted items at random. Using it with nothing picked up repeats
 * the request. Using it while holding something marks it served, with 1 for a match and -1
 * otherwise, and then resets the item through Level8Manager. After each serving it scans the
 * neighbours array. When every entry is served, it locks the player and reports the task won three
 * seconds later, but only if every serving matched. A served neighbour deactivates once the player
 * is over 20 units away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NeighbourTasks : MonoBehaviour {
    string[] items = { "Bulb", "Food", "Drinks" };
    int itemRequired;

    public int gotItem;
    public NeighbourTasks[] neighbours;
    private void Start() {
        gotItem = 0;
        // Random.Range with ints excludes the upper bound, so the index is 0, 1 or 2.
        itemRequired = Random.Range(0, items.Length);
        print(gameObject.name + " wants " + items[itemRequired]);
    }

    private void Update() {
        // A nonzero gotItem means served. The player is looked up by tag every frame.
        if(gotItem != 0 && Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position) > 20f) {
            gameObject.SetActive(false);
        }
    }

    public void ToUseClicked() {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        if(FindObjectOfType<InteractionManager>().ToPickUp == null) {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Sir can you please get me " + items[itemRequired], 3);
            Invoke("deleteDialog", 3);
        }
        else {
            gameObject.tag = "Untagged";
            // This is a substring test, so a held object named "Food_Plate" would match "Food".
            if(FindObjectOfType<InteractionManager>().ToPickUp.name.Contains(items[itemRequired])) {
                gotItem = 1;
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thanks a lot Sir...", 3);
                Invoke("deleteDialog", 3);
            }
            else {
                gotItem = -1;
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "This is not what I require, but thanks anyway. " + " :( ", 3);
                Invoke("deleteDialog", 3);
            }
            FindObjectOfType<Level8Manager>().resetItemPosition();
            int servedCount = 0;
            bool posOrNeg = true;
            // posOrNeg starts true and keeps being updated until the first -1 it meets. Once
            // false, it stays false, so one wrong serving among the entries decides a loss.
            for(int i = 0; i < neighbours.Length; i++) {
                if(neighbours[i].gotItem != 0) {
                    servedCount++;
                    if(posOrNeg) {
                        posOrNeg = neighbours[i].gotItem == 1 ? true : false;
                    }
                }
            }
            // Example: three entries served with 1, 1 and -1 give servedCount 3 and posOrNeg
            // false, so EndTaskLost runs after 3 seconds.
            if(servedCount == neighbours.Length) {
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                if(posOrNeg) {
                    Invoke("EndTaskWon", 3f);
                }
                else {
                    Invoke("EndTaskLost", 3f);
                }
            }
        }
    }

    void deleteDialog() {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, string.Empty, 3);
    }

    void EndTaskWon() {
        // Frees the player that was marked busy when the last neighbour was served, then reports
        // the result.
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

    void EndTaskLost() {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(false);
    }
}
