using UnityEngine;

/// <summary>
/// Every method here has an empty body, so calling any of them has no effect.
/// </summary>
public class MenuAnimationController : MonoBehaviour {

    public MenuAnimationController()
    {

    }
    void Start()
    {

    }

    void Update()
    {

    }


    public void hitsound()
    {

    }

    public void AttackHitEvent()
    {

    }

    public void AttackStartEvent()
    {

    }

    public void HideWeapon()
    {

    }
}
