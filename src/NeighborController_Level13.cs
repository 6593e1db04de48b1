/*
 * Moves an NPC that carries each box in turn to the DropPos entry with the same index, then walks
 * to finalPos. Update waits for arrival and fires the Pick or Drop trigger. PickInHand alternates
 * between attaching and releasing the current box, and startWalk resumes after 3 s.
 * isPickingDropping pauses Update between a trigger and the next walk. When a Level7_Story object
 * exists, Run is set alongside Walk throughout. Once at finalPos it notifies Level13_NeighborShift
 * and disables itself.
 */
using UnityEngine;

using UnityEngine.AI;
public class NeighborController_Level13 : MonoBehaviour
{

    public GameObject []boxes;
    public Transform []DropPos;
    public Transform finalPos;
    public Transform boxHoldPos;

    bool boxesDropped;
    int currentBox;
    Animator anim;
    NavMeshAgent agent;
    CharacterIK ikCharacter;
    bool picked;
    bool isPickingDropping;
    private void Start()
    {

       
        currentBox = 0;
        picked = false;
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        ikCharacter = GetComponent<CharacterIK>();
        boxesDropped = false;
        ikCharacter.LevelNo= 3;
        agent.SetDestination(boxes[currentBox].transform.position);
        anim.SetBool("Walk",true);

        if (FindObjectOfType<Level7_Story>())
        {
            anim.SetBool("Run",true);

        }
    }
    private void Update()
    {
        if (!boxesDropped)
        {
            if (!isPickingDropping)
            {
               
              
                    if (picked)
                    {

                        // Drop fires within 1 unit of the drop point. Picking, below, needs 0.8
                        // units from the box.
                        if (Vector3.Distance(transform.position, DropPos[currentBox].position) < 1)
                        {
                            agent.Stop();
                            anim.SetBool("Walk", false);
                            if (FindObjectOfType<Level7_Story>())
                            {
                                anim.SetBool("Run", false);

                            }
                            anim.SetTrigger("Drop");
                            // This blocks the distance checks until startWalk clears the flag, so
                            // the trigger fires once per stop.
                            isPickingDropping = true;
                        }

                    }
                    else
                    {
                        if (Vector3.Distance(transform.position, boxes[currentBox].transform.position) < 0.8f)
                        {
                            agent.Stop();
                            anim.SetBool("Walk", false);

                            if (FindObjectOfType<Level7_Story>())
                            {
                                anim.SetBool("Run", false);

                            }
                            anim.SetTrigger("Pick");
                            isPickingDropping = true;
                        }
                    }
                

             
            }

            
        }
        else
        {
             if (Vector3.Distance(transform.position, finalPos.position) < .2f)
             {
                    transform.CopyTransform(finalPos);
                    agent.Stop();
                    anim.SetBool("Walk", false);

                    if (FindObjectOfType<Level7_Story>())
                    {
                        anim.SetBool("Run", false);

                    }

                    if (FindObjectOfType<Level13_NeighborShift>())
                    {
                        FindObjectOfType<Level13_NeighborShift>().NeighborDropped();
                    }
                    // Disabling the component halts Update, so NeighborDropped runs only once.
                    this.enabled = false;
             }
        }
       

        
         
    
    }
   

    void PickInHand()
    {
        // picked decides the action: false attaches the current box to boxHoldPos, and true
        // releases it at its drop position.
        if (!picked)
        {
            boxes[currentBox].transform.SetParent(boxHoldPos);
            boxes[currentBox].transform.localPosition = Vector3.zero;
            boxes[currentBox].transform.localRotation = Quaternion.identity;
             // Garbage bags replace the zeroed hold pose with their own offset and rotation.
             if (boxes[currentBox].name.Contains("GarbageBag"))
            {
                boxes[currentBox].transform.localPosition = new Vector3(0.02f,-0.081f,0.024000f);
                boxes[currentBox].transform.localEulerAngles = new Vector3(287.000000f, 341.000000f, 113.800003f);

            }
            // Every box needs children named LHand and RHand, because the IK hand targets are
            // taken from them.
            ikCharacter.Hand_Target_L = boxes[currentBox].transform.Find("LHand").transform;
            ikCharacter.Hand_Target_R = boxes[currentBox].transform.Find("RHand").transform;
            ikCharacter.weight = 0.8f;
            ikCharacter.isActiveIK = true;
            picked = true;
            Invoke(nameof(startWalk), 3f);
        }
        else
        {
            picked = false;
            ikCharacter.weight = 0;
            ikCharacter.isActiveIK = false;
            boxes[currentBox].transform.SetParent(null);
            boxes[currentBox].transform.CopyTransform(DropPos[currentBox]);
            // With 3 boxes, releasing index 2 makes currentBox 3, which equals Length, so
            // finalWalk replaces startWalk.
            currentBox++;
            if (currentBox == boxes.Length)
            {
                boxesDropped = true;
                Invoke(nameof(finalWalk), 3f);

            }
            else
            {
               
                Invoke(nameof(startWalk), 3f);
            }
          
        }
    }
    void finalWalk()
    {
          agent.Resume();
        agent.SetDestination(finalPos.position);
        anim.SetBool("Walk", true);

        if (FindObjectOfType<Level7_Story>())
        {
            anim.SetBool("Run", true);

        }

    }
    void startWalk()
    {
        // This skips walking once all boxes are done, or when the current box object is missing or
        // destroyed.
        if (currentBox < boxes.Length && boxes[currentBox])
        {

            // Before a pickup the agent heads to the box, and while carrying it heads to the box's
            // matching drop position.
            if (!picked && agent && agent.enabled)
                agent.SetDestination(boxes[currentBox].transform.position);
            else
            {

                agent.SetDestination(DropPos[currentBox].position);
            }
            agent.Resume();
            anim.SetBool("Walk", true);

            if (FindObjectOfType<Level7_Story>())
            {
                anim.SetBool("Run", true);

            }
            isPickingDropping = false;
        }

    }
}
