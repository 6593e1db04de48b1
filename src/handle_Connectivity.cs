/*
 * Runs a wire puzzle with four houses. check_houses tests each unlit house's wires through their
 * PipeObject.isConnected flag. When every wire of a house is connected, it locks those wires,
 * swaps in their connected sprites, lights the house icon, launches an idle particle and enables
 * the sound. Once all four house flags are true, isPuzzleDone schedules switchscene, which turns
 * off the sparks, tells restoring_electricity the level is done and destroys this object. The
 * house flags are set only in check_houses.
 */
using UnityEngine;
using UnityEngine.UI;
public class handle_Connectivity : MonoBehaviour {
	public GameObject[] house1_wires;
	public GameObject[] house2_wires;
	public GameObject[] house3_wires;
	public GameObject[] house4_wires;

	public GameObject H1,H2,H3,H4;
	public Sprite lightedHouses;
	public bool house1,house2,house3,house4;
	/// <summary>
	/// Pool of particle effects, handed out by getParticle as the first entry whose object is
	/// inactive.
	/// </summary>
	public move_particles[] effect_particles;
	public GameObject soundEffect;
	public bool tutorial=true;
	void Start () {
		GameObject.Find("Jump Indicator").SetActive(false);
		SingletonForScripts<References>.Instance.MiniMapUI.GetComponentInParent<Canvas> ().enabled = false;

	}

	void Update () {
	

	}
	public void closeTutorial()
	{
		Destroy(GameObject.Find("help_Panel"));

	}
	void switchscene()
	{
		GameObject.Find("SparksElectrical").SetActive(false);
		FindObjectOfType<restoring_electricity>().leveldone();
		Destroy(gameObject);
	}
	public void isPuzzleDone(){
		if(house1 && house2 && house3 && house4)
		{
			// switchscene runs four seconds later; until all four flags are true the call does
			// nothing.
			Invoke("switchscene",4f);
		}
		return;

	}
	public void onPause() {
		FindObjectOfType<MenuManager>().OnButtonPress("Pause");
	}
	public void check_houses()
	{
		// check becomes true only if every wire reports connected; the break on the first
		// unconnected wire leaves it false. An empty house1_wires array also leaves it false, so
		// that house would never light.
		if(!house1)
		{
			bool check=false;
			foreach(GameObject obj in house1_wires)
			{
				if(obj.GetComponent<PipeObject>().isConnected)
				{
					check=true;
				}
				else
				{check=false;
					break;
				}
			}
			if(check==true)
			{
			
				house1=true;
				foreach(GameObject obj in house1_wires)
				{
					// Turning off raycastTarget stops the connected wires from receiving further
					// clicks.
					obj.GetComponent<Image>().raycastTarget=false;
					obj.GetComponent <Image>().sprite=obj.GetComponent<PipeObject>().connected;
				}
				
				H1.GetComponent<Image>().sprite=lightedHouses;
				// The particle for house 1 gets its house2 flag, house 2 gets house4, house 3 gets
				// house3 and house 4 gets house1.
				move_particles particle=getParticle();
				particle.gameObject.SetActive(true);
				particle.house2=true;
				soundEffect.GetComponent<AudioSource>().enabled=true;
			}
			
		}
		if(!house2)
		{
			
			bool check=false;
			foreach(GameObject obj in house2_wires)
			{
				if(obj.GetComponent<PipeObject>().isConnected)
				{
					check=true;
				}
				else
				{check=false;
					break;
				}
			}
			if(check==true)
			{
				
				house2=true;

				foreach(GameObject obj in house2_wires)
				{
					obj.GetComponent<Image>().raycastTarget=false;
					obj.GetComponent <Image>().sprite=obj.GetComponent<PipeObject>().connected;
				}
				
				H2.GetComponent<Image>().sprite=lightedHouses;
				move_particles particle=getParticle();
				particle.gameObject.SetActive(true);
				particle.house4=true;
				soundEffect.GetComponent<AudioSource>().enabled=true;

			}
			
		}
		if(!house3)
		{
			
			bool check=false;
			foreach(GameObject obj in house3_wires)
			{
				if(obj.GetComponent<PipeObject>().isConnected)
				{
					check=true;
				}
				else
				{check=false;
					break;
				}
			}
			if(check==true)
			{
				
			house3=true;

				foreach(GameObject obj in house3_wires)
				{
					obj.GetComponent<Image>().raycastTarget=false;
					obj.GetComponent <Image>().sprite=obj.GetComponent<PipeObject>().connected;
				}
				
				H3.GetComponent<Image>().sprite=lightedHouses;
				move_particles particle=getParticle();
				particle.gameObject.SetActive(true);
				particle.house3=true;
				soundEffect.GetComponent<AudioSource>().enabled=true;

			}
			
		}
		if(!house4)
		{
			bool check=false;
			foreach(GameObject obj in house4_wires)
			{
				if(obj.GetComponent<PipeObject>().isConnected)
				{
					check=true;
				}
				else
				{check=false;
					break;
				}
			}
			if(check==true)
			{
				
				
				house4=true;

				foreach(GameObject obj in house4_wires)
				{
					obj.GetComponent<Image>().raycastTarget=false;
					obj.GetComponent <Image>().sprite=obj.GetComponent<PipeObject>().connected;
				}
				
				H4.GetComponent<Image>().sprite=lightedHouses;
				move_particles particle=getParticle();
				particle.gameObject.SetActive(true);
				particle.house1=true;
				soundEffect.GetComponent<AudioSource>().enabled=true;

			}
			
		}

	}
	move_particles getParticle()
	{
		for(int i=0;i<effect_particles.Length;i++)
		{
			if(!effect_particles[i].gameObject.activeInHierarchy)
			{
				return effect_particles[i];
			}
		}
		// Returns null when every pooled effect is already active, so the pool needs a free entry
		// for each house that lights.
		return null;
	}
}
