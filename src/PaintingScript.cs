/*
 * Lets the player clean a sprite by dragging. Start copies the sprite's texture into a new texture
 * that strokes can change, and keeps the original in ref_Texture for the scraper. LateUpdate turns
 * presses and drags into brush strokes through the Drawing helpers, and each release checks the
 * texture's alpha to mark the scraper stage or the towel stage as done. Update runs the countdown
 * and raises onTaskComplete with true when the towel stage is done, or false when time runs out,
 * then disables this component. The static events are shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class PaintingScript : MonoBehaviour
{  
    public delegate void OnStartCleaning();
    /// <summary>
    /// Raised when a press lands on the sprite, before any stroke is drawn.
    /// </summary>
    public static event OnStartCleaning onStartCleaning;


    public delegate void OnTaskComplete(bool isComplete);
    public static event OnTaskComplete onTaskComplete;



    public SpriteRenderer fillRenderer;

    /// <summary>
    /// fillTexture is the painted copy; ref_Texture is the sprite's original texture.
    /// </summary>
    Texture2D fillTexture, ref_Texture;

    /// <summary>
    /// Last point of the current drag, so each stroke joins it to the new point.
    /// </summary>
    Vector2 preDrag;

    public float brushRadious;

    public Vector2 scraperSize;

    public float hardness = 1f;

    bool isScrapperDone,isTowelDone;

    public Image timeFill;

    public float TotalTime = 3f;
    /// <summary>
    /// Counts down from TotalTime; with the default of 3, the fill shows 1.5 / 3 = 0.5 at the
    /// halfway point.
    /// </summary>
    float timeRemain;

   float percentageDone;

    public enum ToolType
    {
        Scraper,
        Towel
    }

    public ToolType type;

    void Start()
    {
        percentageDone = 0;
        isScrapperDone = false;

        timeRemain = TotalTime;
        ref_Texture = fillRenderer.sprite.texture;

        // Copying the pixels into a new texture leaves the sprite's own texture untouched and
        // gives a texture that strokes can write to and Apply after each stroke.
        Texture2D t = new Texture2D(fillRenderer.sprite.texture.width, fillRenderer.sprite.texture.height);
        t.SetPixels32(fillRenderer.sprite.texture.GetPixels32());
        t.Apply();
        // The pivot of 0.5, 0.5 centres the new sprite.
        fillRenderer.sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.one * 0.5f);
        fillTexture = fillRenderer.sprite.texture;
    }

    void Update()
    {
        if(timeFill)
        {
            timeFill.fillAmount = timeRemain / TotalTime;
        }


      if(isTowelDone)
        {
            Debug.LogWarning("Level Completed ....");
            if(onTaskComplete != null)
                onTaskComplete(true);

            // Disabling the component stops both Update and LateUpdate, so the event is not raised
            // again on later frames.
            this.enabled = false;

        }
        else if(!isTowelDone && timeRemain <= 0)
        {
            Debug.LogWarning("Task Fail ....");
            if(onTaskComplete != null)
                onTaskComplete(false);
            this.enabled = false;

        }

       

        // The decrement comes after the checks, so a timeout is seen on the frame after the time
        // reaches zero or below.
        if (timeRemain > 0)
        {
            timeRemain = timeRemain - Time.deltaTime;
        }
    }



    void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Color _color;
            Vector2 position = Input.mousePosition;

            // The out position replaces the raw mouse position with the point reported by the hit
            // test.
            if (GetSpritePixelColorUnderMousePointer(fillRenderer,out _color, out position))
            {
                preDrag = position;


                if (onStartCleaning != null)
                    onStartCleaning();
            }
        }
        else if (Input.GetMouseButton(0))
        {
            Color _color;
            Vector2 position = Input.mousePosition;

            if (GetSpritePixelColorUnderMousePointer(fillRenderer, out _color, out position))
            {
                // While the button is held, a stroke runs from the previous point to the current
                // one, and the current point then becomes the next start.
                Brush(position,preDrag);

                preDrag = position;
            }
            else
            {
                print("Error getting color.");
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Only one stage is checked per release: the release that finishes the scraper stage
            // does not also test the towel stage.
            if (!isScrapperDone && isScraperCleanDone())
            {
                isScrapperDone = true;
                Debug.LogWarning("Scrapper Done....");


            }
            else if (!isTowelDone && isTowelCleanDone())
            {
                isTowelDone = true;

                Debug.Log("Task Complete .... ");
            }
        }

    }

    void Brush(Vector2 p1, Vector2 p2)
    {
        // A zero start point is treated as a dab at p1.
        if (p2 == Vector2.zero)
        {
            p2 = p1;
        }

        if(type == ToolType.Scraper)
        Drawing.ScraperClean(fillTexture, ref_Texture, p1, p2, scraperSize, hardness);
        else
            Drawing.TowelClean(fillTexture, p1, p2, brushRadious, hardness);

        // Apply uploads the changed pixels so the stroke shows on screen.
        fillTexture.Apply();
    }



    public bool GetSpritePixelColorUnderMousePointer(SpriteRenderer spriteRenderer,out Color color, out Vector2 position)
    {
        color = new Color();
        position = Vector2.zero;

        var main_camera = Camera.main;
        Vector2 mousePosition = Input.mousePosition;
        Vector2 viewport_position = main_camera.ScreenToViewportPoint(mousePosition);

        // When mouse cursor is placed outside of the camera, return false.
        if (viewport_position.x < 0.0f || viewport_position.x > 1.0f ||
            viewport_position.y < 0.0f || viewport_position.y > 1.0f)
        {
            return false;
        }

        var view_point_ray = main_camera.ViewportPointToRay(viewport_position);

        return IntersectsSprite(spriteRenderer, view_point_ray, out color, out position);
    }


    bool isScraperCleanDone()
    {
        // Counts pixels with alpha below 128, and more than 99 % must pass: e.g. 991 of 1000
        // passes, while 990 gives exactly 0.99 and fails.
        Color32[] pixels = fillTexture.GetPixels32();
        int count = 0;
        for (int i = 0; i < pixels.Length; i++)
        {
            if (pixels[i].a < 128)
                count++;
        }

        return ((float)count / pixels.Length) > 0.99f;
    }


    bool isTowelCleanDone()
    {
        // The towel stage is looser: it needs alpha below 50 on more than 80 % of pixels.
        Color32[] pixels = fillTexture.GetPixels32();
        int count = 0;
        for (int i = 0; i < pixels.Length; i++)
        {
            if (pixels[i].a < 50)
                count++;
        }

        return ((float)count / pixels.Length) > 0.80f;
    }
}
