/*
 * Turns the player's arrival in a trigger zone into the start of a snowball fight. When a collider
 * tagged "Player" enters, it swaps walk and run controls for duck, throw and aim buttons, and
 * hides the joystick. It advances the objective, disables the level target, and turns off its own
 * and the player's box colliders. It then marks the player busy, snaps them to the trigger's
 * position and rotation, and starts the player and all three opponents. It finishes by showing the
 * duck and throw tutorials.
 */
using UnityEngine;

public class StartSnowballFight : MonoBehaviour
{
    public SnowBallFight boy1;
    public SnowBallFight boy2;
    public SnowBallFight boy3;
    public PlayerSnowBall player;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // UpAction on the walk button is called only when touch controls are in use, not with
            // a joystick.
            if (!UserPrefs.isJoystick)
                SingletonForScripts<References>.Instance.walkButton.GetComponent<ETCButton>().
                    UpAction();
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
            // The joystick component is deactivated before its parent object is hidden.
            SingletonForScripts<References>.Instance.CT1.transform.GetChild(1).GetChild(0)
                .GetComponent<ETCJoystick>().activated = false;
            SingletonForScripts<References>.Instance.CT1.transform.GetChild(1).gameObject
                .SetActive(false);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.duck, true);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.throwBall, true);
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.aim, true);
            SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            FindObjectOfType<LevelTargets>().DisableTarget();
            // Disabling this collider stops OnTriggerEnter from firing again. The player's box
            // colliders are turned off next.
            GetComponent<BoxCollider>().enabled = false;
            var colliders = GameObject.FindWithTag("Player")
                .GetComponents<BoxCollider>();
            foreach (var collider in colliders)
            {
                collider.enabled = false;
            }

            Debug.Log(GameObject.FindWithTag("Player")
                .GetComponent<InteractionManager>());
            GameObject.FindWithTag("Player")
                .GetComponent<InteractionManager>().SnowballPointer
                .SetActive(true);

            GameObject.FindGameObjectWithTag("Player")
                .GetComponent<PlayerController>().isBusy = true;
            GameObject.FindGameObjectWithTag("Player")
                .GetComponent<PlayerController>().stopAnime = true;
            // The player takes the trigger's position and rotation, so every fight starts from the
            // same pose.
            GameObject.FindWithTag("Player").transform.position = transform.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles =
                transform.localEulerAngles;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0f);

            // The assigned PlayerSnowBall is enabled, but StartPlayerFight goes to the one found
            // on the object named "SnowPlayer".
            player.enabled = true;
            GameObject.Find("SnowPlayer").GetComponent<PlayerSnowBall>()
                .StartPlayerFight();

            boy1.StartFight();
            boy2.StartFight();
            boy3.StartFight();
            this.enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.duckTutorial, true);
            SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.throwBallTutorial,
                true);
        }
    }
}
