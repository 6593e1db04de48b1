/*
 * Declares an empty MonoBehaviour with no members or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShovelButtonListener : MonoBehaviour {
	
}
