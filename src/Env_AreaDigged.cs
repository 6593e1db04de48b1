/*
 * Restores the dug garden's look from the saved watering count. Start reads UserPrefs.watered and,
 * with each stage, raises the grass alpha, the plants' scale and the number of child renderers
 * shown. It applies the grass colour only when UserPrefs.isDug is set. PlayingLevel4 hides the
 * plants again.
 */
using UnityEngine;

public class Env_AreaDigged : MonoBehaviour
{

    public SpriteRenderer grass;
    public Transform[] plants;

    private int size;
    private Color grassColor;
    // Use this for initialization
    void Start()
    {

        // Copies the colour so that only alpha changes. From watered 2 to 11, alpha is (watered -
        // 1) × 0.1; for example, 5 gives 0.4.
        grassColor = grass.color;
        grassColor.a = 0;
        // A value outside 1–11, such as 0, matches no case: the plants keep their scene state and
        // alpha stays 0.
        switch (UserPrefs.watered)
        {
            case 1:
                // Stage 1 only shows the plants at their authored scale.
                foreach (Transform plant in plants)
                    plant.gameObject.SetActive(true);
                break;
            case 2:
                grassColor.a = 0.1f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    // Plant scale grows by 10 per stage, from 20 at stage 2 to 50 at stage 5, and
                    // stays at 50 after that.
                    plant.localScale = new Vector3(20, 20, 20);
                }
                break;
            case 3:
                grassColor.a = 0.2f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(30, 30, 30);

                }
                break;
            case 4:
                grassColor.a = 0.3f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(40, 40, 40);

                }
                break;
            case 5:
                grassColor.a = 0.4f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(50, 50, 50);

                }
                break;
            case 6:
                grassColor.a = 0.5f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(50, 50, 50);
                    // From stage 6 on, each plant's first child MeshRenderer is switched on.
                    plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;

                }
                break;
            case 7:
                grassColor.a = 0.6f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(50, 50, 50);
                    plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    // The first child gets a fixed small scale: 0.002 at this stage and 0.003 from
                    // stage 8.
                    plant.transform.GetChild(0).localScale = new Vector3(0.002f, 0.002f, 0.002f);

                }
                break;
            case 8:
                grassColor.a = 0.7f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(50, 50, 50);
                    plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    plant.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);


                }
                break;
            case 9:
                grassColor.a = 0.8f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(50, 50, 50);
                    plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    plant.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);
                    // From stage 9 on, the second child's renderer is also on, so each plant needs
                    // at least two children.
                    plant.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;

                }
                break;
            case 10:
                grassColor.a = 0.9f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(50, 50, 50);
                    plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    plant.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);
                    plant.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    // += adds to the child's current scale rather than replacing it, so the result
                    // depends on the authored scale.
                    plant.transform.GetChild(1).localScale += new Vector3(0.002f, 0.002f, 0.002f);

                }
                break;
            case 11:
                grassColor.a = 1f;
                foreach (Transform plant in plants)
                {
                    plant.gameObject.SetActive(true);
                    plant.localScale = new Vector3(50, 50, 50);
                    plant.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    plant.transform.GetChild(0).localScale = new Vector3(0.003f, 0.003f, 0.003f);
                    plant.transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    plant.transform.GetChild(1).localScale += new Vector3(0.003f, 0.003f, 0.003f);

                }
                break;
        }

        if (UserPrefs.isDug)
            grass.color = grassColor;
    }

    public void PlayingLevel4()
    {
        // Only deactivates the plants; the grass colour stays as Start set it.
        foreach (Transform plant in plants)
            plant.gameObject.SetActive(false);
    }
}
