/*
 * Ends the current task through Level1Manager.Instance, then destroys this GameObject.
 */
using UnityEngine;

public class SelectedCloth : MonoBehaviour {

    public GameObject DoneButton;

    public void DoneSelection()
    {
        Level1Manager.Instance.OnEndTask();
        Destroy(this.gameObject);
    }
}
