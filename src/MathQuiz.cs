/*
 * Runs a quiz made of panels. SetQuiz advances quizNumb and shows the next panel. OnAnswerClick
 * checks the answer against a fixed answer for that index, hides the panel and calls SetQuiz 2 s
 * later. After the last panel, 3 or more correct answers win, and WinLose reports the result after
 * 2 s and deactivates the parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class MathQuiz : MonoBehaviour
{
    public GameObject[] quizes;
    public Text answerGivenText;
    public Text questionNumbText;
    public Animator rightText, wrongText;
    GameObject currentQuiz;
    bool[] answerGiven;
    bool answerWait;

    /// <summary>
    /// Starts at -1 so that the first SetQuiz call shows quizes[0].
    /// </summary>
    int quizNumb = -1;
    int correct;

    // Use this for initialization
    void Start()
    {
        SetQuiz();
        answerGiven = new bool[quizes.Length];
        for (int i = 0; i < answerGiven.Length; i++)
        {
            answerGiven[i] = false;
        }

        // The quiz becomes visible and clickable only after 3 s.
        Invoke("Delay", 3f);
    }

    void Delay()
    {
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().interactable = true;
    }

    void SetQuiz()
    {
        quizNumb++;
        answerWait = false;
        answerGivenText.text = "Correct Answers: " + correct + "/" + quizes.Length;
        // Once quizNumb passes the last index, the results branch runs instead.
        if (quizNumb < quizes.Length)
        {
            quizes[quizNumb].SetActive(true);
            questionNumbText.text = "Question Number: " + (quizNumb + 1) + "/" + quizes.Length;
        }
        else
        {
            // Hides the last panel again as the quiz ends.
            quizes[quizes.Length - 1].SetActive(false);

            if (correct >= 3)
            {
                StartCoroutine(WinLose(true));
            }
            else
            {
                StartCoroutine(WinLose(false));
            }
        }
    }

    System.Collections.IEnumerator WinLose(bool win)
    {
        yield return new WaitForSeconds(2f);
        if (win)
        {
            FindObjectOfType<QuestSystem>().TaskComplete(true);
        }
        else
        {
            FindObjectOfType<QuestSystem>().TaskComplete(false);
        }

        transform.parent.gameObject.SetActive(false);
    }

    public void OnAnswerClick(string ans)
    {
        // answerWait blocks further clicks until the next SetQuiz call clears it.
        if (!answerWait)
        {
            answerWait = true;

            // Answers are matched by question index. Only indices 0 to 5 have an answer, so on any
            // later question every answer counts as wrong.
            if (quizNumb == 0 && ans == "2")
            {
                correct++;
                rightText.SetTrigger("pop");
            }
            else if (quizNumb == 1 && ans == "10")
            {
                correct++;
                rightText.SetTrigger("pop");
            }
            else if (quizNumb == 2 && ans == "5")
            {
                correct++;
                rightText.SetTrigger("pop");
            }
            else if (quizNumb == 3 && ans == "8")
            {
                correct++;
                rightText.SetTrigger("pop");
            }
            else if (quizNumb == 4 && ans == "-")
            {
                correct++;
                rightText.SetTrigger("pop");
            }
            else if (quizNumb == 5 && ans == "7")
            {
                correct++;
                rightText.SetTrigger("pop");
            }
            else
            {
                wrongText.SetTrigger("pop");
            }

            quizes[quizNumb].SetActive(false);

            Invoke("SetQuizWait", 2f);
        }
    }

    public void SetQuizWait()
    {
        SetQuiz();
    }

    public void OnBackBtnClick()
    {
        // The back button ends the quiz as a loss, after the same 2 s delay.
        StartCoroutine(WinLose(false));
    }
}
