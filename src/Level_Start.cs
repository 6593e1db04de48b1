/*
 * Shows MainWindow three seconds after start. Whenever References raises CheckForRoomDecorate, it
 * shows the tutorial and hand, then clears the flag so each request is handled once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level_Start : MonoBehaviour
{
    public GameObject MainWindow,hand,tutorial;
    // Use this for initialization
    void Start()
    {
      
        StartCoroutine(StartActivity());
    }
    IEnumerator StartActivity()
    {
        yield return new WaitForSeconds(3);
        MainWindow.SetActive(true);
    }
    void Update()
    {
        if(References.Instance.CheckForRoomDecorate == true)
        {
            tutorial.SetActive(true);
            hand.SetActive(true);
            References.Instance.CheckForRoomDecorate = false;
        }      
    }
}
