/*
 * Runs a scripted handbag robbery in two visits, both entering through StartRobbery. On the first
 * visit, with snatched false, the player is locked at reachPoints[0] while the camera watches the
 * thief. After 3 s moveRobber sends the thief to points[0], and Update detects his arrival and
 * plays the snatch. SnatchPurse then puts the bag in the thief's hand, and RunRobber starts a
 * looping escape that Update steers through runPoints. A punch from attackButtonClicked stops him
 * and has the player pick up the bag. The second visit, with snatched true, plays the ending and
 * hands the bag to Lady. The flags playerReached, snatched and running carry the sequence between
 * these calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
public class Level9_Robbery : MonoBehaviour {
    public  Transform [] camSwitch;
    public  GameObject Thief;
    public  GameObject Lady;
    public  Transform [] points;
    public GameObject[] reachPoints;
    public  GameObject handBag;
    public Transform handbagPosDavid;
    public Transform handbagPosMom;
    public GameObject endScene;
    private bool playerReached;
    private bool snatched;
    private bool running;
    public GameObject theifMarker;
    public GameObject MomMarker;
    public Transform[] runPoints;
    private int runTo;
    private bool failed;

    // Start is called before the first frame update
    void Start()
    {
      GameObject.Find("DadCar").SetActive(false);
    
    
    }

    // Update is called once per frame
    void Update()
    {
        // playerReached is only true between moveRobber and this block, so the snatch fires once,
        // when the thief comes within 0.8 units of points[0].
        if(playerReached && !snatched && Vector3.Distance(Thief.transform.position,points[0].position)<0.8f){
            snatched=true;

            Thief.GetComponent<Animator>().SetBool("Run",false);
            Thief.GetComponent<Animator>().SetTrigger("Snatch");
         
            // The bag moves to the thief at 0.2 s and running starts at 0.5 s, so he never runs
            // off before he holds the bag.
            Invoke("SnatchPurse",0.2f);
            Invoke("RunRobber",0.5f);
            SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Helpp...!!! ", 3);
            Invoke("DeleteDialog", 2f);
            // Cleared together with snatched being set, so later frames skip this block even while
            // the thief stays near points[0].
            playerReached=false;



        }
        if(running){
            // The patrol loops: with 3 run points, reaching index 2 gives (2+1)%3 = 0, so the
            // thief heads back to the first point.
            if(Vector3.Distance(Thief.transform.position,runPoints[runTo].position)<0.5f){
            runTo=(runTo+1)%runPoints.Length;
             Thief.GetComponent<NavMeshAgent>().SetDestination(runPoints[runTo].position);
            }
          else
          {
              // The destination is set again every frame until he arrives.
              Thief.GetComponent<NavMeshAgent>().SetDestination(runPoints[runTo].position);
          }

        }
    }

    void SnatchPurse(){
        // Parenting with a zero local pose pins the bag exactly onto the handbagPosDavid anchor,
        // so it follows the thief's hand.
        handBag.transform.SetParent(handbagPosDavid);
        handBag.transform.localPosition= Vector3.zero;
        handBag.transform.localRotation = Quaternion.identity;
 
        // Undoes StartRobbery's camera lock: the follow camera goes back to the CameraFollow
        // target and the player can move again.
        FindObjectOfType< SmoothFollow>().protectFromWall.enableYaxis=true;
        FindObjectOfType<SmoothFollow>().target=GameObject.Find("CameraFollow").transform;
        FindObjectOfType<PlayerController>().isBusy=false;
                //                             Sound OF MOM
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.SCREAMSOUND);

        // The y component is dropped so Lady turns toward the thief only around the vertical axis,
        // without tilting.
        Vector3 direction=Thief.transform.position-Lady.transform.position;
        Lady.transform.forward=new Vector3(direction.x,0,direction.z);
        // The attack button appears only now, so attackButtonClicked becomes usable once the thief
        // has the bag.
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.AttackButton,true);
                         GetComponent<LevelTargets>().EnableTarget();
                        SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
        




    }

    void DeleteDialog()
    {
        SingletonForScripts<TutorialManager>.Instance.DialogBox(false, " ", 3);
    }
    public void StartRobbery(){
        // snatched tells the two visits apart: false starts the robbery, and true means the bag
        // was taken and the ending plays.
        if(!snatched){
            FindObjectOfType<PlayerController>().isBusy=true;
            // Zeroing motion stops the walk blend while the player is teleported onto the reach
            // point.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion",0);

            GameObject.FindWithTag("Player").transform.position=reachPoints[0].transform.position;
            GameObject.FindWithTag("Player").transform.localEulerAngles=reachPoints[0].transform.localEulerAngles;
            FindObjectOfType< SmoothFollow>().protectFromWall.enableYaxis=false;

            FindObjectOfType<SmoothFollow>().target=camSwitch[0];

            // The 3 s delay gives the switched camera time before the thief starts toward
            // points[0].
            Invoke("moveRobber",3f);
             GetComponent<LevelTargets>().DisableTarget();
            // Hiding the first reach point keeps the robbery from being started again.
            reachPoints[0].SetActive(false);
        }
      else
      {
          // This is the ending branch. The thief and the gameplay UI are hidden, and the camera is
          // moved to camSwitch[1] for the end scene.
          reachPoints[1].SetActive(false);
          Thief.SetActive(false);
           GetComponent<LevelTargets>().DisableTarget();
          SingletonForScripts<References>.Instance.GamePlayUI.SetActive(false);
          endScene.SetActive(true);
           FindObjectOfType< SmoothFollow>().protectFromWall.enableYaxis=false;
          FindObjectOfType<SmoothFollow>().target=camSwitch[1];

           GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy=true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("motion",0);

            GameObject.FindWithTag("Player").transform.position=points[2].position;
            GameObject.FindWithTag("Player").transform.localEulerAngles=points[2].localEulerAngles;
            // Lady faces the player after he has been placed at points[2].
            Lady.transform.LookAt(GameObject.FindWithTag("Player").transform);

          SingletonForScripts<TutorialManager>.Instance.DialogBox(true, "Thank you so much :) ", 3);
            Invoke("DeleteDialog", 3f);
      // The bag is reparented onto the handbagPosMom anchor with a zero local pose, the same way
      // SnatchPurse placed it on the thief.
      handBag.transform.SetParent(handbagPosMom);
      handBag.transform.localPosition= Vector3.zero;
        handBag.transform.localRotation = Quaternion.identity;

          // End runs after 8 s, well after the 3 s thank-you dialog has been cleared, and gives
          // the player control back.
          Invoke("End",8f);

      }


    
    }
    void RunRobber(){
      theifMarker.SetActive(true);
      Thief.GetComponent<Animator>().SetBool("Run",true);
      // Setting running hands the thief's movement over to the patrol loop in Update.
      running=true;
    
    }
    void moveRobber(){
        // This arms the snatch check in Update.
        playerReached=true;
        Thief.GetComponent<Animator>().SetBool("Run",true);
        Thief.GetComponent<NavMeshAgent>().SetDestination(points[0].position);


    }
    public void attackButtonClicked(){
       
        
        // The click does nothing unless the player is within 1 unit of the thief, so the button
        // can be pressed again after a miss.
        if(Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position,Thief.transform.position)<1f){
            SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.AttackButton, false);
            
            Thief.GetComponent<NavMeshAgent>().Stop();
            Thief.GetComponent<Animator>().SetTrigger("Fall");
            // reachPoints[1] is the object the ending branch of StartRobbery hides again.
            reachPoints[1].SetActive(true);
             SingletonForScripts<ObjectiveManager>.Instance.NextObjective();
             Invoke("pickBag",1f);
     GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy=true;


          // The player turns toward the bag on the horizontal plane before the punch plays.
          Vector3 direction= handBag.transform.position - GameObject.FindWithTag("Player").transform.position ;
            GameObject.FindWithTag("Player").transform.forward=new Vector3(direction.x,0,direction.z);
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("Punch");
            SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.PUNCHVD); 

            // The thief's hit sound follows the punch sound by 0.3 s.
            Invoke("ThiefScream",.3f);

     
            // Clearing running stops Update from giving the stopped thief new destinations.
            running=false;

        }
     }
     void ThiefScream()
     {
                SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.THIEFHIT); 

     }
     void pickBag(){
              // ToPickUp is filled in before the pickitem trigger so the pickup animation has the
              // bag to take.
              GameObject.FindWithTag("Player").GetComponent<InteractionManager>().ToPickUp=handBag;
            GameObject.FindWithTag("Player").GetComponent<Animator>().SetTrigger("pickitem");
            theifMarker.SetActive(false);

            // The marker moves from the thief to Lady, pointing to where the bag is returned.
            MomMarker.SetActive(true);



     }
    void End(){
        // Puts back the UI and controls that the ending branch took away, then reports the task as
        // won.
        SingletonForScripts<References>.Instance.ShowHideButton(ButtonType.AttackButton,false);
      SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
          SingletonForScripts<TutorialManager>.Instance.DialogBox( false, " ", 3);
           GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy=false;
          FindObjectOfType<QuestSystem>().TaskComplete(true);

    
    }
    void EndFail(){
        // failed makes sure the failure is reported at most once, however often this runs.
        if(!failed){
            failed=true;
            SingletonForScripts<References>.Instance.GamePlayUI.SetActive(true);
          SingletonForScripts<TutorialManager>.Instance.DialogBox( false, " ", 3);
           GameObject.FindWithTag("Player").GetComponent<PlayerController>().isBusy=false;
          FindObjectOfType<QuestSystem>().TaskComplete(false);
        }
    }
}
