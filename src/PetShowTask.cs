/*
 * Stages a scene on the player's first entry into the trigger. It hides the pause button, switches
 * the camera to DogCamNew with zero height and distance, places the player and David at this
 * trigger's pose, and halts the dog at DogPos. Three seconds later, DogPlay sends the dog running
 * toward the player.
 */
using UnityEngine;

public class PetShowTask : MonoBehaviour
{
    public GameObject Dog;
    public Transform DogPos;
    public GameObject David;
    public bool reached;
    public Transform DogCamNew;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !reached)
        {
            // reached makes this staging run only once, even if the player re-enters.
            GameObject.FindGameObjectWithTag("PauseButton").SetActive(false);
            reached = true;
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            Camera.main.GetComponent<SmoothFollow>().target = DogCamNew;
            Camera.main.GetComponent<SmoothFollow>().height = 0;
            Camera.main.GetComponent<SmoothFollow>().distance = 0;
            GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
            GameObject.FindWithTag("Player").transform.position = transform.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = transform.localEulerAngles;
            // David is placed one unit along world z from the trigger, whatever direction the
            // trigger faces.
            David.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z+1);
            David.transform.localEulerAngles = transform.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", -0.2f);
            // Disabling DogWalk and setting speed to zero keep the dog at DogPos until DogPlay
            // sets the speed to 2.5.
            Dog.GetComponent<DogWalk>().enabled = false;
            Dog.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
            Dog.GetComponent<Animator>().SetBool("dogRun", false);
            Dog.GetComponent<Animator>().SetBool("dogWalk", false);
            Dog.transform.position = DogPos.position;
            Dog.transform.rotation = DogPos.rotation;
            Invoke("DogPlay",3);
        }
    }

    void DogPlay()
    {
        Dog.GetComponent<Animator>().SetBool("dogRun", true);
        Dog.GetComponent<Animator>().SetBool("dogWalk", false);
        Dog.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 2.5f;
        // The destination is the player's position at this moment and is not updated later.
        Dog.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(GameObject.FindWithTag("Player").transform.position);
    }
}
