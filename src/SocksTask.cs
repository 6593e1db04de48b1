using UnityEngine;

public class SocksTask : MonoBehaviour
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
    /// Neither method here is called from this class.
    /// </summary>
    void GetSocks()
    {
        this.gameObject.GetComponent<Animator>().SetTrigger("pickBottle");
    }
    void PickInHand()
    {

    }
}
