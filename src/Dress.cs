/*
 * Clicking this object puts its texture on the target material; if a SelectedCloth exists, its
 * Done button is shown and the click sound plays.
 */
using UnityEngine;
using DG.Tweening;

public class Dress : MonoBehaviour
{

    public Texture2D texture;
    public Material targetMaterial;


    public void OnMouseDown()
    {
        if(FindObjectOfType<SelectedCloth>())
        {
            FindObjectOfType<SelectedCloth>().DoneButton.SetActive(true);
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.DRESSCLICK);
        }

        targetMaterial.mainTexture = texture;
    }



}
