/*
 * Builds a three-layer cake from topping bottles used in the order blue, pink, yellow. Each
 * placeLayers call fills the first of L1, L2, L3 still tagged Untagged: it tags it topping, gives
 * it that bottle's material and shows it. Blue and pink also enable the next bottle's collider and
 * first child. When no layer is Untagged, the cake becomes a PickupItem and the decorated-cake
 * table is enabled. lightCandles and give_surprise separately light the candles and start the
 * wife's walk.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class decorate_cake : MonoBehaviour {

    /// <summary>
    /// Indexes 0, 1 and 2 are used for the blue, pink and yellow bottles, so at least three
    /// materials are needed.
    /// </summary>
    public Material[] mat;

    public GameObject L1;
    public GameObject L2;
    public GameObject L3;

    public GameObject candles;
    public GameObject wife;
    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void lightCandles()
    {
        candles.SetActive(true);
        wife.tag = "UseItem";
    }
    public void give_surprise()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Hey! Honey Happy Valentines, Come with Me", 3);
        // The wife's animator needs a Walk bool; two seconds later follow_him closes the dialog
        // and starts her move.
        wife.GetComponent<Animator>().SetBool("Walk",true);
        Invoke("follow_him",2f);
    }
    void follow_him()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "", 3);
        FindObjectOfType<follow_Husband_surprise>().Move();

    }

    public void placeLayers(string item)
    {
        Debug.Log("Decorating: "+item);

        // Any other name adds no layer but still reaches the completeness check.
        if (item== "BLUE_bottle_toppings")
        {
            if (L1.CompareTag("Untagged"))
            {
                L1.tag = "topping";
                L1.GetComponent<Renderer>().material = mat[0];
                L1.SetActive(true);
            }
            else if (L2.CompareTag("Untagged"))
            {
                L2.tag = "topping";
                L2.GetComponent<Renderer>().material = mat[0];
                L2.SetActive(true);
            }
            else if (L3.CompareTag("Untagged"))
            {
                L3.tag = "topping";
                L3.GetComponent<Renderer>().material = mat[0];
                L3.SetActive(true);
            }


            // GameObject.Find only returns active objects, so the pink bottle must be active here.
            // It is enabled even when all three layers were already filled.
            GameObject.Find("PINK_bottle_toppings").GetComponent<BoxCollider>().enabled=true;
            GameObject.Find("PINK_bottle_toppings").transform.GetChild(0).gameObject.SetActive(true);

        }
        else if (item== "PINK_bottle_toppings")
        {
            if (L1.CompareTag("Untagged"))
            {
                L1.tag = "topping";
                L1.GetComponent<Renderer>().material = mat[1];
                L1.SetActive(true);
            }
            else if (L2.CompareTag("Untagged"))
            {
                L2.tag = "topping";
                L2.GetComponent<Renderer>().material = mat[1];
                L2.SetActive(true);
            }
            else if (L3.CompareTag("Untagged"))
            {
                L3.tag = "topping";
                L3.GetComponent<Renderer>().material = mat[1];
                L3.SetActive(true);
            }


            // Same for the yellow bottle, which must also be active to be found.
            GameObject.Find("YELLOW_bottle_toppings").GetComponent<BoxCollider>().enabled=true;
            GameObject.Find("YELLOW_bottle_toppings").transform.GetChild(0).gameObject.SetActive(true);

        }
        else if (item== "YELLOW_bottle_toppings")
        {
            if (L1.CompareTag("Untagged"))
            {
                L1.tag = "topping";
                L1.GetComponent<Renderer>().material = mat[2];
                L1.SetActive(true);
            }
            else if (L2.CompareTag("Untagged"))
            {
                L2.tag = "topping";
                L2.GetComponent<Renderer>().material = mat[2];
                L2.SetActive(true);
            }
            else if (L3.CompareTag("Untagged"))
            {
                L3.tag = "topping";
                L3.GetComponent<Renderer>().material = mat[2];
                L3.SetActive(true);
            }


           
           
        }

        ///Giving full cake to player
        if (L1.tag != "Untagged" && L2.tag !="Untagged" && L3.tag != "Untagged")
        {
            // Example: blue, pink and yellow in order fill L1, L2 and L3, and only the yellow call
            // leaves no Untagged layer and reaches this point.
            tag = "PickupItem";
            transform.GetComponent<BoxCollider>().enabled = false;
            transform.GetComponent<BoxCollider>().enabled = true;

            GameObject.Find("table_decor_cake").GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("table_decor_cake").transform.GetChild(0).gameObject.SetActive(true);

        }
    }
}
