/*
 * Empty menu behaviour with unused Start and Update callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuScript : MonoBehaviour 
{
	void Start () 
	{
		
	}
	

	void Update ()
	{
		
	}
    
}
