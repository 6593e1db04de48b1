using UnityEngine;

/// <summary>
/// Holds ball path settings; it has no behaviour of its own.
/// </summary>
public class TennisBall : MonoBehaviour
{
    public Transform startPosition;
    public float Height;
    public Transform EndPosition;
    public float Speed;
    public AnimationCurve Curve1;
    public AnimationCurve Curve2;
	// Use this for initialization
	void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
}
