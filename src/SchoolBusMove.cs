/*
 * While BusMove is set, spins the wheels and drives the bus forward at 4 units per second until
 * world x reaches 195, then stops the wheels and looped sound and honks.
 */
using UnityEngine;

public class SchoolBusMove : MonoBehaviour {

    public bool BusMove;
    public WheelRotate[] wheel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(BusMove)
        {
            foreach(var wheelRotate in wheel)
            {
                wheelRotate.move = true;
            }
            transform.Translate(Vector3.forward * Time.deltaTime * 4);

            // Only world x is tested, so the bus halts only when heading toward larger x.
            if(transform.position.x >= 195)
            {
                BusMove = false;
                foreach (var wheelRotate in wheel)
                {
                    wheelRotate.move = false;
                }
                SoundManager.Instance.StopLoopedSound();
                SoundManager.Instance.PlaySound(GameManager.SoundState.BUSHORNSOUND);
            }
            
        }
		
	}
}
