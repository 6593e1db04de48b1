/*
 * Makes a material's alpha pulse forever between 0 and targetAlpha after startDelay, at fadeSpeed
 * per second. With no material assigned, it takes the renderer's material and first sets it to
 * color.
 */
using UnityEngine;
using System.Collections;

public class MaterialFading : MonoBehaviour {
    public float startDelay;
    public float fadeSpeed;
    public float targetAlpha;
    public Material material;
    public Color color;

    void Start() {
        if (material == null) {
            material = GetComponent<Renderer>().material;
            material.color = color;
        }
        StartCoroutine(StartFading());
    }

    IEnumerator StartFading() {
        yield return new WaitForSeconds(startDelay);
        int direction = 1;
        while (true) {
            // The direction flips only once a bound is crossed, so the alpha can pass 0 or
            // targetAlpha by one frame's step.
            if (material.color.a <= 0)
                direction = 1;
            else if (material.color.a >= targetAlpha)
                direction = -1;
            var color = material.color;
            color.a += Time.deltaTime * fadeSpeed * direction;
            material.color = color;
            yield return null;
        }
    }
}
