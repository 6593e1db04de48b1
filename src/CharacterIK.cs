/*
 * Blends an Animator's hand IK toward the right and left hand targets so a held object follows
 * them during animation. Unity calls OnAnimatorIK on each IK pass, which forwards to IK. There,
 * weight ramps up toward targetWieght while isActiveIK is set and back down otherwise, and the
 * same weight is applied to each assigned hand.
 */
using UnityEngine;

/// <summary>
/// This script its used for attachig/fixing any object in agent animations.
/// 
/// </summary>
public class CharacterIK : MonoBehaviour
{
    /// <summary>
    /// First strap use this bool for tie on hand or normal.
    /// </summary>
    public bool FollowRotation;
    /// <summary>
    /// Both hand target.
    /// </summary>
    public Transform Hand_Target_R;
    public Transform Hand_Target_L;
    /// <summary>
    /// Filled in Start, so the Animator must sit on this same object.
    /// </summary>
    Animator player_animator;
    /// <summary>
    /// Total weight, which is at present value.
    /// </summary>
    public float weight;
    /// <summary>
    /// Ceiling that weight ramps up to while IK is active.
    /// </summary>
    public float targetWieght = 1;
    public bool isActiveIK;
    [HideInInspector]
    public int LevelNo;

    /// <summary>
    /// Get animator componnet.
    /// </summary>
    void Start()
    {
      
       player_animator = GetComponent<Animator>();

    }

    void OnAnimatorIK()
    {
        IK();
    }
    /// <summary>
    /// Fixing the object function.
    /// </summary>
    void IK()
    {
        if (isActiveIK)
        {
            // Ramps up at 0.6 per second, so going from 0 to a target of 1 takes about 1.7
            // seconds. Once weight reaches or passes the target, it is clamped to it on the next
            // pass.
            if (weight < targetWieght)
                weight += Time.deltaTime * .6f;
            else
                weight = Mathf.Clamp(weight, 0, targetWieght);

            if (Hand_Target_R)
            {
                // Rotation weight and target are set only when FollowRotation is on; otherwise
                // only the hand position is pulled.
                player_animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
                if (FollowRotation)
                    player_animator.SetIKRotationWeight(AvatarIKGoal.RightHand, weight);

                player_animator.SetIKPosition(AvatarIKGoal.RightHand, Hand_Target_R.position);
                if (FollowRotation)
                    player_animator.SetIKRotation(AvatarIKGoal.RightHand, Hand_Target_R.rotation);
            }
            if (Hand_Target_L)
            {
                player_animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, weight);
                if (FollowRotation)
                    player_animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, weight);
                player_animator.SetIKPosition(AvatarIKGoal.LeftHand, Hand_Target_L.position);
                if (FollowRotation)
                    player_animator.SetIKRotation(AvatarIKGoal.LeftHand, Hand_Target_L.rotation);
            }
        }
        else
        {
            // Fades out at 0.95 per second, about 1.05 seconds from 1 to 0. Targets keep being set
            // so the hands ease back to the animated pose instead of snapping.
            if (weight > 0)
                weight -= Time.deltaTime * .95f;
            else
                weight = Mathf.Clamp(weight, 0, targetWieght);


            if (Hand_Target_R)
            {
                player_animator.SetIKPositionWeight(AvatarIKGoal.RightHand, weight);
                if (FollowRotation)
                    player_animator.SetIKRotationWeight(AvatarIKGoal.RightHand, weight);

                player_animator.SetIKPosition(AvatarIKGoal.RightHand, Hand_Target_R.position);
                if (FollowRotation)
                    player_animator.SetIKRotation(AvatarIKGoal.RightHand, Hand_Target_R.rotation);
            }
            if (Hand_Target_L)
            {
                player_animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, weight);
                if (FollowRotation)
                    player_animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, weight);
                player_animator.SetIKPosition(AvatarIKGoal.LeftHand, Hand_Target_L.position);
                if (FollowRotation)
                    player_animator.SetIKRotation(AvatarIKGoal.LeftHand, Hand_Target_L.rotation);
            }
        }
    }
}
