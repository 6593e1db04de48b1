/*
 * Lowers the main texture's x offset by 0.22 per second, so after one second it reads 0.78.
 */
using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
    public Renderer rend;
    float offsetX = 1;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        offsetX -= Time.deltaTime * 0.22f;
        rend.material.mainTextureOffset = new Vector2(offsetX, 1);
    }
}
