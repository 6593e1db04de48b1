/*
 * Runs a timed pipe-connection mini-game over the PipeObject components among this object's
 * children. Start hides the MenuBar canvas group, converts TotalTime from minutes to seconds and
 * counts the pipes on the path. Each frame, Update checks connections, refreshes the progress and
 * time bars and counts down. When all pipes connect or time runs out, EndMiniGame schedules EndWon
 * or EndLost. These restore the menu bar, deactivate this GameObject and report the result to
 * FixPipe or else Level15_Electricity.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DarkArtsStudios.ScreenshotCreator;
using UnityEngine.SceneManagement;

public class PipeTaskCompletion : MonoBehaviour {

    
	private PipeObject[] pipeObjects;
    public Image timeFill;
    public Image progressFill;
	private int PathPipeCount;
	private float timeRemain;
	private bool endtask;

    public float TotalTime = 3f; // 3 minutes 

    public ParticleSystem WinParticles;
        
    // Use this for initialization
    void Start () {

        if (GameObject.FindWithTag("MenuBar"))
        {
            CanvasGroup c = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            c.alpha = 0f;
            c.interactable = false;
            c.blocksRaycasts = false;
            _Debug.LogError("Disable Canvas groupr ... ");
        }

        // Start runs once, so the conversion happens once: the default 3 becomes 180 seconds,
        // which also serves as the timeFill denominator.
        TotalTime = TotalTime*60; // Convert minutes to seconds

		timeRemain = TotalTime;

		pipeObjects = GetComponentsInChildren<PipeObject>();
		for (int i = 0; i < pipeObjects.Length; i++)
		{
			// PathPipeCount is the denominator of the progress bar.
			if(pipeObjects[i].isPartOfPath) PathPipeCount++;
			
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(!endtask)
		{
			bool allConnected = true;
			int completedPathPipes = 0;
			for (int i = 0; i < pipeObjects.Length; i++)
			{
				// Winning needs every child pipe connected, but only connected path pipes count
				// toward progress.
				if(!pipeObjects[i].isConnected) 
				{
					allConnected = false;
				}
				else if(pipeObjects[i].isPartOfPath)
				{
					completedPathPipes++;
				}
				
			}

            if (progressFill)
            {
                progressFill.fillAmount = (float)completedPathPipes / PathPipeCount;
            }
            
            if(timeFill) timeFill.fillAmount = timeRemain / TotalTime;

			// The win check comes before the timeout check, so finishing on the frame the timer
			// reaches zero still wins.
			if(allConnected)
			{
				endtask = true;
                EndMiniGame(true);
			}
			else if(timeRemain<=0){

				endtask = true;
                EndMiniGame(false);
			}

			// The countdown runs after the checks, so timeRemain can dip below zero and the
			// timeout fires on the next frame.
			if(timeRemain>0) timeRemain -= Time.deltaTime;
		}

	}

    void EndMiniGame(bool won)
    {
        // Disabling stops further Update calls, while the scheduled Invoke still runs later.
        this.enabled = false;
        if (won) { 
        Invoke("EndWon", 4);
            WinParticles.Play();
        }
        else {
            Invoke("EndLost", 2);
        }
    }

    void EndWon()
    {
        if (GameObject.FindWithTag("MenuBar"))
        {
            _Debug.LogError("Enable Canvas groupr ... ");
            CanvasGroup c = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            c.alpha = 1f;
            c.interactable = true;
            c.blocksRaycasts = true;
        }

        this.gameObject.SetActive(false);
        // Only one handler is notified, and FixPipe takes priority over Level15_Electricity.
        if (FindObjectOfType<FixPipe>())
        {
            FindObjectOfType<FixPipe>().EndTaskWon();
        }
        else if (FindObjectOfType<Level15_Electricity>())
        {
            FindObjectOfType<Level15_Electricity>().EndTaskWon();
        }
    }

    void EndLost()
    {
        if (GameObject.FindWithTag("MenuBar"))
        {
            _Debug.LogError("Enable Canvas groupr ... ");
            CanvasGroup c = GameObject.FindWithTag("MenuBar").GetComponent<CanvasGroup>();
            c.alpha = 1f;
            c.interactable = true;
            c.blocksRaycasts = true;
        }
        this.gameObject.SetActive(false);
        if (FindObjectOfType<FixPipe>())
        {
            FindObjectOfType<FixPipe>().EndTaskLost();
        }
        else if (FindObjectOfType<Level15_Electricity>())
        {
            FindObjectOfType<Level15_Electricity>().EndTaskLost();
        }
    }
}
