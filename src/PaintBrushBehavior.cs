using UnityEngine;

public class PaintBrushBehavior : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Makes the brush pickable and shows the pickup button.
    /// </summary>
    public void StartBehavior()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.PickupButton,true);
    }
}
