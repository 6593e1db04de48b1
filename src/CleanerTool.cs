/*
 * Lets the player erase a writable copy of a sprite's texture with a scraper, towel or shovel, and
 * measures how much of it has been cleared. Start copies the sprite's pixels into a new texture
 * and keeps the original as ref_Texture. LateUpdate turns mouse presses and drags into Brush calls
 * on that copy, and ShovelClean does the same for one point aimed from a Transform. Progress is
 * the share of pixels whose alpha has fallen below a cut-off. For scraper and towel tools, Update
 * runs a countdown, raises the static onTaskComplete event with success or timeout, and then
 * disables the component.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CleanerTool : MonoBehaviour
{
    public SpriteRenderer fillRenderer;
    public Camera myCam;
    private Texture2D fillTexture;
    private Texture2D ref_Texture;
    /// <summary>
    /// Last point the drag hit on the sprite, so each Brush call covers the segment from here to
    /// the current hit.
    /// </summary>
    private Vector2 preDrag;
    public float brushRadious;
    public Vector2 scraperSize;
    public Image progressFill;
    private bool isScrapperDone;
    private bool isTowelDone;
    public Image timeFill;
    public Text timerText;
    /// <summary>
    /// Counts down from TotalTime by frame time, and Update treats zero or less as a timeout.
    /// </summary>
    private float timeRemain;
    public float percentageDone = 0;

    public float hardness = 1f;
    public float TotalTime = 3f;
    public Transform getPixalAt;
    public ToolType type;

    public delegate void OnStartCleaning();
    /// <summary>
    /// Static, so listeners hear every CleanerTool instance; raised only when a press actually hits
    /// the sprite.
    /// </summary>
    public static event OnStartCleaning onStartCleaning;

    public delegate void OnTaskComplete(bool isComplete);
    public static event OnTaskComplete onTaskComplete;

    public enum ToolType
    {
        Scraper,
        Towel,
        shovel
    }

    #region Start
    void Start()
    {
        percentageDone = 0;
        isScrapperDone = false;
        timeRemain = TotalTime;
        ref_Texture = fillRenderer.sprite.texture;

        // Copying into a new texture leaves ref_Texture untouched while fillTexture is edited;
        // GetPixels32 needs the source texture to allow CPU reads.
        Texture2D texture = new Texture2D(fillRenderer.sprite.texture.width, fillRenderer.sprite.texture.height);
        texture.SetPixels32(fillRenderer.sprite.texture.GetPixels32());
        texture.Apply();
        fillRenderer.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * 0.5f);
        fillTexture = fillRenderer.sprite.texture;
    }
    #endregion

    #region Update
    void Update()
    {
        // Shovel tools skip the timer and completion events; their progress comes only from
        // ShovelClean.
        if (type == ToolType.shovel) return;

        if (timeFill)
            timeFill.fillAmount = timeRemain / TotalTime;
        if (timerText)
            UpdateTimer();

        // Success wins over timeout in the same frame, and disabling stops Update and LateUpdate
        // from running.
        if (isTowelDone)
        {
            if (onTaskComplete != null) onTaskComplete(true);
            this.enabled = false;
        }
        else if (!isTowelDone && timeRemain <= 0f)
        {
            if (onTaskComplete != null) onTaskComplete(false);
            this.enabled = false;
        }

        if (timeRemain > 0)
        {
            timeRemain -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Update timer
    /// </summary>
    void UpdateTimer()
    {
        // For 75.4 seconds, minutes is 1 and seconds is 75 % 60 = 15, shown as "01:15" after zero
        // padding.
        int minutes = (int)(timeRemain / 60);
        int seconds = (int)timeRemain % 60;
        string min = "" + minutes;
        string sec = "" + seconds;
        if (min.Length <= 1) min = "0" + minutes;
        if (sec.Length <= 1) sec = "0" + seconds;

        timerText.text = min + ":" + sec;
    }
    #endregion

    #region LateUpdate
    void LateUpdate()
    {
        if (type == ToolType.shovel) return;
        // A press records the start point and starts a CheckTowelDone chain that repeats every
        // 0.25 s.
        if (Input.GetMouseButtonDown(0))
        {
            Color color;
            Vector2 position = (Vector2)Input.mousePosition;
            
            if (GetSpritePixelColorUnderMousePointer(fillRenderer, out color, out position))
            {
                preDrag = position;
                if (onStartCleaning != null) onStartCleaning();
            }
            if(type != ToolType.shovel)
                Invoke("CheckTowelDone", 0.25f);
            if (type == ToolType.Scraper) SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SCRAPER);
        }
        else if (Input.GetMouseButton(0))
        {
            Color color;
            Vector2 position = (Vector2)Input.mousePosition;
            // Frames that miss the sprite leave preDrag unchanged, so the next hit joins back to
            // the last point that hit.
            if (GetSpritePixelColorUnderMousePointer(fillRenderer, out color, out position))
            {
                Brush(position, preDrag);
                preDrag = position;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (type == ToolType.Scraper)
            {
                SingeltonBase<SoundManager>.Instance.gamePlayEffectsSource.Stop();
            }

            // On release, completion is checked at once and the polling chain is cancelled when
            // done.
            if(!isTowelDone && isTowelCleanDone())
            {
                CancelInvoke("CheckTowelDone");
                isTowelDone = true;
            }
        }
    }
    #endregion

    /// <summary>
    /// Reschedules itself every 0.25 s while the cleared share has not yet passed 90%.
    /// </summary>
    void CheckTowelDone()
    {
        if (!isTowelDone && isTowelCleanDone())
        {
            isTowelDone = true;
        }
        else
        {
            Invoke("CheckTowelDone", 0.25f);
        }
    }

    public void ShovelClean()
    {
        // GameObject.Find only returns active objects, so this hides the ArrowShovel marker while
        // it is shown.
        if (GameObject.Find("ArrowShovel")) GameObject.Find("ArrowShovel").SetActive(false);
        Vector2 screenPos = (Vector2)Input.mousePosition;
        Color color;
        
        if (GetSpritePixelColorUnderMousePointer(fillRenderer, out color, out screenPos))
            Brush(screenPos, Vector2.zero);
        else
            Debug.LogWarning("Error Getting Color");
        if (isShovelCleanDone())
        {
            Debug.LogWarning("Shovel clean Done");
        }
    }

    #region Apply
    /// <summary>
    /// Apply the draw
    /// </summary>
    void Brush(Vector2 p1, Vector2 p2)
    {
        // Vector2.zero means there is no previous point, so the stroke is a single dot at p1.
        if (p2 == Vector2.zero) p2 = p1;

        if (type == ToolType.Scraper)
            Cleaner.ScraperClean(fillTexture, ref_Texture, p1, p2, scraperSize, hardness);
        else if (type == ToolType.Towel)
            Cleaner.TowelClean(fillTexture, p1, p2, brushRadious, hardness);
        else
            Cleaner.ShovelClean(fillTexture, ref_Texture, p1, scraperSize, hardness);

        // Uploads the edited pixels to the GPU; without it the sprite would not show the change.
        fillTexture.Apply();
    }
    #endregion

    #region GetColor
    public bool GetSpritePixelColorUnderMousePointer(SpriteRenderer spriteRenderer, out Color color, out Vector2 position)
    {
        color = new Color();
        position = Vector2.zero;
        Vector2 mousePos = (Vector2)Input.mousePosition;
        Vector2 viewport = (Vector2)myCam.ScreenToViewportPoint(mousePos);
        // Shovel tools ignore the mouse and aim at getPixalAt's world position instead.
        if (type == ToolType.shovel)
            viewport = (Vector2)myCam.WorldToViewportPoint(getPixalAt.position);

        // Points outside the camera's 0 to 1 viewport return false without a raycast.
        if (viewport.x < 0f || viewport.x > 1f || viewport.y < 0f || viewport.y > 1f)
            return false;

        Ray ray = myCam.ViewportPointToRay(viewport);
        return IntersectsSprite(spriteRenderer, ray, out color, out position);
    }
    #endregion

    #region isTraceDone
    /// <summary>
    /// Is scraper clean completed
    /// </summary>
    bool isScraperCleanDone()
    {
        Color32[] colors = fillTexture.GetPixels32();

        int cleared = 0;
        for (int i = 0; i < colors.Length; i++)
        {
            // Alpha below 128, about half opacity, counts as cleared.
            if (colors[i].a < 128) cleared++;
        }
        return ((float)cleared / (float)colors.Length > 0.99f);
    }

    /// <summary>
    /// Is towel clean completed
    /// </summary>
    bool isTowelCleanDone()
    {
        Color32[] colors = fillTexture.GetPixels32();

        int cleared = 0;
        for (int i = 0; i < colors.Length; i++)
        {
            if (colors[i].a < 128) cleared++;
        }

        // With 9,500 of 10,000 pixels cleared this gives 0.95, over the 0.9 threshold; the bar
        // divides by 0.9, so it reads full at 90% cleared.
        percentageDone = (float)cleared / (float)colors.Length;
        if (progressFill)
            progressFill.fillAmount = percentageDone / 0.9f;
        return percentageDone > 0.9f;
    }

    bool isShovelCleanDone()
    {
        Color32[] colors = fillTexture.GetPixels32();

        int cleared = 0;
        for (int i = 0; i < colors.Length; i++)
        {
            // The shovel uses a lower alpha cut of 90 and an 80% threshold, and leaves the
            // progress bar unchanged.
            if (colors[i].a < 90) cleared++;
        }

        percentageDone = (float)cleared / (float)colors.Length;

        return percentageDone > 0.8f;
    }
    #endregion
}
