/*
 * Switches one of six glow objects on or off by decoration name, with "Deco1" through "Deco6"
 * mapping to glow1 through glow6; any other name changes nothing.
 */
using UnityEngine;

public class DropPlaceTargets : MonoBehaviour
{

    public GameObject glow1, glow2, glow3, glow4, glow5, glow6;

    public void ActivateGlow(string glow, bool val)
    {
        switch (glow)
        {
            case "Deco1":
                glow1.SetActive(val);
                break;
            case "Deco2":
                glow2.SetActive(val);
                break;
            case "Deco3":
                glow3.SetActive(val);
                break;
            case "Deco4":
                glow4.SetActive(val);
                break;
            case "Deco5":
                glow5.SetActive(val);
                break;
            case "Deco6":
                glow6.SetActive(val);
                break;
        }
    }

}
