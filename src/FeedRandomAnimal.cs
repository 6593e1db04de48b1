/*
 * Each time the component is enabled, it activates one randomly picked animal. The integer range
 * excludes Animals.Length.
 */
using UnityEngine;

public class FeedRandomAnimal : MonoBehaviour
{

    public GameObject[] Animals;

    void OnEnable()
    {
        Animals[Random.Range(0, Animals.Length)].SetActive(true);
    }
}
