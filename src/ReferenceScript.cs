/*
 * Holds sprites that GetSprite finds by exact name, returning the first match or null, and can
 * destroy the object tagged MainMenu.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour
{
    public Sprite[] sprites;

    void DestroyMainMenu()
    {
        GameObject.Destroy(GameObject.FindWithTag("MainMenu"));
    }
    internal Sprite GetSprite(string name)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name.Equals(name))
            {
                return sprites[i];
            }
        }
        return null;

    }
}
