using UnityEngine;

/// <summary>
/// Base of the scene's managers: Instance is the scene's T, looked up on first use and again after
/// the scene that held it is gone. With none in the scene, a bare one is made.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
