using UnityEngine;

public class LevelEndTigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Completes the quest task on every player entry; nothing here keeps it from firing more than
    /// once.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            FindObjectOfType<QuestSystem>().TaskComplete();
        }
    }
}
