using UnityEngine;

/// <summary>
/// This script manage the bus at end level
/// 
/// 
/// </summary>
public class BusController : MonoBehaviour
{
    public float speed;
    public AnimationCurve curve;
    public Transform StartPosition;
    public Transform MidPositionPosition;
    public Transform EndPosition;
    float time;
    /// <summary>
    /// 0 means driving from StartPosition to the stop, and 1 means driving from the stop to
    /// EndPosition.
    /// </summary>
    int Target;
    public DoorOpener[] doorOpener;
    public Transform[] tyres;
    public delegate void AtStopPoint();
    public static event AtStopPoint atStopPoint;
     /// <summary>
     /// Makes sure the engine sound is started only once, on the first leg.
     /// </summary>
     bool once;
    public bool enableMove = true;
    public float tyreSpeed = 1;

   /// <summary>
   /// Collect the bus door openers
   /// </summary>
    void Start()
    {
        // Replaces any openers set in the inspector with those on this GameObject.
        doorOpener = GetComponents<DoorOpener>();
      
      
    }
    /// <summary>
    /// Update the bus position
    /// </summary>
    void Update()
    {
        if (enableMove)
        {
            // Target -0 move from start to midposition
            if (Target == 0)
            {
                if (!once)
                {
                    once = true;
                    SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSENGINESOUND);
                }
                // The curve reshapes normalized time 0..1. Time grows by speed per second.
                Vector3 nextPosition = Vector3.Lerp(StartPosition.position, MidPositionPosition.position, curve.Evaluate(time));
                float moved = Vector3.Distance(transform.position, nextPosition);
                transform.position = nextPosition;
               RotateTyre(moved*tyreSpeed);
                time += Time.deltaTime * speed;
                if (time >= 1)
                {
                    SingeltonBase<SoundManager>.Instance.StopLoopedSound();
                    SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSHORNSOUND);
                    // After the horn, ChangeSound restarts the engine loop 3.5 s later.
                    Invoke("ChangeSound", 3.5f);
                    // The bus waits at the stop until another script sets enableMove again. With
                    // Target 1 and time 0, the next frame closes the doors and starts the second
                    // leg.
                    enableMove = false;
                    Target = 1;
                    time = 0;
                    // Open bus doors while bus stops at stop point
                    for (int i = 0; i < doorOpener.Length; i++)
                        doorOpener[i].Open();
                    if (atStopPoint != null)
                        atStopPoint();
                }
            }
            else
            {
                // Close bus doors on moving to end position

                if (time == 0)
                {
                    for (int i = 0; i < doorOpener.Length; i++)
                        doorOpener[i].Close();
                }
                Vector3 nextPosition = Vector3.Lerp(MidPositionPosition.position, EndPosition.position, curve.Evaluate(time));
                float moved = Vector3.Distance(transform.position, nextPosition);
                transform.position = nextPosition;
                RotateTyre(moved * tyreSpeed);
                time += Time.deltaTime * speed;

                if (time >= 1)
                {
                    // Destroy manually in level scripts.
                    enableMove = false;
                }

            }
        }
       
    }
    /// <summary>
    /// At stop point, change the bus sound to normal
    /// </summary>
  void ChangeSound()
    {
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
        SingeltonBase<SoundManager>.Instance.PlaySound(GameManager.SoundState.BUSENGINESOUND);
    }
    /// <summary>
    /// Each call adds angle degrees about world X on top of each tyre's current rotation.
    /// </summary>
    void RotateTyre(float angle)
    {
        for (int i = 0; i < tyres.Length; i++)
            tyres[i].transform.rotation = Quaternion.Euler(Vector3.right*angle) * tyres[i].transform.rotation;

    }
    /// <summary>
    /// At the end/destroy point stop the bus audio loop
    /// </summary>
    void OnDestroy()
    {
        SingeltonBase<SoundManager>.Instance.StopLoopedSound();
    }
}
