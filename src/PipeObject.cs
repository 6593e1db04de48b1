/*
 * A UI pipe tile in a rotation puzzle. Start records the authored rotation as the solved angle,
 * then scrambles the tile to a random quarter turn. Each click turns the tile 90 degrees, rechecks
 * its match, and asks handle_Connectivity, if one exists, to re-evaluate the houses and the
 * puzzle. A tile with isPartOfPath false always counts as connected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PipeObject : MonoBehaviour {
    public enum PipeType {
        straight,
        curve
    }
    public Sprite connected;
    Sprite Unconnected;
    public PipeType type;
    Button button;
    Vector3 targetRotation;
    public bool isPartOfPath, isConnected;

    void Start() {
        Unconnected = GetComponent<Image>().sprite;
        targetRotation = transform.localEulerAngles;
        // Random.Range(0, 4) yields 0 to 3, so the tile starts at 0, 90, 180 or 270 degrees.
        transform.localEulerAngles = Random.Range(0, 4) * 90 * Vector3.forward;
        button = GetComponent<Button>();
        if(button) {
            button.onClick.AddListener(() => { OnButtonClick(); });
        }
        CheckPipeConnected();
    }

    public void OnButtonClick() {
        // Stops any running RotateButton before the instant quarter turn, so the two cannot fight
        // over the rotation.
        StopAllCoroutines();
        transform.localEulerAngles += Vector3.forward * 90;
        CheckPipeConnected();
        if(FindObjectOfType<handle_Connectivity>()) {
            FindObjectOfType<handle_Connectivity>().check_houses();
            FindObjectOfType<handle_Connectivity>().isPuzzleDone();
        }
    }

    IEnumerator RotateButton() {
        // The current angle is rounded up to a multiple of 90, so 95 becomes 180 and the lerp runs
        // to 270 over about one second.
        int startangle = Mathf.CeilToInt(transform.localEulerAngles.z / 90) * 90;
        int targetAngle = startangle + 90;
        Quaternion startRotation = Quaternion.Euler(Vector3.forward * startangle);
        Quaternion endRotation = Quaternion.Euler(Vector3.forward * targetAngle);
        float time = 0;
        while(time < 1) {
            time += Time.deltaTime;
            transform.rotation = Quaternion.Lerp(startRotation, endRotation, time);
            yield return null;
        }

    }
    void CheckPipeConnected() {
        if(type == PipeType.straight) {
            // Absolute cosines make angles 180 degrees apart equal. With target 0, a current angle
            // of 180 gives 1 against 1 and connects. A current angle of 90 gives about 0 against 1
            // and does not.
            isConnected = isPartOfPath ? Mathf.Abs(Mathf.Abs(Mathf.Cos(targetRotation.z * Mathf.Deg2Rad)) - Mathf.Abs(Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad))) < 0.1f : true;
        }
        else {
            // A curve needs its own angle, within 15 degrees either way round 0/360.
            isConnected = isPartOfPath ? Mathf.Abs(Mathf.DeltaAngle(targetRotation.z, transform.localEulerAngles.z)) < 15f : true;
        }
    }
}
