using UnityEngine;

/// <summary>
/// Holds no logic; it only marks the object it is attached to.
/// </summary>
public class show_particles : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
