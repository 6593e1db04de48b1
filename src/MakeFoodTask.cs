/*
 * Tracks which of water, minced chicken and egg have been put in a pan, and once all three are in,
 * disables the pan's collider and shows the cook object. Adding water enables the chicken's
 * collider and glow, and adding chicken enables the egg's, so the colliders steer the player
 * through that order. Toggling the stove starts a one-second timer chain that fills the shared
 * TimerImage. Turning the stove off grades the cooking by how far that fill got.
 */
using UnityEngine;

public class MakeFoodTask : MonoBehaviour {
    public GameObject water;
    public BoxCollider chicken, egg;
    public GameObject cook, Table, flameSmoke, soupBowl, chickenGlow, eggGlow;
    public int cookedStatus;

    bool show = false, isWater = false, isEgg = false, isChicken = false, stoveOn = false;

    public void addItemsInPan(string item) {
        // The flag is set before the order check, so an early egg still counts, but the early
        // return skips the completion test below.
        if(item == "Egg") {
            isEgg = true;
        if(!isWater || !isChicken) {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not a good combination..!!! Add water, then minced chicken. ", 3f);
                Invoke("deleteDialog", 2f);
                return;
            }
        }
        else if(item == "ChickenBowl") {
            // Adding chicken unlocks the egg, the next step, even if the warning below then fires.
            egg.enabled = true;
            eggGlow.SetActive(true);
            isChicken = true;
            if(!isWater || isEgg) {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not a good combination..!!! Add water, then minced chicken. ", 3f);
                Invoke("deleteDialog", 2f);
                return;
            }
        }
        else if(item == "WaterBottle") {
            // Water advances the objective on every call, whether or not the warning below fires.
            chicken.enabled = true;
            chickenGlow.SetActive(true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            isWater = true;
            if(isEgg || isChicken) {
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Not a good combination..!!! Add water, then minced chicken. ", 3f);
                Invoke("deleteDialog", 2f);
                return;
            }
        }
        // Reached only when the item just added did not trigger a warning, for example an egg
        // added after water and chicken.
        if(isWater && isChicken && isEgg) {
            GetComponent<BoxCollider>().enabled = false;
            cook.SetActive(true);
        }
    }

    public void OnStoveTurnedOnOrOff() {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        // Each call flips the state, so one method serves both on and off, and the objective
        // advances on every toggle.
        stoveOn = !stoveOn;
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.foodTimer, stoveOn);
        if(stoveOn) {
            flameSmoke.SetActive(true);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.timer, true);
            SingletonForScripts<References>.Instance.TimerImage.fillAmount = 0;
            // Cancelling first keeps a repeated switch-on from running two timer chains that would
            // each add to the fill.
            CancelInvoke("Timer");
            Invoke("Timer", 1f);
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.GRILL);
        }
        else {
            flameSmoke.SetActive(false);
            SingeltonBase<SoundManager>.Instance.StopLoopedSound();
            soupBowl.SetActive(true);
            cook.SetActive(false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
            Table.GetComponent<BoxCollider>().enabled = true;
            // Example: the stove is turned off after 30 ticks, so the fill is about 30 × 0.01667 =
            // 0.5, which gives 0. A fill above 0.667 gives 1, and one below 0.334 gives -1.
            if(SingletonForScripts<References>.Instance.TimerImage.fillAmount < 0.667f && SingletonForScripts<References>.Instance.TimerImage.fillAmount > 0.334f) {
                cookedStatus = 0;               
            }
            else if(SingletonForScripts<References>.Instance.TimerImage.fillAmount > 0.667f) {
                cookedStatus = 1;
            }
            else if(SingletonForScripts<References>.Instance.TimerImage.fillAmount < 0.334f) {
                cookedStatus = -1;
            }
        }
    }

    void Timer() {
        // About 60 ticks fill the image. The chain reschedules only while the fill is below 1 and
        // stoveOn is true, so turning the stove off ends it.
        SingletonForScripts<References>.Instance.TimerImage.fillAmount += 0.01667f;
        if(SingletonForScripts<References>.Instance.TimerImage.fillAmount < 1 && stoveOn) {
            Invoke("Timer", 1f);
        }
    }

    public void deleteDialog() {
        // Passing false closes the dialog opened by a warning two seconds earlier.
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "Not a good combination..!!!", 3f);
    }

}
