using UnityEngine;

public class deactive : MonoBehaviour {

    public GameObject arrow;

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
