using UnityEngine;

/// <summary>
/// The patch cleared with the shovel (snow in Level3Manager, soil in Level4_Planting). Picking up
/// the shovel opens the patch's use trigger; each press of the use button plays one shovel stroke,
/// and the stroke's animation event (HandPosition.EndShovel) clears cleanTool's texture under the
/// blade and raises onEndShovel, on which the level manager reads cleanTool.percentageDone.
/// </summary>
public class CleanSnow : MonoBehaviour
{
    public CleanerTool cleanTool;
    // The trigger that makes this patch the use target; it stays off until the shovel is held.
    public Collider useTrigger;

    public delegate void OnEndShovel();
    public static event OnEndShovel onEndShovel;

    bool shovelling;

    void Start()
    {
        useTrigger.enabled = false;
    }

    /// <summary>
    /// Called when the shovel is picked up.
    /// </summary>
    public void StartCleaning()
    {
        useTrigger.enabled = true;
    }

    /// <summary>
    /// The use button: one stroke at a time. The player stands still until EndShovel.
    /// </summary>
    public void ShovelButtonPressed()
    {
        if (shovelling)
            return;
        shovelling = true;
        GameObject player = GameObject.FindWithTag("Player");
        player.GetComponent<PlayerController>().isBusy = true;
        player.GetComponent<Animator>().SetFloat("motion", 0);
        player.GetComponent<Animator>().SetTrigger("Shovel");
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SCRAPER);
    }

    /// <summary>
    /// End of the stroke. The player is freed and the use button shown again before onEndShovel,
    /// so a manager that ends the task on it can lock them again.
    /// </summary>
    public void EndShovel()
    {
        if (!shovelling)
            return;
        shovelling = false;
        cleanTool.ShovelClean();
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
        if (onEndShovel != null)
            onEndShovel();
    }
}
