using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StartFade : MonoBehaviour {
    public float startDelay;
    public float fadeSpeed;
    public Image img;

    private void Awake() {
        // Starts fully black so nothing shows before the fade.
        img.color = Color.black;
        StartCoroutine(StartFading(startDelay));
    }

    public IEnumerator StartFading(float delay = 0.5f) {
        gameObject.SetActive(true);
        // The given delay replaces startDelay; Awake passes the inspector value. With fadeSpeed
        // at 0 the loop never ends.
        startDelay = delay;
        Color color = img.color;
        color.a = 1;
        img.color = color;
        yield return new WaitForSeconds(startDelay);
        while(img.color.a > 0) {
            color.a -= Time.deltaTime * fadeSpeed;
            img.color = color;
            yield return null;
        }
        gameObject.SetActive(false);
    }

}
