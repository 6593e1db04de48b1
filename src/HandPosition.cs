/*
 * Drives how the player character picks up, carries, places and drops scene objects. It chooses
 * animator parameters, the hand to parent to, a local pose and follow-up task calls from the held
 * object's name and tag and from which level components exist in the scene. PickAnimate starts an
 * interaction for InteractionManager.ToPickUp and sets lookRotate so Update turns the body toward
 * it, then fires one animator trigger or acts directly. PickInHand attaches the object when Grabed
 * is false and releases or stores it when Grabed is true, and PositionRotationBaseOnName applies
 * the per-name local pose after parenting. Grabed, basketInHand and InteractionManager's ToPickUp
 * and isBussyinPicking are the state these steps share, and SetPicked finishes tutorials and
 * objectives one second after most attaches.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// PlayerController and InteractionManager are read through GetComponent on this same GameObject
/// each time they are needed, so both must be present on it. CharacterIK is reached both that way
/// and through FindObjectOfType.
/// </summary>
public class HandPosition : MonoBehaviour {
	/// <summary>
	/// Signature for onPickItem listeners; the argument is an item label, and the only value raised
	/// in this class is "Shovel".
	/// </summary>
	public delegate void OnPickItem(string name);

	/// <summary>
	/// Taken from PlayerController.ani in Start rather than from this GameObject's own Animator.
	/// Triggers and bools in this class go to it, except where the Player-tagged object's Animator
	/// is fetched directly.
	/// </summary>
	protected Animator animator;
	/// <summary>
	/// Gates the left-hand IK in OnAnimatorIK together with target; nothing in this class sets it.
	/// </summary>
	public bool isActive;
	/// <summary>
	/// Left-hand IK goal; when isActive is true both its position and its rotation are followed.
	/// </summary>
	public Transform target;
	/// <summary>
	/// Attach points used by PickInHand: most PickupItem objects go to RightHand, the shopping
	/// basket, Plate and card items to LeftHand, and everything else to Hand. Storing an item in
	/// the basket takes LeftHand's first child as the basket.
	/// </summary>
	public Transform Hand, RightHand, LeftHand;
	/// <summary>
	/// World position copied onto an item right after it is parented to RightHand in the long name
	/// list of PickInHand.
	/// </summary>
	public Transform PositionforBowl;
	[HideInInspector]
	public bool lookRotate; 
	[HideInInspector]
	public bool basketInHand;
	[HideInInspector]
	public bool Grabed;
	[HideInInspector]
	public GameObject Trash;

	/// <summary>
	/// Static, so listeners hear picks from every HandPosition instance; it is null while nobody
	/// has subscribed, which is why each raise checks for null first.
	/// </summary>
	public static event OnPickItem onPickItem;

	/// <summary>
	/// Splits WaterThrow into two phases: false means the next call starts the effect, true means
	/// the next call finishes the task. This class never resets it, so every call after the first
	/// takes the finishing branch.
	/// </summary>
	bool waterThrowen;

	/// <summary>
	/// Caches the animator used by OnAnimatorIK and the animation helpers; until this has run,
	/// animator is null and OnAnimatorIK does nothing.
	/// </summary>
	void Start () {
		animator = GetComponent<PlayerController> ().ani;
	}

	/// <summary>
	/// Unity calls this during the IK pass of animator layers that have IK enabled. Only the left
	/// hand is driven, with position and rotation weights of 1, so the hand is pinned exactly on
	/// target instead of blending with the animation.
	/// </summary>
	void OnAnimatorIK () {
		if (animator && isActive) {
			if (target != null) {
				animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1);
				animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1);
				animator.SetIKPosition (AvatarIKGoal.LeftHand, target.position);
				animator.SetIKRotation (AvatarIKGoal.LeftHand, target.rotation);
			}
		}
	}

	/// <summary>
	/// While lookRotate is set, turns the player toward the pickup or use target. RotateTowards
	/// limits the turn to 2 radians per second: at 60 frames per second deltaTime is about 0.0167,
	/// so one frame turns at most about 0.033 radians, roughly 1.9 degrees. The zero magnitude
	/// delta keeps the result at the length of transform.forward.
	/// </summary>
	void Update () {
		if (lookRotate) {
			if (GetComponent<InteractionManager> ().ToPickUp != null) {
				// The direction keeps its vertical component, so a target above or below the
				// player tilts the facing as well as turning it.
				Vector3 _direction = (GetComponent<InteractionManager> ().ToPickUp.transform.position - transform.position);
				Vector3 newDirection = Vector3.RotateTowards (transform.forward, _direction, 2 * Time.deltaTime, 0.0F);
				transform.rotation = Quaternion.LookRotation (newDirection);
			}
			// When ToPickUp and ToUse are both set, this block starts from the rotation the block
			// above just applied and turns it further toward ToUse in the same frame.
			if (GetComponent<InteractionManager> ().ToUse != null) {
				Vector3 _direction = (GetComponent<InteractionManager> ().ToUse.transform.position - transform.position);
				Vector3 newDirection = Vector3.RotateTowards (transform.forward, _direction, 2 * Time.deltaTime, 0.0F);
				transform.rotation = Quaternion.LookRotation (newDirection);
			}
		}
	}
	public void SetIKOn () {
	}

	public void SetIkOff () {
	}

	/// <summary>
	/// Only acts when the current use target carries a PostTask; any other ToUse, or none, is
	/// ignored.
	/// </summary>
	void StickPoster(){
		if(GetComponent<InteractionManager> ().ToUse && GetComponent<InteractionManager> ().ToUse.GetComponent<PostTask> ())
			GetComponent<InteractionManager> ().ToUse.GetComponent<PostTask> ().ResetPoster ();
	}

	/// <summary>
	/// Sets the same BasketPicked flag that ShoppingTask and the basket case of
	/// PositionRotationBaseOnName set.
	/// </summary>
	void ShoppingItemPicked(){
		animator.SetBool ("BasketPicked", true);
	}

	/// <summary>
	/// Releases the busy state on the object tagged Player, looked up by tag on each call, rather
	/// than on this GameObject's PlayerController.
	/// </summary>
	void EndPoster(){
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;
	}

	void EndShovel(){
		FindObjectOfType<CleanSnow> ().EndShovel ();
	}

	/// <summary>
	/// Looks the object named SnowPlayer up by name; without such an object the call does nothing.
	/// </summary>
	public void PlayerThrowSnowBall(){
		if(GameObject.Find("SnowPlayer") != null)
			GameObject.Find ("SnowPlayer").GetComponent<PlayerSnowBall> ().PlayerThrowSnowBall ();
	}

	/// <summary>
	/// Two-step handler. The first call reveals the water effect on the held item and plays the
	/// throw sound. The next call advances the objective, destroys the item and clears ToPickUp and
	/// Grabed so the hands are empty again.
	/// </summary>
	public void WaterThrow(){
		if (!waterThrowen) {
			waterThrowen = true;

			// Passing true includes inactive children, so a disabled effect object can still be
			// found and switched on; the search also covers the item itself, and only the first
			// name containing Effect is enabled.
			foreach (var item in FindObjectOfType<InteractionManager>().ToPickUp.GetComponentsInChildren<Transform>(true)) {
				if (item.name.Contains ("Effect")) {
					item.gameObject.SetActive (true);
					break;
				}
			}

			// The throw sound plays once, on the first call only.
			SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.THROWWATER);
		} else {
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
			// Destroy takes effect at the end of the frame, but ToPickUp is cleared right away so
			// later code in this frame no longer sees the item.
			Destroy (GetComponent<InteractionManager> ().ToPickUp);
			GetComponent<InteractionManager> ().ToPickUp = null;
			Grabed = false;
		}
	}

	/// <summary>
	/// PickAnimate's boil-water branch invokes this half a second after setting a jug hand target.
	/// It attaches the jug through PickInHand, then points the right-hand IK at the object named
	/// HandPostion, clears the left-hand target and ends at weight 0.8.
	/// </summary>
	void JugPick2(){
		PickInHand ();
		FindObjectOfType<CharacterIK> ().weight = 0;
		FindObjectOfType<CharacterIK> ().Hand_Target_L = null;
		FindObjectOfType<CharacterIK> ().Hand_Target_R = GameObject.Find ("HandPostion").transform;
		FindObjectOfType<CharacterIK> ().weight = 0.8f;
	}
	/// <summary>
	/// Same sequence as JugPick2: attach, then the right-hand IK target moves to HandPostion with
	/// the left target cleared and weight 0.8.
	/// </summary>
	void pick_Chocobox(){
		PickInHand ();
		FindObjectOfType<CharacterIK> ().weight = 0;
		FindObjectOfType<CharacterIK> ().Hand_Target_L = null;
		FindObjectOfType<CharacterIK> ().Hand_Target_R = GameObject.Find ("HandPostion").transform;
		FindObjectOfType<CharacterIK> ().weight = 0.8f;
	}

	/// <summary>
	/// Parents Trash under the first child of InteractionManager.TrashStick and zeroes its local
	/// position and rotation, so it sits at that child's pivot and follows the stick.
	/// </summary>
	void OnStick(){
		Trash.transform.SetParent (GetComponent <InteractionManager>().TrashStick.transform.GetChild(0).transform);
		Trash.transform.localPosition = Vector3.zero;
		Trash.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Destroys the carried trash, clears the reference and frees the player from the busy state.
	/// </summary>
	void ThrowTrash(){
		Destroy (Trash);
		Trash = null;
		GetComponent<PlayerController> ().isBusy = false;
	}

	/// <summary>
	/// Only acts in a scene with a MiniGolf component; the force itself comes from
	/// MiniGolf.AddForceToBall.
	/// </summary>
	void ChipGolfBall(){
		if (FindObjectOfType<MiniGolf> ()) {
			FindObjectOfType<MiniGolf> ().AddForceToBall ();
		}
	}

	/// <summary>
	/// Invoked 1.5 seconds after a held Glass is put down in PickAnimate. It turns CharacterIK off,
	/// fires the normal trigger and sets the object named Glass back to scale 1, undoing the 0.8,
	/// 0.9, 0.9 scale its hold pose applied.
	/// </summary>
	void ResetLevel10(){
		GetComponent<CharacterIK> ().isActiveIK = false;
		animator.SetTrigger ("normal");

		GameObject.Find ("Glass").transform.localScale = new Vector3 (1, 1, 1);

	}

	/// <summary>
	/// Sets the basket pose flag before PickInHand attaches the item, then releases the busy state
	/// on the Player-tagged object.
	/// </summary>
	void ShoppingTask(){
		animator.SetBool ("BasketPicked", true);
		PickInHand ();
		GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;

	}
	/// <summary>
	/// Starts a pick or drop for InteractionManager.ToPickUp, which must be set because its tag is
	/// read unconditionally below. Grabed selects the pick or drop variant of each case. The first
	/// matching name or scene test in the chain wins, so order matters: Toolbox, for example, is
	/// caught by the plant branch before the later Tool branches.
	/// </summary>
	public void PickAnimate () {
		Debug.Log ("Picking Animation");
		// Marks the interaction as in progress; PickInHand clears it again on each of its paths.
		GetComponent<InteractionManager> ().isBussyinPicking = true;
		if (GetComponent<InteractionManager> ().ToPickUp != null) {
			// The pick-up tutorial is hidden only when there is a target to pick.
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide (_tutorial.PickUp, false);
		}
		// The player turns toward the item only for a pick; while holding something it keeps its
		// current facing.
		if (!Grabed) {
			lookRotate = true;
		}

		// The walk button stays hidden for the interaction; PickInHand shows it again as its first
		// step.
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk, false);
		// Items tagged wrongItem get the pickitem trigger whether they are picked or dropped, and
		// skip all of the name-based handling below.
		if (GetComponent<InteractionManager> ().ToPickUp.CompareTag ("wrongItem")) {
            if (GetComponent<InteractionManager> ().ToPickUp.CompareTag ("wrongItem") && !Grabed) {
				animator.SetTrigger ("pickitem");
			}
            else if (GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem") && Grabed)
            {
                animator.SetTrigger("pickitem");
            }
        } else {
			
			// Switches off the hint children PickUpItemEffect, glow and Arrow. Transform.Find
			// without a path matches exact names of direct children only, so deeper or renamed
			// children stay on.
			if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("PickUpItemEffect")) {
				GetComponent<InteractionManager> ().ToPickUp.transform.Find ("PickUpItemEffect").gameObject.SetActive (false);
			}

			if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("glow")) {
				GetComponent<InteractionManager> ().ToPickUp.transform.Find ("glow").gameObject.SetActive (false);
			}
			if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("Arrow")) {
				GetComponent<InteractionManager> ().ToPickUp.transform.Find ("Arrow").gameObject.SetActive (false);
			}

			// In the cake scene, an ungrabbed Egg, ChickenBowl, choco_Bowl or Deeppan_Bowl calls
			// CopyTransform on the Player-tagged object with the item's marker child. These are
			// exact name tests, and execution then continues into the chain below, so choco_Bowl
			// and Deeppan_Bowl can also reach the Bowl branches.
			if (FindObjectOfType<MakeCake> ()) {
				if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name == "Egg") {
					if (!Grabed) {
						if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("egg_pos")) {
							GameObject.FindWithTag ("Player").CopyTransform (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("egg_pos").transform);
						}
					}
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name == "ChickenBowl") {
					if (!Grabed) {
						if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("whitebol_pos")) {
							GameObject.FindWithTag ("Player").CopyTransform (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("whitebol_pos").transform);
						}
					}
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name == "choco_Bowl") {
					if (!Grabed) {
						if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("choco_pos")) {
							GameObject.FindWithTag ("Player").CopyTransform (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("choco_pos").transform);
						}
					}
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name == "Deeppan_Bowl") {
					if (!Grabed) {
						if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("deeppan_pos")) {
							GameObject.FindWithTag ("Player").CopyTransform (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("deeppan_pos").transform);
						}
					}
				}
			}

			// Tyres are handed to Level6_FixCar entirely: picking calls OnTyrePicked, dropping
			// calls OnTyreDropped, and the return skips every trigger below.
			if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("tyre") && FindObjectOfType<Level6_FixCar> ()) {
				if (!Grabed) {
					FindObjectOfType<Level6_FixCar> ().OnTyrePicked ();
				} else {
					FindObjectOfType<Level6_FixCar> ().OnTyreDropped ();
				}

				return;
			}

			// The furniture trigger is set without leaving the method, so the chain below also
			// runs for these names.
			if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Cube")) {
				if (!Grabed) {
					animator.SetTrigger ("FurniturePick");
				} else {
					animator.SetTrigger ("FurnitureDrop");

				}
			}

			// Dropping a Glass bypasses the trigger chain. The player is placed at DropPosPlayer
			// with its motion float at 0, both hands get IK targets LHand and RHand at weight 0.2,
			// and PickInHand releases the glass at once; ResetLevel10 undoes the IK and the scale
			// 1.5 seconds later.
			if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Glass") && Grabed) {
				Transform dropPos = GameObject.Find ("DropPosPlayer").transform;
				GameObject.FindWithTag ("Player").transform.position = dropPos.position;
				GameObject.FindWithTag ("Player").transform.localEulerAngles = dropPos.localEulerAngles;
				GameObject.FindWithTag ("Player").GetComponent<Animator> ().SetFloat ("motion",0);
				GetComponent<CharacterIK> ().Hand_Target_L = GameObject.Find ("LHand").transform;
				GetComponent<CharacterIK> ().Hand_Target_R = GameObject.Find ("RHand").transform;
				GetComponent<CharacterIK> ().weight = 0.2f;
				GetComponent<CharacterIK> ().isActiveIK = true;
				PickInHand ();
				Invoke ("ResetLevel10", 1.5f);
			} else {


				// Names containing RABBIT, CHICKEN, Cat or Kid use the pet triggers. Contains is
				// case-sensitive, so Cat_01 matches but cat_01 does not.
				if ((GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("RABBIT") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("CHICKEN") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Cat") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Kid")) && !Grabed) {
					animator.SetTrigger ("petpick");
				} else if ((GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("RABBIT") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("CHICKEN") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Cat") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Kid")) && Grabed) {
					animator.SetTrigger ("petdrop");
                }
                else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco5") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco4") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("cloths") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Plant") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Glass") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Toolbox")) && !Grabed)
                {
                    // Glass is in this pick list but not in the put-down list below, because a
                    // held Glass was already handled before the chain.
                    animator.SetTrigger("pickupplant");
                }
                else if ((GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco5") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Deco4") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("cloths") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Plant") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Toolbox")) && Grabed)
                {
                    animator.SetTrigger("pickdownplant");
                }
                else if ((GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Crisps") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("ball") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("book") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("paper") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Sponge") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("fireextinguisher")) && !Grabed)
                {
                    // The generic pickitem list. Since Contains is case-sensitive, ball matches
                    // names such as ball_red but not FootBall, which has its own branches further
                    // down.
                    animator.SetTrigger("pickitem");
                }
                else if (FindObjectOfType<BoilWater>() && !Grabed)
                {
                    // In the boil-water scene any item not matched above is handled as the jug:
                    // the right-hand IK target becomes Level7Manager.JugHandPos with LevelNo 3 and
                    // weight 0.7, and JugPick2 runs half a second later to attach it.
                    FindObjectOfType<CharacterIK>().Hand_Target_L = null;
                    FindObjectOfType<CharacterIK>().Hand_Target_R = FindObjectOfType<Level7Manager>().JugHandPos;
                    FindObjectOfType<CharacterIK>().LevelNo = 3;
                    FindObjectOfType<CharacterIK>().weight = 0.7f;
                    FindObjectOfType<CharacterIK>().isActiveIK = true;
                    Invoke("JugPick2", 0.5f);
                }

                else if (FindObjectOfType<Level12aManager>())
                {
                    // Any remaining item in a scene with Level12aManager gets FruitPick for both
                    // pick and drop, since Grabed is not checked here.
                    animator.SetTrigger("FruitPick");
                }
                else if (FindObjectOfType<BoilWater>() && Grabed)
                {
                    // Dropping in the boil-water scene moves the player to
                    // Level7Manager.DropPosition, clears PickJug, fires WaterThrow, hides the
                    // pickup button and tells BoilWater the water reached the screen.
                    transform.CopyTransform(FindObjectOfType<Level7Manager>().DropPosition);
                    animator.SetBool("PickJug", false);
                    animator.SetTrigger("WaterThrow");
                    SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton, false);
                    FindObjectOfType<BoilWater>().WaterDroppedOnScreen();
                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Shovel") && !Grabed)
                {
                    // The shovel has no pick trigger here: listeners hear it through onPickItem,
                    // PickInHand attaches it after 0.35 seconds through Invoke, and snow cleaning
                    // starts at once if a CleanSnow exists.
                    if (onPickItem != null)
                        onPickItem("Shovel");
                    Invoke("PickInHand", .35f);
                    if (FindObjectOfType<CleanSnow>())
                        FindObjectOfType<CleanSnow>().StartCleaning();
                }

                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Sponge") && Grabed) {
					animator.SetTrigger ("pickitem");
				}
				else if ((GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Meat") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Spray")) && !Grabed) {
					// Meat and Spray both use bbgdrop for the pick; only Meat has a drop case, so
					// a held Spray continues to the later tests.
					animator.SetTrigger ("bbgdrop");
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Meat") && Grabed) {
					animator.SetTrigger ("bbgdrop");

				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("vacuum") && !Grabed) {
					// Picking a vacuum uses broomstill; there is no vacuum-specific drop case in
					// this chain.
					animator.SetTrigger ("broomstill");
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Shovel") && !Grabed) {
					if (onPickItem != null)
						onPickItem ("Shovel");
					animator.SetTrigger ("pick");
					if (FindObjectOfType<CleanSnow> ())
						FindObjectOfType<CleanSnow> ().StartCleaning ();
				} else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Socks") && !Grabed || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Teddy"))
                {
                    Debug.Log("Drop 2");

				
                    animator.SetTrigger("pickSocks");
					// When Constants.selectedLevel is 0 this pick also advances ArrowsController
					// to its next arrows; the DogFood and SchoolBag picks do the same for levels 2
					// and 1.
					if (Constants.selectedLevel == 0) {

						FindObjectOfType<ArrowsController> ().ActivateNextArrows ();
					}
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Socks") && Grabed) { 
					// Putting socks down fires pickBottle on both the player and the SocksTask
					// object's own Animator, so both animations start in the same frame.
					animator.SetTrigger ("pickBottle");
					FindObjectOfType<SocksTask> ().gameObject.GetComponent<Animator> ().SetTrigger ("pickBottle");
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("DogFood") && !Grabed) {
					animator.SetTrigger ("pickBottle");
					if (Constants.selectedLevel == 2) {
						FindObjectOfType<ArrowsController> ().ActivateNextArrows ();
					}
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("DogFood") && Grabed) {
					animator.SetTrigger ("pickitem");
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("bag") && !Grabed) {

					animator.SetTrigger ("petpick");
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("bag") && Grabed) {

					animator.SetTrigger ("petdrop");
				} else if ((GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("SchoolBag") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Baby")) && !Grabed) {
					animator.SetTrigger ("pickBag");
					if (Constants.selectedLevel == 1) {
					
						FindObjectOfType<ArrowsController> ().ActivateNextArrows ();
					}
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Baby") && Grabed) {
					// Dropping the Baby clears holdBag and releases it straight away through
					// PickInHand instead of waiting for a trigger.
					animator.SetBool ("holdBag", false);
					PickInHand ();
				} else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("SchoolBag") && Grabed) {
					// Dropping the school bag shows the walk button again and hands lunch over
					// through GiveLunchToChildren when present; PickInHand is not called here.
					SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk, true);
					if (FindObjectOfType<GiveLunchToChildren> ()) {
						FindObjectOfType<GiveLunchToChildren> ().GiveLunch ();
					}
				}
                else if(GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Seeds"))
                {
                    // Held seeds in a scene with Level4_Seeds are planted; every other case,
                    // including the first pick, plays bbgdrop.
                    if(Grabed && FindObjectOfType<Level4_Seeds>())
                    {
                        FindObjectOfType<Level4_Seeds>().PlantSeeds();
                    }
                    else
                    {
                        animator.SetTrigger("bbgdrop");
                    }
                    
                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Tool") && !Grabed)
                {
                    animator.SetTrigger("pickitem");

                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("WaterCan"))
                {
                    // A held watering can waters through Level4_Watering instead of being dropped;
                    // picking it fires pickitem and hides that component's arrow. Both paths need
                    // a Level4_Watering in the scene.
                    if (Grabed)
                    {
                        FindObjectOfType<Level4_Watering>().WateringCan();
                    }
                    else
                    {
                        animator.SetTrigger("pickitem");
                        FindObjectOfType<Level4_Watering>().arrow.gameObject.SetActive(false);
                   }


                } else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Pipe") && !Grabed) {
					// Picking a pipe also switches on the element at index 1 of FixPipe.glows.
					animator.SetTrigger ("pickBag");
					FindObjectOfType<FixPipe> ().glows [1].SetActive (true);
				}
				else if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Tool") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Pipe") && Grabed) {
					animator.SetBool ("holdBag", false);
					PickInHand ();
				} else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Bowl") && !Grabed)
                {
                    // Bowls are attached or released at once through PickInHand, with holdBag true
                    // while carrying and false when putting down; the ICe branches below follow
                    // the same pattern.
                    animator.SetBool("holdBag", true);
                    Debug.Log("HoldGag");
                    PickInHand();
                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Bowl") && Grabed)
                {
                    animator.SetBool("holdBag", false);
                    PickInHand();
                }

                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("ICe") && !Grabed)
                {
                    animator.SetBool("holdBag", true);
                    PickInHand();
                    Debug.Log("ICE Point");


                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("ICe") && Grabed)
                {
                    animator.SetBool("holdBag", false);
                    PickInHand();
                    Debug.Log("ICE Point2");


                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("PlateBBQ") && !Grabed)
                {
                    // Picking the BBQ plate marks the FindPetFood component on the object named
                    // Grill as having a plate. When no DropTask, DogFoodTask or
                    // GiveLunchToChildren path applies, PickInHand later keeps this plate in hand
                    // with Grabed still true.
                    GameObject.Find ("Grill").GetComponent<FindPetFood> ().hasPlate = true;
                    animator.SetBool("holdBag", true);
                    PickInHand();
                }
                else if ((GetComponent<InteractionManager>().ToPickUp.tag == "PickupItem") && basketInHand)
                {
                    Debug.Log("Tags.PickupItem1");

                    // With the basket held, another PickupItem is faced directly and passed to
                    // PickInHand; since Grabed is already true from the basket, PickInHand takes
                    // its basket branch and stores the item.
                    transform.LookAt(GetComponent<InteractionManager>().ToPickUp.transform);
                    animator.SetBool("BasketPicked", false);
                    animator.SetTrigger("ShoppingPick");
                    PickInHand();
                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("PaintBucket") && !Grabed)
                {
                    // Picking the paint bucket disables its BoxCollider now. PickInHand's bucket
                    // attach sets BasketPicked, and the drop here releases the bucket and clears
                    // that flag.
                    animator.SetTrigger("pickBottle");
                    GetComponent<InteractionManager>().ToPickUp.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("PaintBucket") && Grabed)
                {
                    PickInHand();
                    animator.SetBool("BasketPicked", false);

                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("toppings") && !Grabed)
                {
                    // Toppings follow the paint bucket pattern: a pickBottle trigger with the
                    // collider disabled on pick, and an immediate PickInHand release on drop.
                    animator.SetTrigger("pickBottle");
                    GetComponent<InteractionManager>().ToPickUp.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("toppings") && Grabed)
                {
                    PickInHand();
                    animator.SetBool("pickBottle", false);

                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("PaintBrush"))
                {
                    // PaintBrush fires pickitem for both pick and drop.
                    animator.SetTrigger("pickitem");
                }
                else if (FindObjectOfType<CleanRoom>() && !GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("FootBall") && !Grabed)
                {
                    // In the clean-room scene every remaining item except FootBall counts as a
                    // toy: picking advances CleanRoom.NextToy, dropping fires pickSocks.
                    animator.SetTrigger("pickitem");
                    Debug.Log("Next Call");
                    FindObjectOfType<CleanRoom>().NextToy();
                }
                else if (FindObjectOfType<CleanRoom>() && !GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("FootBall") && Grabed)
                {
                    Debug.Log("Drop 3");
                    animator.SetTrigger("pickSocks");
                }

                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("FootBall") && !Grabed)
                {
                    // FootBall uses pickBag both ways and advances NextToy on pick, which requires
                    // a CleanRoom in the scene.
                    animator.SetTrigger("pickBag");
                    Debug.Log("Next Call");

                    FindObjectOfType<CleanRoom>().NextToy();
                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("FootBall") && Grabed)
                {
                    animator.SetTrigger("pickBag");
                }
                else if (FindObjectOfType<DecorateRoom>())
                {
                    // Cake and Gift attach or release at once with holdBag, and only Cake advances
                    // DecorateRoom.NextToy. Balloons use BasketPicked instead and advance on pick.
                    // Anything else in this scene gets the plain pick trigger for both pick and
                    // drop.
                    if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Cake") || GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Gift"))
                    {
                        if (!Grabed)
                        {
                            animator.SetBool("holdBag", true);
                            PickInHand();
                            if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Cake"))
                            {
                                FindObjectOfType<DecorateRoom>().NextToy();
                            }
                        }
                        else
                        {
                            animator.SetBool("holdBag", false);
                            PickInHand();
                        }
                    }
                    else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Balloons") && !Grabed)
                    {
                        animator.SetBool("BasketPicked", true);
                        PickInHand();
                        FindObjectOfType<DecorateRoom>().NextToy();
                    }
                    else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("Balloons") && Grabed)
                    {
                        animator.SetBool("BasketPicked", false);
                        PickInHand();
                    }

                    else
                    {
                        animator.SetTrigger("pick");
                    }

                }
                else if (GetComponent<InteractionManager>().ToPickUp.gameObject.name.Contains("CupboardKey") && !Grabed)
                {
                    // Picking the key records it in ScavengerHunt and enables the BoxCollider on
                    // its cupboardTrigger, so that trigger is active only once the key has been
                    // picked.
                    animator.SetTrigger("pickitem");
                    if (FindObjectOfType<ScavengerHunt>())
                    {
                        FindObjectOfType<ScavengerHunt>().keyInHand = true;
                        FindObjectOfType<ScavengerHunt>().cupboardTrigger.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else
                {
                    // Fallback for every item that matched no test above, for both pick and drop.
                    animator.SetTrigger("pick");
                }
			}
		}
	}

	/// <summary>
	/// Attaches ToPickUp when Grabed is false and releases or stores it when Grabed is true. Every
	/// path, early returns included, clears isBussyinPicking. PositionRotationBaseOnName runs after
	/// SetParent because its values are local to the new parent.
	/// </summary>
	public void PickInHand () {	
		SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.walk, true);
		lookRotate = false;
		// With ToPickUp null nothing is attached and Grabed stays false; only the walk button,
		// lookRotate and isBussyinPicking are reset.
		if (!Grabed) {
			if (GetComponent<InteractionManager> ().ToPickUp) {
				SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
				// wrongItem objects leave the pickup button as it is.
				if (!GetComponent<InteractionManager> ().ToPickUp.CompareTag ("wrongItem")) {
					SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
				}
				// NavMeshAgent, WanderingAI and Animator on the item are switched off so it does
				// not move or animate on its own while parented to the hand; the drop path
				// restores the Animator and agent for items with a NavMeshAgent.
				if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<NavMeshAgent> ()) {
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<NavMeshAgent> ().enabled = false;
				}
				if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<WanderingAI> ()) {
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<WanderingAI> ().enabled = false;
				}
				if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<Animator> ()) {
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<Animator> ().enabled = false;
				}
				// A wrongItem loses its Rigidbody entirely, so physics no longer moves it while
				// held; nothing in this class adds one back.
				if(GetComponent<InteractionManager>().ToPickUp != null && GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
                {
					
					if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<Rigidbody> ()) {
						
						Destroy (GetComponent<InteractionManager> ().ToPickUp.GetComponent<Rigidbody> ());
					}

				}
				// Level13Manager is told the item's name before any parenting happens.
				if (FindObjectOfType<Level13Manager> ()) {
					FindObjectOfType<Level13Manager> ().OnItemPicked (GetComponent<InteractionManager> ().ToPickUp.name);
				}
				// PickupItem objects choose their holder by name. The long list goes to RightHand
				// at PositionforBowl, and because the list ends with a CleanRoom scene test, every
				// PickupItem in that scene takes this branch. The tests use Contains, so bag also
				// matches Handbag and Bowl matches choco_Bowl.
				if (GetComponent<InteractionManager> ().ToPickUp.CompareTag ("PickupItem")) {
					if (GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Spray") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("pillow") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("Crisps") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("bag") ||  
					    GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("ball") || GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("book") || 
					    GetComponent<InteractionManager> ().ToPickUp.gameObject.name.Contains ("paper") || GetComponent<InteractionManager> ().ToPickUp.name.Contains("Bowl") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Meat") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("tyre") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("RABBIT") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("CHICKEN") || 
					    GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Cat") || GetComponent<InteractionManager>().ToPickUp.name.Contains("Toolbox") || GetComponent<InteractionManager>().ToPickUp.name.Contains("Sponge") || GetComponent<InteractionManager>().ToPickUp.name.Contains("FootBall") || GetComponent<InteractionManager>().ToPickUp.name.Contains("vacuum") || GetComponent<InteractionManager>().ToPickUp.name.Contains("Kid") ||
					    GetComponent<InteractionManager>().ToPickUp.name.Contains("cloths")||GetComponent<InteractionManager>().ToPickUp.name.Contains("fireextinguisher")||GetComponent<InteractionManager>().ToPickUp.name.Contains("DogFood") || GetComponent<InteractionManager>().ToPickUp.name.Contains("FruitChart")|| GetComponent<InteractionManager>().ToPickUp.name.Contains("Shovel") ||
                        GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Jug") || GetComponent<InteractionManager>().ToPickUp.name.Contains("Pipe") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Tool") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Book") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("toppings")
                        || GetComponent<InteractionManager>().ToPickUp.name.Contains("Handbag")|| GetComponent<InteractionManager>().ToPickUp.name.Contains("Teddy") || FindObjectOfType<CleanRoom>()) {
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (RightHand.transform);
						GetComponent<InteractionManager> ().ToPickUp.transform.position = new Vector3 (PositionforBowl.position.x, PositionforBowl.position.y, PositionforBowl.position.z);
						if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Shovel")) {
							GetComponent<InteractionManager> ().ToPickUp.transform.ResetLocalTransform ();
						}
						// card items are moved on to LeftHand after first being parented to
						// RightHand; the last SetParent decides the holder.
						if(GetComponent<InteractionManager>().ToPickUp.name.Contains("card"))
						{
							GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (LeftHand.transform);
						}
					}
					else if (GetComponent<InteractionManager> ().ToPickUp.name == "shopping_basket") {
						// The basket goes to LeftHand and sets basketInHand, which routes later
						// PickupItems into it; its Items object is shown at the same time.
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (LeftHand);
						basketInHand = true;
						GetComponent<InteractionManager> ().ToPickUp.GetComponent<ShoppingBasket> ().Items.SetActive (true);
					} 
					else if (GetComponent<InteractionManager> ().ToPickUp.name == "Plate") {
						// Plate is an exact name test, so PlateBBQ does not take this branch; the
						// Plate also calls PickPlate.PlatePicked.
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (LeftHand);
						GetComponent<InteractionManager> ().ToPickUp.GetComponent<PickPlate> ().PlatePicked ();
					}
					else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Socks") ||GetComponent<InteractionManager>().ToPickUp.name.Contains("WaterCan") || GetComponent<InteractionManager>().ToPickUp.name.Contains("Seeds")) {
						// Socks, WaterCan and Seeds go to RightHand without the PositionforBowl
						// placement.
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (RightHand.transform);

					}
					else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("PaintBrush")) {
						// Attaching the brush also starts WallBehavior when the scene has one.
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (RightHand.transform);
						if (FindObjectOfType<WallBehavior> ())
							FindObjectOfType<WallBehavior> ().StartBehavior ();

					}
					else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("PaintBucket")) {
						animator.SetBool ("BasketPicked", true);
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (Hand.transform);

					} else {
						// Every other PickupItem is held at Hand.
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (Hand.transform);
					}

					if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Deco")) {
						// Deco items light up their drop target: DropPlaceTargets on the Positions
						// object receives the item's name to choose the glow.
						GameObject.Find ("Positions").GetComponent<DropPlaceTargets> ().ActivateGlow (GetComponent<InteractionManager> ().ToPickUp.name, true);
					}
					// Level managers that count picks are notified after parenting, for every
					// PickupItem in their scenes.
					if (FindObjectOfType<Level12aManager> ())
						FindObjectOfType<Level12aManager> ().OnBookPicked ();
					if (FindObjectOfType<Level11bManager> ())
						FindObjectOfType<Level11bManager> ().ItemPicked ();
					if (FindObjectOfType<Level13_NeighborShift> ())
						FindObjectOfType<Level13_NeighborShift> ().BoxPicked ();
					if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("CupboardKey"))
					{
						// CupboardKey is re-parented to RightHand last, so it ends there whichever
						// branch above handled it.
						GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (RightHand.transform);
					}
				}

				else if(GetComponent<InteractionManager>().ToPickUp.CompareTag("wrongItem"))
                {
					Debug.Log("Tags.PickupItem5");

                    // wrongItem objects go to RightHand.
                    GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (RightHand.transform);
				}
				// Applies the per-name pose now that the parent is final.
				PositionRotationBaseOnName (GetComponent<InteractionManager> ().ToPickUp);

				// All BoxColliders on the held item are turned off so it no longer triggers or
				// blocks anything while carried.
				SetTriggerOnOrOff (GetComponent<InteractionManager> ().ToPickUp, false);
				if (!GetComponent<InteractionManager> ().ToPickUp.CompareTag ("wrongItem")) {
					// The finishing steps in SetPicked wait one second through Invoke; wrongItem
					// objects skip them.
					Invoke ("SetPicked", 1);
				}
				// Set last, so every test above ran in pick mode.
				Grabed = true;

			}

		} else if (Grabed) {
			// With the basket held, a PickupItem is stored instead of dropped: LeftHand's first
			// child records it through ShoppingBasket.OnItemPlaced, the item is parented into it
			// and posed, and its BoxCollider is disabled. Names without an earlier pose case get
			// zero offsets and half scale. Grabed stays true because the basket is still in hand.
			if(basketInHand==true)
			{
				if(GetComponent<InteractionManager>().ToPickUp.CompareTag("PickupItem"))
				{
					Debug.Log("Tags.PickupItem3");
					LeftHand.GetChild (0).GetComponent<ShoppingBasket> ().OnItemPlaced (GetComponent<InteractionManager> ().ToPickUp.gameObject);
					GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (LeftHand.GetChild (0));
					PositionRotationBaseOnName (GetComponent<InteractionManager> ().ToPickUp);
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<BoxCollider> ().enabled = false;
					GetComponent<InteractionManager> ().ToPickUp = null;
					SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
					GetComponent<InteractionManager> ().isBussyinPicking = false;
					return;
				}
			}
			// For items with a NavMeshAgent the Animator is re-enabled first. If
			// WanderingAI.enableNavmesh is set, the agent and AI come back on, the item is
			// unparented and the method returns; otherwise only the DropTask step below runs
			// before returning.
			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<NavMeshAgent> ()) {
				if(GetComponent<InteractionManager> ().ToPickUp.GetComponent<Animator> ())
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<Animator> ().enabled = true;
				if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<WanderingAI> ().enableNavmesh) {
					GetComponent<InteractionManager> ().ToPickUp.GetComponent<NavMeshAgent>().enabled = true;
					if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<WanderingAI> ()) {
						GetComponent<InteractionManager> ().ToPickUp.GetComponent<WanderingAI> ().enabled = true;

					}
					GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (null);
					GetComponent<InteractionManager> ().ToPickUp = null;
					Grabed = false;
					GetComponent<InteractionManager> ().isBussyinPicking = false;
					return;
				} else {
					if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<DropTask> ()) {
						// NextObjective is skipped when the name contains any listed word or a
						// Level11bManager exists. Example: a DropTask item named Vase advances the
						// objective, while paper_2 does not, because it contains paper.
						if(!GetComponent<InteractionManager> ().ToPickUp.name.Contains("Deco") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Plate")&& !GetComponent<InteractionManager>().ToPickUp.name.Contains("paper") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("spoon") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("book")&& !GetComponent<InteractionManager>().ToPickUp.name.Contains("bag") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Crisps")
							   && !GetComponent<InteractionManager>().ToPickUp.name.Contains("pillow") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("ball") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("banana") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Orange") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("FruitChart") && !FindObjectOfType<Level11bManager>())
							SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
						GetComponent<PlayerController>().isBusy = false;
						// Drop runs first, then the colliders come back on with true so the item
						// can be picked again.
						GetComponent<InteractionManager> ().ToPickUp.GetComponent<DropTask> ().Drop ();
						SetTriggerOnOrOff (GetComponent<InteractionManager> ().ToPickUp, true);
						GetComponent<InteractionManager> ().ToPickUp = null;
							
					} 
					Grabed = false;
					GetComponent<InteractionManager> ().isBussyinPicking = false;
					return;
				}
			}
			// Items with a DropTask run its Drop. SetTriggerOnOrOff is called with false here, so
			// their BoxColliders stay disabled after the drop, and the item is not unparented on
			// this path.
			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<DropTask> ()) {
				
				// Same exclusion words as in the NavMeshAgent path; with a Level11bManager in the
				// scene no drop here advances the objective.
				if(!GetComponent<InteractionManager> ().ToPickUp.name.Contains("Deco") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Plate") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("paper") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("spoon") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("book")&& !GetComponent<InteractionManager>().ToPickUp.name.Contains("bag") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Crisps")
					&& !GetComponent<InteractionManager>().ToPickUp.name.Contains("pillow") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("ball") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("banana") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Orange") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("FruitChart") && !FindObjectOfType<Level11bManager>())
						SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
				GetComponent<InteractionManager> ().ToPickUp.GetComponent<DropTask> ().Drop ();
					SetTriggerOnOrOff (GetComponent<InteractionManager> ().ToPickUp, false);
					GetComponent<InteractionManager> ().ToPickUp = null;
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
			} else if (FindObjectOfType<DogFoodTask> ()) {
				// In a DogFoodTask scene a drop without a DropTask puts the food down, re-enables
				// colliders, clears ToPickUp and advances the objective.
				FindObjectOfType<DogFoodTask> ().PutFood ();
				SetTriggerOnOrOff (GetComponent<InteractionManager> ().ToPickUp, true);
				GetComponent<InteractionManager> ().ToPickUp = null;
				SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
			} else if (FindObjectOfType<GiveLunchToChildren> ()) {
				// In a GiveLunchToChildren scene the drop hands lunch over and leaves ToPickUp
				// set.
				FindObjectOfType<GiveLunchToChildren> ().GiveLunch ();
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
			} else {
				// The BBQ plate is not released on this path: the method returns with Grabed still
				// true and holdBag set on the Player-tagged animator, so it stays carried.
				if (GetComponent<InteractionManager> ().ToPickUp.name.Equals ("PlateBBQ")) {
					SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
					GetComponent<InteractionManager> ().isBussyinPicking = false;
					GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ().SetBool ("holdBag", true);
					return;
				}
				// A plain drop re-enables colliders and unparents the item; SetParent(null) keeps
				// its current world position.
				SetTriggerOnOrOff (GetComponent<InteractionManager> ().ToPickUp, true);
				GetComponent<InteractionManager> ().ToPickUp.transform.SetParent (null);
				GetComponent<InteractionManager> ().ToPickUp = null;
			}
			// Grabed is cleared for every drop that reaches here, including the DogFood and lunch
			// drops.
			SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
			Grabed = false;
		}
		// Reached by the attach path and by drops without an early return.
		GetComponent<InteractionManager> ().isBussyinPicking = false;


	}

	/// <summary>
	/// Runs one second after an attach through Invoke. If the item was dropped or cleared in the
	/// meantime, ToPickUp is null and nothing happens.
	/// </summary>
	void SetPicked(){
		if (GetComponent<InteractionManager> ().ToPickUp != null) {
			SingletonForScripts<TutorialManager>.Instance.ShowOrHide (_tutorial.PickUp, false);
			if (GetComponent<InteractionManager> ().ToPickUp.transform.Find ("glow")) {
				GetComponent<InteractionManager> ().ToPickUp.transform.Find ("glow").gameObject.SetActive (false);
			}
			// Closes Level2Tutorial whenever it is showing, whatever the level.
			if (SingletonForScripts<TutorialManager>.Instance.Level2Tutorial.activeInHierarchy) {
				SingletonForScripts<TutorialManager>.Instance.Level2Tutorial.SetActive (false);
			}
			// DropTask items hide the pickup button here, one second after being picked.
			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<DropTask> ()) {
				SingletonForScripts<References>.Instance.ShowHideButton (ButtonType.PickupButton, false);
			}
			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<FindTask> ()) {
				GetComponent<InteractionManager> ().ToPickUp.GetComponent<FindTask> ().Picked ();
			}
			// An item with ThrowBall is thrown as soon as this delayed step runs.
			if (GetComponent<InteractionManager> ().ToPickUp.GetComponent<ThrowBall> ()) {
				GetComponent<InteractionManager> ().ToPickUp.GetComponent<ThrowBall> ().Throw ();
			}
		}
		// Advances the objective on pick unless the name contains an excluded word. This list adds
		// LunchBox and GolfStick to the drop-time list, so picking a GolfStick never advances it
		// here. Example: picking Vase advances the objective, picking banana_2 does not.
		if (GetComponent<InteractionManager> ().ToPickUp != null && !GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Deco") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Plate") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("paper") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("spoon") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("book")&& !GetComponent<InteractionManager>().ToPickUp.name.Contains("bag") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Crisps")
		   && !GetComponent<InteractionManager>().ToPickUp.name.Contains("pillow") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("ball") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("banana") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("Orange") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("FruitChart") && !GetComponent<InteractionManager>().ToPickUp.name.Contains("LunchBox") && !FindObjectOfType<Level11bManager> () && !GetComponent<InteractionManager>().ToPickUp.name.Contains("GolfStick"))
			SingletonForScripts<ObjectiveManager>.Instance.NextObjective ();
	}
	/// <summary>
	/// Sets the held pose of g relative to its current parent, so callers parent first. The first
	/// matching case wins: ToyBasket is tested before Toy, so ToyBasket_1 gets its own pose rather
	/// than the Toy one. Once basketInHand is true, any name without an earlier case gets zero
	/// offsets and half scale. Unmatched names fall back to zero local position and rotation.
	/// </summary>
	void PositionRotationBaseOnName(GameObject g){
		if (g.name == "Deeppan") {
			g.transform.localPosition = new Vector3 (-0.023f, 0.059f, 0.053f);
			g.transform.localEulerAngles = new Vector3 (60.75f, 35.77f, 146.73f);
		}else if (g.name == "pizaSouce") {
			g.transform.localPosition = new Vector3 (-0.009f, 0.154f, 0.074f);
			g.transform.localEulerAngles = new Vector3 (0f, 90f, 0);
		} else if (g.name == "checque") {
			// checque is posed, and the BoxCollider and first child of CAR_FOUNDED are switched
			// on, only when no gift_shop object exists; with gift_shop present nothing changes
			// here.
			if (GameObject.Find ("gift_shop")) {
				
			} else {
				GameObject.Find ("CAR_FOUNDED").GetComponent<BoxCollider> ().enabled = true;
				GameObject.Find ("CAR_FOUNDED").transform.GetChild (0).gameObject.SetActive (true);
				g.transform.localPosition = new Vector3 (-0.074f, 0.068f, -0.036f);
				g.transform.localEulerAngles = new Vector3 (0, 0, 47.58f);

			}
		} 
		else if (g.name == "CupboardKey") {
			g.transform.localPosition = new Vector3 (0, 0.075f, 0.0253f);
			g.transform.localEulerAngles = Vector3.zero;

			} 
		else if (g.name == "GolfStick") {
			g.transform.localPosition = new Vector3 (0.399f,0.3f,0.089f);
			// Unity wraps the angle, so -437.688 degrees about Y gives the same rotation as
			// 282.312.
			g.transform.localEulerAngles = new Vector3 (-13.772f,-437.688f,147.275f);

			} 
		else if (g.name == "cheese") {
			g.transform.localPosition = new Vector3 (0.0942f, 0.2215f, 0.1755f);
			g.transform.localEulerAngles = new Vector3 (15.404f, 0, 0);
		}
		else if (g.name == "Cat") {
			g.transform.localPosition = new Vector3 (0.075f, -0.1337f, -0.297f);
			g.transform.localEulerAngles = new Vector3 (22.427f, 36.947f, 21.435f);
		}
		else if (g.name == "Toolbox") {
			g.transform.localPosition = new Vector3 (0.152f, 0.217f, 0.092f);
			g.transform.localEulerAngles = new Vector3 (0.7915f, 274.47f, 266.7f);
		}
		else if (g.name == "Plant") {
			g.transform.localPosition = new Vector3 (0.077f, 0.067f, -0.359f);
			g.transform.localEulerAngles = new Vector3 (42.178f, 344.38f, 343.88f);
		}
        else if (g.name == "cloths")
        {
            g.transform.localPosition = new Vector3(0f, 0.15f, 0.1f);
            g.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        else if (g.name.Contains("tyre"))
        {
            g.transform.localPosition = new Vector3(0f, 0.3f, 0.1f);
            g.transform.localEulerAngles = new Vector3(34.7f, 347.56f, 84.25f);
        }
        else if (g.name == "Broom") {
			g.transform.localPosition = new Vector3 (0.053f, 0.029f, 0.044f);
			g.transform.localEulerAngles = new Vector3 (72.04f, 133.12f, 221.83f);
		}
		else if (g.name == "Bowl") {
			g.transform.localPosition = new Vector3 (0.031f, 0.008f, 0.122f);
			g.transform.localEulerAngles = new Vector3 (1.82f, 86.06f, 22.45f);
		}
		else if (g.name == "fireextinguisher") {
			g.transform.localPosition = new Vector3 (-0.495f, -0.057f, 0.098f);
			g.transform.localEulerAngles = new Vector3 (-4.26f, 91, 190.79f);
		}
		else if (g.name == "choco_box") {
			g.transform.localPosition = new Vector3 (-0.0967f, 0.1193f, 0.0105f);
			g.transform.localEulerAngles = new Vector3 (34.36007f, 252.7401f, 0.4299796f);
		}

		else if (g.name == "Kid") {
			g.transform.localPosition = new Vector3 (0.119f, 0.056f, -0.268f);
			g.transform.localEulerAngles = new Vector3 (351.6001f, 288.3f, 277f);
		}

		else if (g.name == "Socks") {
			g.transform.localPosition = new Vector3 (0.032f, 0f, -0.031f);
			g.transform.localEulerAngles = new Vector3 (270f, 310.151f, 0f);
		}
        else if (g.name == "shopping_basket")
        {
            g.transform.localPosition = new Vector3(0, -0.4f, 0);
            g.transform.localEulerAngles = new Vector3(0, 90.0f, 0);
			// Attaching the basket also sets BasketPicked for the carrying pose.
			animator.SetBool ("BasketPicked",true);
        }
        else if (g.name == "DogFood")
        {
            g.transform.localPosition = new Vector3(0, 0, 0);
            g.transform.localEulerAngles = new Vector3(0, 0.0f, 90f);
        }
        else if (g.name == "SchoolBag")
        {
            g.transform.localPosition = new Vector3(-0.066f, 0.081f, -0.119f);
            g.transform.localEulerAngles = new Vector3(38.1991f, 209.7468f, 68.66059f);
        }
		else if (g.name.Contains("toppings"))
		{
			g.transform.localPosition = new Vector3(0.0253607f,0.03162325f,-0.0346443f);
			g.transform.localEulerAngles = new Vector3(8.28306f, 332.865f, 313.6105f);
		}
        else if (g.name == "WaterBottle")
        {
            g.transform.localPosition = new Vector3(0,0,0);
            g.transform.localEulerAngles = new Vector3(0f, 0.0f, 270f);
        }
        else if (basketInHand)
        {
            // Everything from here on is reached only when basketInHand is false for names matched
            // above. Example: a Glass stored in the basket gets 0.5 scale instead of the Glass
            // case's 0.8, 0.9, 0.9.
            g.transform.localPosition = Vector3.zero;
            g.transform.localEulerAngles = Vector3.zero;
			g.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

        }
        else if (g.name == "Plate")
        {
            g.transform.localPosition = new Vector3(-0.1f, 0, 0);
            g.transform.localEulerAngles = new Vector3(90, 0, 0);

        }
        else if (g.name == "Crisps_D")
        {
            g.transform.localPosition = new Vector3(0.1f, -0.02f, -0.16f);
            g.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (g.name.Contains("Crisps_C"))
        {
            g.transform.localPosition = new Vector3(0.1f, -0.02f, 0.17f);
            g.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (g.name == "banana")
        {
            g.transform.localPosition = new Vector3(0, 0, 0);
            g.transform.localEulerAngles = new Vector3(90, 270, 0);

        }
        else if (g.name == "Baby")
        {
            g.transform.localPosition = new Vector3(-0.328f, -0.15f, -0.089f);
            g.transform.localEulerAngles = new Vector3(359.84f, 342.3f, 311.08f);

        }
        else if (g.name == "TeddySitting")
        {
            g.transform.localPosition = new Vector3(0, 0, 0);
            g.transform.localEulerAngles = new Vector3(90, -90, 0);

        }
        
        else if (g.name == "PaintBucketGreen") {

			g.transform.localPosition = new Vector3 (-0.073f, -0.446f, 0.209f);
			g.transform.localEulerAngles = new Vector3 (13.15548f, 98.62466f, 337.3539f);
		}
		else if (g.name == "PaintBrush") {

			g.transform.localPosition = new Vector3 (-0.064f, -0.007f, 0f);
			g.transform.localEulerAngles = new Vector3 (0f, 0f, -90f);
		}
		else if (g.name.Contains("Poster")) {
			// Poster, Meat, vacuum and most later cases use Contains, so they also match numbered
			// copies such as Meat_2.
			g.transform.localPosition = new Vector3 (-0.1f, 0, 0);
			g.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		else if (g.name.Contains("Meat")) {
			g.transform.localPosition = new Vector3 (-0.05f, 0.01f, 0);
			g.transform.localEulerAngles = new Vector3 (90, 0, 0);
		}
		else if (g.name.Contains("vacuum")) {
			g.transform.localPosition = new Vector3 (-0.736f, 0.358f, -0.309f);
			g.transform.localEulerAngles = new Vector3 (67.643f, 248.48f, 182.79f);
		}
		else if((g.name.Contains("chocolate")||g.name.Contains("bread"))&&basketInHand==true)
		{
			g.transform.localPosition = new Vector3 (-0.736f, 0.358f, -0.309f);
			g.transform.localEulerAngles = new Vector3 (67.643f, 248.48f, 182.79f);
		}
			else if (g.name.Contains("chocolate_box_Bowl")) {
			g.transform.localPosition = new Vector3 (0f,0.192f,-0.011f);
			g.transform.localEulerAngles = new Vector3 (30.53002f, 0, 0);
		}
		else if (g.name.Contains("card")) {
			g.transform.localPosition = new Vector3 (-0.1207f,0.0698f,-0.0682f);
			g.transform.localEulerAngles = new Vector3 (2.914679f,161.9681f,299.0473f);
		}
		else if (g.name.Contains("Tool")) {
			g.transform.localPosition = new Vector3 (-0.036f, -0.028f, 0.213f);
			g.transform.localEulerAngles = new Vector3 (270, 0f, 0f);
		}
		else if (g.name.Contains("Book")) {
			g.transform.localPosition = new Vector3 (-0.084f, 0f, 0.005f);
			g.transform.localEulerAngles = new Vector3 (358.6f, 354.344f, 77.07f);
		}
		else if (g.name.Contains("BirdFeeder")) {
			g.transform.localPosition = new Vector3 (-0.24f, 0.075f, -0.013f);
			g.transform.localEulerAngles = new Vector3 (0f, 90f, 90f);
		}
		else if (g.name.Contains("CorrectPipe")) {
			g.transform.localPosition = new Vector3 (0f, 0.3f, 0f);
			g.transform.localEulerAngles = new Vector3 (0f, 0f, 300f);
		}
        else if (g.name.Contains("Candles"))
        {
            g.transform.localPosition = new Vector3(0.063f, 0.024f, 0.04f);
            g.transform.localEulerAngles = new Vector3(346.9968f, 243.4156f, 86.97901f);
        }
        else if (g.name.Contains("cake_plate"))
        {
            g.transform.localPosition = new Vector3(-0.02f, 0.19f, -0.03f);
            g.transform.localEulerAngles = new Vector3(302.2803f, 0.1900102f, 32f);
        }
        else if (g.name.Contains("bowl") || g.name.Contains("Bowl"))
        {
            // Catches any remaining name with bowl or Bowl, such as choco_Bowl; the exact name
            // Bowl was handled earlier.
            Debug.Log("pointed");
            g.transform.localPosition = new Vector3(0.001f, 0.2f, 0.199f);
            g.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else if (g.name.Contains("Egg"))
        {
            g.transform.localPosition = new Vector3(0, 0.01f, 0.02f);
            g.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else if (g.name.Contains("Seeds"))
        {
            g.transform.localPosition = new Vector3(-0.09f, 0.03f, 0f);
            g.transform.localEulerAngles = new Vector3(90, 0, 0);
        }
        else if (g.name.Contains("WaterCan"))
        {
            g.transform.localPosition = new Vector3(-0.32f, 0.057f, 0.2f);
            g.transform.localEulerAngles = new Vector3(16, 90.0f, 0f);
           
            // Holding the watering can also drives the right hand through CharacterIK toward this
            // player's direct child WaterCanIK at target weight 0.6 with FollowRotation off, and
            // releases the left hand.
            CharacterIK characterIK = GetComponent<CharacterIK>();
            characterIK.LevelNo = 3;
            characterIK.Hand_Target_R = gameObject.transform.Find("WaterCanIK").transform;
            characterIK.Hand_Target_L = null;
            characterIK.targetWieght = 0.6f;
            characterIK.FollowRotation = false;
            characterIK.isActiveIK = true;
        }
        else if (g.name.Contains("Glass"))
        {
            g.transform.localPosition = new Vector3(0, 0.25f, 0);
            g.transform.localEulerAngles = new Vector3(0, 0, 90);
            // This scale is undone by ResetLevel10 after the glass is dropped.
            g.transform.localScale = new Vector3(0.8f, 0.9f, 0.9f);
        }
        else if(g.name.Contains("Handbag"))
        {
            // Posing a Handbag also clears PlayerController.isBusy.
            GetComponent<PlayerController>().isBusy = false;
            g.transform.localPosition = new Vector3(-0.2f, 0.02f, 0);
            g.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        else if (g.name.Contains("Giftbox4"))
        {
            g.transform.localPosition = new Vector3(-0.1f, 0.3f, 0f);
            g.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
        }
        else if (g.name.Contains("Giftbox2"))
        {
            g.transform.localPosition = new Vector3(-0.118f, 0.096f, 0.279f);
            g.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
        }
        else if (g.name.Contains("Giftbox3"))
        {
            g.transform.localPosition = new Vector3(-0.218f, 0.205f, -0.098f);
            g.transform.localEulerAngles = new Vector3(-1.707f, 230f, 100f);
        }

        else if (g.name.Contains("ToyBasket"))
        {
            g.transform.localPosition = new Vector3(-0.081f, 0.025f, 0.003f);
            g.transform.localEulerAngles = new Vector3(4.563933f, 90.4401f, 277.3336f);
        }

        else if (g.name.Contains("Toy"))
        {
            g.transform.localPosition = new Vector3(-0.03600982f, 0.03799269f, 0f);
            g.transform.localEulerAngles = new Vector3(73.30412f, 232.5836f, 233.7675f);
        }
        else if (g.name.Contains("Car"))
        {
            g.transform.localPosition = new Vector3(-0.241f, 0.045f, 0.032f);
            g.transform.localEulerAngles = new Vector3(71.72615f, 211.4169f, 75.50921f);
        }
        else if (g.name == "FootBall")
        {
            g.transform.localPosition = new Vector3(0, 0.254f, 0f);
            g.transform.localEulerAngles = Vector3.zero;
        }
        else if (g.name == "Cake")
        {
            g.transform.localPosition = new Vector3(-0.1230003f, 0.1329988f, -0.1960004f);
            g.transform.localEulerAngles = new Vector3(354.1949f, 149.1001f, 0.0897621f);
        }
        else if (g.name == "Balloons")
        {
            g.transform.localPosition = Vector3.zero;
            g.transform.localEulerAngles = new Vector3(352.5383f, 264.6872f, 20.62891f);
        }
        else if (g.name == "Gift")
        {
            g.transform.localPosition = new Vector3(-0.1109999f, 0.2429983f, -0.1610002f);
            g.transform.localEulerAngles = new Vector3(344.7036f, 55.25132f, 309.293f);
        }
        else if (g.name.Contains("ICe"))
        {
            g.transform.localPosition = new Vector3(0.063692f, 0.14425f, 0.14611f);
            g.transform.localEulerAngles = new Vector3(19.615f, 106.883f, 0f);
        }
        else {
			g.transform.localPosition = Vector3.zero;
			g.transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// Public hook that clears isBusy, applies extra spray poses and flips holdBag for some carried
	/// items. Spray1 and Spray2 are exact name tests, and ToPickUp must be set when either is
	/// passed, since it is written before the null check below.
	/// </summary>
	public void SetPosition (string name) {
		GetComponent<PlayerController> ().isBusy = false;
		if (name.Contains ("Spray")) {
			if (name.Equals ("Spray1")) {

				GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = new Vector3 (0.112f, -0.022f, 0.068f);
				GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles = new Vector3 (0f, 270, 0f);
			} else if (name.Equals ("Spray2")) {
				GetComponent<InteractionManager> ().ToPickUp.transform.localPosition = Vector3.zero;
				GetComponent<InteractionManager> ().ToPickUp.transform.localEulerAngles = Vector3.zero;
				// Spray2 returns the sprayer to the hand origin and stops spraying through
				// IxnofenController.
				FindObjectOfType<IxnofenController> ().StopSpray ();
			}
		}
		if (GetComponent<InteractionManager> ().ToPickUp) {
			if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Gift")) {

				// holdBag is toggled, not set: false becomes true on one call and true becomes
				// false on the next. Gift is a Contains test, so Giftbox2 toggles too, and it also
				// clears isBusy on the Player-tagged object.
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
				GameObject.FindWithTag ("Player").GetComponent<PlayerController> ().isBusy = false;

			} else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("SchoolBag") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Pipe")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
			} else if (GetComponent<InteractionManager> ().ToPickUp.name.Contains ("Baby") || GetComponent<InteractionManager> ().ToPickUp.name.Contains ("FootBall")) {
				animator.SetBool ("holdBag", !animator.GetBool ("holdBag"));
			}
		} else {
			// With nothing to pick, holdBag is forced off.
			animator.SetBool ("holdBag", false);
		}
	}

	/// <summary>
	/// Enables or disables every BoxCollider on g itself, leaving colliders on its children
	/// untouched. The Unity object test returns early for a null or destroyed g.
	/// </summary>
	void SetTriggerOnOrOff(GameObject g, bool value){
		if (!g)
			return;
		foreach (var item in g.GetComponents<BoxCollider>()) {
			item.enabled = value;
		}

	}
} 
