/*
 * A dirty patch that the player clears by entering it with the right tool. A grass-flagged patch
 * is cleared when the LawnMower collider enters while a LawnTask exists. A dirt-flagged patch is
 * cleared when the player enters holding an item whose name contains "vacuum". Clearing sets clean
 * so later entries are ignored, locks the player and stops their motion; OnEnd then unlocks them
 * and destroys the patch. Entering empty-handed shows a prompt that OnTriggerExit hides.
 */
using System.Collections.Generic;
using UnityEngine;

public class CleanTask : MonoBehaviour
{

    public bool grass = false;
    public bool dust = false;
    public bool dirt = false;
    bool clean = false;

    void OnTriggerEnter(Collider c)
    {
        if (!clean)
        {
            // A mower entering a grass patch returns here even when no LawnTask exists, so it
            // never reaches the player checks below.
            if (c.gameObject.transform.name.Contains("LawnMower") && grass)
            {
                if (FindObjectOfType<LawnTask>())
                {
                    c.gameObject.GetComponent<LawnMowerTask>().LeaveShowHide(true);
                    clean = true;
                    GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                    GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                    FindObjectOfType<LawnTask>().Remove();
                    // HideLeaves and OnEnd both run after half a second, whereas the vacuum path
                    // lets its effect run for one second and removes the patch at 1.6 seconds.
                    Invoke("HideLeaves", 0.5f);
                    Invoke("OnEnd", 0.5f);
                }
                return;
            }
            else
            {
                if (dirt && c.gameObject.CompareTag("Player"))
                {
                    if (c.gameObject.GetComponent<InteractionManager>().ToPickUp != null)
                    {
                        if (c.gameObject.GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum") && dirt)
                        {
                            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
                            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("vacuum");
                            GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(true);
                            clean = true;
                            Invoke("HideVacuumair", 1f);
                            Invoke("OnEnd", 1.6f);
                        }
                    }
                    else
                    {

                        // Only reached with nothing held, since holding any other item shows
                        // nothing; both prompts sit inside the dirt check, so the grass text
                        // appears only on a patch flagged both ways.
                        if (c.gameObject.CompareTag("Player"))
                        {
                            
                            if (grass)
                            {
								SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this grass patch", 3);

                            }
                            if (dirt)
                            {
                                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "clean this dirt patch", 3);

                            }
                        }

                    }
                }
            }
        }

    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.CompareTag("Player"))
        {
            if (grass)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this grass patch", 3);

            }
            if (dirt)
            {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "clean this dirt patch", 3);

            }
        }
    }



    void HideLeaves()
    {
        // Finds the mower through the player's ToUse, so the mower must still be the used object
        // when this runs.
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToUse.gameObject.GetComponent<LawnMowerTask>().LeaveShowHide(false);
        // The effect takes the patch's horizontal position but a fixed height.
        Instantiate(Resources.Load("Effects/grasscut"), new Vector3(transform.position.x, -0.174f, transform.position.z), Quaternion.identity);
    }

    void HideVacuumair()
    {
        GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp.transform.GetChild(0).gameObject.SetActive(false);
        // Like the mower path, the vacuum path calls LawnTask.Remove, so a LawnTask must exist
        // when this runs.
        FindObjectOfType<LawnTask>().Remove();
    }

    void OnEnd()
    {
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        Destroy(gameObject);
    }
}
