/*
 * Turns this object smoothly toward the assigned target every frame with roll held at zero, and
 * uses its first child as the visible arrow. Hiding also disables the component so Update stops
 * rotating; showing re-enables it only while arrows are allowed.
 */
using UnityEngine;

public class DirectionalArrowController : MonoBehaviour
{
    public Transform target;

    private Transform arrow;
    private bool isArrowAllowed = true;

    void Awake()
    {
        arrow = transform;
    }
    void Start()
    {
        if (isArrowAllowed)
        {
        }

    }

    void Update()
    {
        if (!target)
        {
            return;
        }
        else
        {
            Quaternion rot = Quaternion.LookRotation(target.position - arrow.position);
            rot = Quaternion.Euler(rot.eulerAngles.x, rot.eulerAngles.y ,0);
            // The interpolation factor scales with frame time; at 60 fps it is about 0.17, closing
            // roughly a sixth of the remaining angle each frame.
            arrow.rotation = Quaternion.Slerp(arrow.rotation, rot,Time.deltaTime * 10f);
            var euler = arrow.eulerAngles;
            euler.Set(0,arrow.eulerAngles.y, 0);
        }
    }

    public void ShowArrow()
    {
        if (isArrowAllowed)
        {
            enabled = true;
            arrow.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void HideArrow()
    {
        enabled = false;
        arrow.GetChild(0).gameObject.SetActive(false);
    }

    public void AssignTarget(Transform targetObj)
    {
        target = targetObj;
    }

    public void DisableArrow()
    {
        this.gameObject.SetActive(false);
    }
}
