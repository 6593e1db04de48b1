/*
 * Plays a pour-from-bottle action. Start caches the Animator and the scene's CharacterIK and sets
 * its level and rotation options. PlayUseBottleAnimation aims the left-hand IK at pickpoint,
 * disables this trigger, starts the Use animation and freezes the player, moving them to bottle if
 * it is set. One second later PlaySound plays the soda sound and clears Use. At 4.5 seconds, Reset
 * moves this object to a fixed pose, frees the player and reports to the first of MakeFoodTask,
 * BoilWater or Level13Manager found.
 */
using UnityEngine;

public class UseBottle : MonoBehaviour
{
    Animator anim;
    public GameObject bottle;
    public Transform pickpoint;
    CharacterIK characterIK;
    // Start is called before the first frame update
    void Start()
    {
        anim = this.GetComponent<Animator>();
        characterIK = FindObjectOfType<CharacterIK>();
        // These settings go on the single CharacterIK found in the scene, shared with any other
        // user of it.
        characterIK.LevelNo = 3;
        characterIK.FollowRotation = true;
    }
    public void PlayUseBottleAnimation()
    {
        // The hand reaches for pickpoint only while isActiveIK is true; Reset turns it off again.
        characterIK.Hand_Target_L = pickpoint;
        characterIK.isActiveIK = true;
        Invoke("PlaySound", 1f);
        this.GetComponent<BoxCollider>().enabled = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        anim.SetBool("Use", true);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0f);
        if (bottle)
        {
            GameObject.FindWithTag("Player").transform.position = bottle.transform.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles = bottle.transform.localEulerAngles;
        }
                // Reset runs 4.5 seconds after the start, 3.5 seconds after PlaySound.
                Invoke("Reset", 4.5f);
    }

    void PlaySound()
    {
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.ADDSODASOUND);
        anim.SetBool("Use", false);

    }
    public void Reset()
    {
        // The object returns to a fixed world pose rather than to one saved when it was picked.
        this.transform.position = new Vector3(200.16f, 1.278f, 19.444f);
        this.transform.localEulerAngles = new Vector3(270, 0, 0);
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        characterIK.isActiveIK = false;
        // The first match wins. MakeFoodTask receives this object's name to add to the pan.
        // BoilWater gets addedWater plus an objective step, and Level13Manager leads to a new
        // target. With none of them present, the objective just advances.
        if (FindObjectOfType<MakeFoodTask>())
        {
            FindObjectOfType<MakeFoodTask>().addItemsInPan(gameObject.name);
        }
        else if (FindObjectOfType<BoilWater>())
        {
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            FindObjectOfType<BoilWater>().addedWater = true;
        }
		else if (FindObjectOfType<Level13Manager>())
		{			
			// LevelTargets is looked up on its own, apart from the Level13Manager found above.
			FindObjectOfType<LevelTargets>().AssignTarget();
		}
        else
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
       
    }
}
