/*
 * On start, raises the shared CheckHandArrow flag on References and makes both the "Count" text
 * and the Image on its parent visible.
 */
using UnityEngine;

public class CollectGarbageTask : MonoBehaviour
{
    public GameObject[] garbage;
    void Start()
    {
        SingletonForScripts<References>.Instance.CheckHandArrow = true;
        GameObject.Find("Count").GetComponent<UnityEngine.UI.Text>().enabled = true;
        GameObject.Find("Count").gameObject.transform.parent.gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
