/*
 * Kite mini-game. FixedUpdate swings the kite about its z axis between bounds centred on a small
 * offset and keeps its local position inside a box. Each button press plays a sound and pushes the
 * rigidbody along the kite's up vector. The first press hides the tutorial, shows a tap icon for
 * five seconds and starts a 30-second Timer. GameOver, called from TriggerBehavior, makes the body
 * kinematic so forces no longer move it.
 */
using UnityEngine;

public class KiteBehavior : MonoBehaviour
{
    public GameObject tutorial, tapIcon;
    public float speedMultiplier = 40f, rotationBound = 40f, forceValue = 5f;
    public bool canRotate = true;
    public AudioClip kiteBgMusic;

    private Rigidbody _rigidbody;
    private Vector3 rotationChanger = Vector3.forward;
    /// <summary>
    /// rotationOffset is the centre of the swing, and errorOffset lets the angle pass the bound
    /// slightly before the direction flips.
    /// </summary>
    private float rotationOffset = 7f, errorOffset = 0.05f;
    private bool firstTouch = true;

    private void Start()
    {
        References.Instance.populationManager.SetActive(false);
        SoundManager.Instance.gameObject.GetComponent<AudioSource>().clip = kiteBgMusic;
        SoundManager.Instance.gameObject.GetComponent<AudioSource>().Play();
    }
    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if (canRotate)
        {
            transform.Rotate(rotationChanger * speedMultiplier * Time.deltaTime);
            // With the defaults, the swing reverses once the angle reaches 47.05 degrees
            // (7+40+0.05) or falls to -33.05 degrees (7-40-0.05).
            if (ClampAngle(transform.localEulerAngles.z) >= rotationOffset + rotationBound + errorOffset || ClampAngle(transform.localEulerAngles.z) <= rotationOffset - rotationBound - errorOffset)
            {
                rotationChanger *= -1f;
            }
        }
        transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, -5f, 5f), Mathf.Clamp(transform.localPosition.y, -6f, 1.6f), transform.localPosition.z);
    }

    /// <summary>
    /// Euler angles come back in 0..360. Values above 180 are mapped to negative, so 350 becomes
    /// -10 and the lower bound check works.
    /// </summary>
    float ClampAngle(float f)
    {
        if (f > 180)
        {
            return f - 360;
        }
        return f;
    }

    public void GameOver()
    {
        _rigidbody.isKinematic = true;
    }

    public void OnButtonPressed(string button)
    {
        if (firstTouch)
        {
            firstTouch = false;
            tutorial.SetActive(false);
            gameObject.SetActive(true);

            tapIcon.SetActive(true);
            Invoke("DisableIcon", 5f);

            if (FindObjectOfType<Timer>())
                FindObjectOfType<Timer>().startTimer(30f);
        }
        SoundManager.Instance.PlaySound(GameManager.SoundState.KITEFLYSOUND);
        if (button == "Right")
            _rigidbody.AddForce(transform.up * forceValue);
        else
            _rigidbody.AddForce(transform.up * forceValue);
    }

    void DisableIcon()
    {
        tapIcon.SetActive(false);
    }
}
