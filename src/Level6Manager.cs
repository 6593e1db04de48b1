/*
 * Runs the snowman-building task in three stages. The first OnSnowmanMaking call only sets up the
 * scene through StartMakingSnowball. Later calls grow a body ball, and after the first OK press
 * they grow a head ball instead. The second OK press stacks the head, restores the camera and
 * controls, and half a second later replaces the balls with snow1/snow2 and opens a drag minigame.
 * Update watches that minigame: when every UIItems entry reports placed, it closes the minigame
 * and completes the task two seconds later. The shared fields init, makinghead, body and head
 * carry the stage between these calls.
 */
using UnityEngine;

public class Level6Manager : MonoBehaviour {
    public Transform SnowCam;
    public GameObject snowball;
    public Transform boyPos;
    public GameObject snowmanPos;
    public GameObject snowPos;
    public GameObject minigame;
    public GameObject snow1,snow2;
    GameObject body,head;
    bool makinghead;
    bool init;
    public ParticleSystem correct;
    public TouchDragListener[] UIItems;
    bool snowCollectSound;
    /// <summary>
    /// Runs its check only while the minigame is active. Deactivating the minigame before the
    /// Invoke schedules End once. An empty UIItems array counts as an immediate win.
    /// </summary>
    void Update()
    {
        if (minigame.activeInHierarchy==true)
        {
            bool win = true;
            for (int i = 0; i < UIItems.Length; i++)
            {
                if (UIItems[i].placed == false)
                {
                    win = false;
                    break;
                }
            }
            if (win==true)
            {
                minigame.SetActive(false);
                Invoke("End", 2f);
            }
        }
    }
    /// <summary>
    /// Zero distance and height put the follow camera right at SnowCam. The Use button is hidden
    /// here and returns after one second through ShowUseButton, which also makes snowmanPos the
    /// interaction target.
    /// </summary>
    public void StartMakingSnowball()
    {
        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        GetComponent<LevelTargets>().DisableTarget();
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.walk, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.run, false);
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.ok, true);

        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = true;
        GameObject.FindWithTag("Player").transform.position = boyPos.position;
        GameObject.FindWithTag("Player").transform.localEulerAngles = boyPos.localEulerAngles;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("MakeSnowman", true);
        FindObjectOfType<SmoothFollow>().target = SnowCam;
        FindObjectOfType<SmoothFollow>().distance = 0;
        FindObjectOfType<SmoothFollow>().height = 0;

        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snowmanOk, true);
        SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snomanScale, true);
        Invoke("ShowUseButton", 1f);

    }

    void ShowUseButton()
    {
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
        FindObjectOfType<InteractionManager>().ToUse = snowmanPos;
    }
    /// <summary>
    /// The first call only sets up the scene and adds no snow. Later calls play the collect sound
    /// at most once per 2.6 seconds, with resetSound clearing the flag.
    /// </summary>
    public void OnSnowmanMaking()
    {
        if (init == false)
        {
            init = true;
            StartMakingSnowball();
        }

        else if (init == true)
        {
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, true);
            if(snowCollectSound==false)
            {
                snowCollectSound = true;
                Invoke("resetSound", 2.6f);
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SNOWMAN);
            }
            if (makinghead == false)
            {
                // The body is created at snowPos and grows in the same press: 0.2 in scale and
                // 0.01 up and forward per press. The cap is checked before growing, so growth
                // stops once x scale reaches 10.
                if (!body)
                {
                    body = Instantiate(snowball);
                    body.transform.parent = snowPos.transform;
                    body.transform.localPosition = Vector3.zero;
                    body.transform.localEulerAngles = Vector3.zero;
                }
                else if (body.transform.localScale.x >= 10)
                {
                    return;
                }
                body.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                body.transform.localPosition += new Vector3(0f, 0.01f, 0.01f);
            }
            else if (makinghead == true)
            {
                // The head grows at half the body's rate, 0.1 in scale and 0.005 per press, and
                // its cap is 6.
                if (!head)
                {
                    head = Instantiate(snowball);
                    head.transform.parent = snowPos.transform;
                    head.transform.localPosition = Vector3.zero;
                    head.transform.localEulerAngles = Vector3.zero;
                }
                else if (head.transform.localScale.x >= 6)
                {
                    return;
                }
                head.transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
                head.transform.localPosition += new Vector3(0f, 0.005f, 0.005f);
            }

        }
    }

    void resetSound()
    {
        snowCollectSound = false;
    }
    /// <summary>
    /// The first OK press moves the body under snowmanPos, raised by scale.y/100 (scale 5 gives
    /// 0.05), and switches to the head. Without a body, the press does nothing.
    /// </summary>
    public void OnOkButtonPressed()
    {
        if (makinghead == false)
        {
            if (body)
            {
                body.transform.parent = snowmanPos.transform;
                body.transform.localPosition = Vector3.zero + new Vector3(0, body.transform.localScale.y / 100, 0);
                makinghead = true;
            }
        }
        else if (makinghead == true)
        {
            if (head)
            {
                head.transform.parent = snowmanPos.transform;
                // The head's height comes from the body's scale (body 5 gives 0.5), so a bigger
                // body lifts the head higher.
                head.transform.localPosition = Vector3.zero + new Vector3(0, body.transform.localScale.y / 10, 0);
                FindObjectOfType<SmoothFollow>().target = GameObject.Find("CameraFollow").transform;
                // Turning off the collider and clearing ToUse ends interaction with the snowman
                // spot before the objective advances.
                snowmanPos.GetComponent<BoxCollider>().enabled = false;

                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.UseButton, false);
                SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.ok, false);
                FindObjectOfType<InteractionManager>().ToUse = null;
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetBool("MakeSnowman", false);
                GameObject.FindWithTag("Player").GetComponent<Animator>().SetFloat("motion", 0);
                Invoke("deleteSnowballs", .5f);
                SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snowmanOk, false);
                SingletonForScripts<TutorialManager>.Instance.ShowOrHide(_tutorial.snomanScale, false);

                SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
            }
        }
    }

    /// <summary>
    /// Destroys both balls and shows the finished snow pieces and the minigame, which Update then
    /// polls.
    /// </summary>
    void deleteSnowballs()
    {
        Destroy(head);
        Destroy(body);
        snow1.SetActive(true);
        snow2.SetActive(true);
        minigame.SetActive(true);
    }

    void End()
    {
        GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy = false;
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

}
