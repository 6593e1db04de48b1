/*
 * Runs a cutscene where the dad walks a route of points and plants at each one while the player is
 * frozen. PlantSeeds sends him toward points[0], DadReached stops him and triggers planting, and
 * Seedingdone either sends him to the next point or schedules EndTask. EndTask gives back control,
 * UI and targets and completes the task.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class Level4_Seeds : MonoBehaviour
{
    public GameObject area, init, arrow, dad;
    public Transform[] points;
    public Transform plantingCam;


    public Transform SeedsPosition;
    DirectionalArrowController ForDirection;
    /// <summary>
    /// Index into points of the dad's current destination. It starts at 0, so points must hold at
    /// least one entry before PlantSeeds runs.
    /// </summary>
    int currentPoint = 0;

    void Start()
    {

    }
    private void Awake()
    {

        GameObject.FindGameObjectWithTag("Player").transform.CopyTransform(init.transform);
        // The area gets its dropPlace tag only five seconds after Awake. Until then it keeps the
        // tag set in the scene.
        Invoke("reset", 5f);
    }
    void reset()
    {
        area.tag = "dropPlace";
    }
    public void PlantSeeds()
    {
        GetComponent<LevelTargets>().DisableTarget();
        FindObjectOfType<SmoothFollow>().target = plantingCam;
        arrow.SetActive(false);
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
        GameObject.FindWithTag("Player").
            GetComponent<PlayerController>().isBusy = true;
        // The player is parked at the world origin with zero rotation during the cutscene. EndTask
        // later moves it using the dad's transform.
        GameObject.FindWithTag("Player").
            transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").
            transform.localEulerAngles = Vector3.zero;
        dad.SetActive(true);
        dad.GetComponent<Animator>().
            SetBool("Walk", true);

        dad.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
    }

    public void Seedingdone()
    {
        currentPoint++;
        // With three points, the first two calls raise currentPoint to 1 and 2 and send the dad
        // on. The third makes it 3 and schedules EndTask.
        if (currentPoint < points.Length)
        {
            dad.GetComponent<NavMeshAgent>().Resume();
            dad.GetComponent<Animator>().
                SetBool("Walk", true);
            dad.GetComponent<NavMeshAgent>().SetDestination(points[currentPoint].position);
        }
        else
        {
            Invoke("EndTask", 2);
        }
    }
    public void DadReached()
    {
        dad.GetComponent<NavMeshAgent>().Stop();
        dad.GetComponent<Animator>().
            SetBool("Walk", false);
        dad.GetComponent<Animator>().SetTrigger("Plant");
    }
    void EndTask()
    {
        GetComponent<LevelTargets>().EnableTarget();
        SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
        FindObjectOfType<InteractionManager>().isBussyinPicking = false;
        GameObject.FindWithTag("Player").
            GetComponent<PlayerController>().isBusy = false;
        GameObject.FindWithTag("Player").transform.CopyTransform(dad.transform);
        dad.SetActive(false);
        FindObjectOfType<QuestSystem>().TaskComplete(true);
    }

}
