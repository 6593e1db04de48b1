/*
 * Toggles a mower between attached to the player and detached. When the mower is not attached, a
 * call plays the sound, triggers the cutter animation and starts the smoke, and parenting follows
 * later. When it is attached, a call detaches it and returns the player to the normal animation.
 * LeaveShowHide only toggles the leaves object.
 */
using UnityEngine;

public class LawnMowerTask : MonoBehaviour
{
    public bool Attached = false;
    public bool lookRotate;
    public GameObject Leaves;
    public GameObject Smoke;
    GameObject _player;

    public void AttachWithPlayer(GameObject player)
    {
        if (!Attached && !IsInvoking("Attach"))
        {
            if (UserPrefs.isSound)
                GetComponent<AudioSource>().Play();
            _player = player;
            player.GetComponent<HandPosition>().lookRotate = true;
            // Parenting waits one second, presumably for the cutter animation, and the Attached
            // flag is set only then; a call within that second finds Attach pending and does nothing.
            Invoke("Attach", 1f);
            _player.GetComponent<Animator>().SetTrigger("cutter");
            Smoke.SetActive(true);
        }
        else if (Attached)
        {
            if (UserPrefs.isSound)
                GetComponent<AudioSource>().Stop();
            DeAttach();
            _player.GetComponent<Animator>().SetTrigger("normal");
            Smoke.SetActive(false);
        }
    }

    public void Attach()
    {
        // This runs on every attach, so each reattachment advances the objective again.
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        _player.GetComponent<HandPosition>().lookRotate = false;
        transform.SetParent(_player.transform);
        setPosition();
        Attached = true;
    }
    public void DeAttach()
    {
        transform.SetParent(null);
        Attached = false;
        // _player is kept from the attach call, so DeAttach needs AttachWithPlayer to have run
        // first.
        _player.GetComponent<HandPosition>().lookRotate = false;
    }

    public void LeaveShowHide(bool value)
    {
        Leaves.SetActive(value);
    }
    void setPosition()
    {
        // The fixed offset and rotation are set after parenting, so they are measured in the
        // player's local space.
        transform.localPosition = new Vector3(0.1f, 0.52f, 1.03f);
        transform.localEulerAngles = new Vector3(270.01f, 123.69f, 0);
    }
}
