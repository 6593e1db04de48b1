using UnityEngine;

/// <summary>
/// Base of the managers that outlive a scene (GameManager, SoundManager, GAManager): the first one
/// is kept across scene loads and is the Instance, and a later copy removes itself.
/// </summary>
public class SingeltonBase<T> : SingletonForScripts<T> where T : MonoBehaviour
{
    protected virtual void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this as T;
        DontDestroyOnLoad(gameObject);
    }
}
