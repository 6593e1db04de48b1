/*
 * Lets the player vacuum up this dirt patch. Entering its trigger while holding an item whose name
 * contains "vacuum" plays the vacuum animation and shows the item's first child for one second. It
 * then reports the removal to Level11aClean and destroys the patch at 1.6 seconds. Entering
 * without the vacuum shows a hint, which leaving the trigger hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class JunkPile : MonoBehaviour {

    bool clean;
    private void OnTriggerEnter(Collider c)
    {
        if (!clean)
        {
            if (c.gameObject.CompareTag("Player"))
            {
                // The null check comes first, so an empty hand falls through to the hint instead
                // of reading a name.
                if (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null && c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum"))
                {
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("vacuum");
                    GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
                    // Set before the timed steps, so re-entering during the 1.6 seconds cannot
                    // start a second clean or count the patch twice.
                    clean = true;
                    Invoke("HideVacuumair", 1);
                    Invoke("OnEnd", 1.6f);
                }
                else
                {
                    SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this dirt patch", 3);
                }
            }
        }
    }
    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this dirt patch", 3);
        }
    }

    /// <summary>
    /// Runs at one second, before OnEnd destroys this object at 1.6 s; the call to Remove here is
    /// what lowers Level11aClean's remaining count.
    /// </summary>
    void HideVacuumair()
    {
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        FindObjectOfType<Level11aClean>().Remove();
    }
    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Destroy(gameObject);
    }
}
