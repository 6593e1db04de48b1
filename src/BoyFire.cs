/*
 * Works the same way as the book character with a different line: Start sends the NavMesh agent
 * once to Target's position, and Update animates while active. Within 2 units it shows the fire
 * warning once, stops, and hides the dialog 3 seconds later through setFalse.
 */
using UnityEngine;
using UnityEngine.AI;

public class BoyFire : MonoBehaviour
{
    public Transform Target;
    NavMeshAgent _agent;
    Animator _ani;
    public bool active;
    bool nearPlayer;
    void Start()
    {
        _ani = GetComponent<Animator>();
        _agent = GetComponent<NavMeshAgent>();
        SetTarget(Target);
    }
    public void SetTarget(Transform target)
    {
        active = true;
        _ani.SetFloat("motion", 1);

        // The destination is captured once here, while the distance check in Update reads Target's
        // current position.
        _agent.SetDestination(target.position);
    }
    void Update()
    {
        if (active)
        {
            _ani.SetFloat("motion", 1);
            if (Vector3.Distance(transform.position, Target.position) < 2.0f && !nearPlayer)
            {
                Invoke("setFalse", 3f);
                SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "There is fire in the kitchen", 3.0f);
                nearPlayer = true;
                _ani.SetFloat("motion", 0);
                active = false;
            }
        }
        else
        {
            _ani.SetFloat("motion", 0);
        }
    }
    void setFalse()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, "There is fire in the kitchen", 3.0f);

    }

}
