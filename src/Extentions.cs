/*
 * Extension methods that copy one object's world position and facing onto another, or zero a
 * transform's world or local placement; the GameObject and mixed overloads all forward to the
 * Transform-to-Transform copy.
 */
using UnityEngine;

public static  class Extentions {

    public static void CopyTransform(this Transform _this,Transform target)
    {
		_this.position = target.position;
        // Only the facing direction is copied, so any roll of target about its forward axis is not
        // carried over.
        _this.forward = target.forward;
	}


    
   
 
	public static void CopyTransform(this GameObject _this,GameObject target)
	{
        
        _this.transform.CopyTransform(target.transform);
   
	}

    public static void CopyTransform(this Transform _this, GameObject target)
    {
        _this.CopyTransform(target.transform);

    }

    public static void CopyTransform(this GameObject _this, Transform target)
	{
		_this.transform.CopyTransform(target.transform);
	}


	public static void ResetTransform(this Transform _this)
	{
		_this.position = Vector3.zero;
		_this.rotation = Quaternion.identity;
	}

    
    public static void ResetLocalTransform(this Transform _this)
	{
        Debug.Log("Last Function");
		_this.localPosition = Vector3.zero;
		_this.localRotation = Quaternion.identity;
	}

    
}
