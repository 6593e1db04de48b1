using UnityEngine;

/// <summary>
/// One-shot pickup or marker that removes itself the first time the player touches it.
/// </summary>
public class ObjectDestroyOnTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
