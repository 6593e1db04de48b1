/*
 * Gathers the string names of animation parameters as constants, so callers share one spelling
 * instead of repeating literals.
 */
using UnityEngine;


public class AnimatorParameters
{
   public const string toWalking = "ToWalking";
   public const string ToRunning = "ToRunning";
   public const string toIdle = "ToIdle";
   public const string toSleeping = "toSleeping";
   public const string toThumbInMouth = "toThumbInMouth";
   public const string turnBucket = "turnBucket";
   public const string basketPicked = "BasketPicked";
   public const string pickSocks = "pickSocks";
   public const string pickBottle = "pickBottle";
   /// <summary>
   /// The value is all lowercase despite the field name; name lookups compare the string exactly,
   /// so it must match the controller's spelling letter for letter.
   /// </summary>
   public const string pickItem = "pickitem";
   public const string pickBag = "pickBag";
   public const string dropBag = "dropBag";
   public const string holdBag = "holdBag";
   public const string paint = "paint";
   public const string dogRun = "dogRun";
   public const string dogWalk = "dogWalk";
   public const string dogEat = "dogEat";
}
