using UnityEngine;

/// <summary>
/// Hides the arrow when any collider enters this trigger. The other object is not checked.
/// </summary>
public class trigger_arrow : MonoBehaviour {

   
	public GameObject Player;
    public GameObject arrow;

    CharacterIK characterIK;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {


        arrow.SetActive(false);

      
      
       
    }
}
