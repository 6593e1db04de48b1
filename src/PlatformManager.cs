/*
 * Keeps one persistent PlatformManager across scene loads and, once per run, loads a prefab from
 * Resources when the chosen store is Google or Itune. The Instance getter makes a new object if
 * none is set, and Awake registers whichever component wakes and keeps it alive.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class PlatformManager : MonoBehaviour
{

    #region Apps enum
    public enum AppStore
    {
        Google,
        Itune,
        Amazon,
    }

    #endregion

    #region Variables

    public AppStore Platform;
    private static PlatformManager instance = null;
	/// <summary>
	/// Static, so Initialize runs at most once per run, even if a later scene brings another
	/// PlatformManager.
	/// </summary>
	private static bool initializeDone;
    #endregion

    #region Public Properties
    public static PlatformManager Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            else
            {
                // A manager made here keeps the default Platform, Google, the enum's first value.
                GameObject obj = new GameObject();
                instance = obj.AddComponent<PlatformManager>();
                instance.name = "PlateformManager";
                return instance;
            }
        }
    }
    #endregion

    #region Unity Callbacks

    void Awake()
    {
        // Overwrites any earlier instance, so the most recent Awake wins.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (!initializeDone)
        {
            Initialize();
        }
    }

    #endregion

    #region Private Function

    void Initialize()
    {

        initializeDone = true;
        if (Platform == AppStore.Google || Platform == AppStore.Itune)
        {
            Instantiate("Other/Tapdaq");
        }
    }
    private void Instantiate(string path)
    {
        GameObject go = Resources.Load<GameObject>(path);
        if (go != null)
        {
            GameObject instant = Instantiate(go);
            // Copies the prefab name, replacing the "(Clone)" suffix Unity adds. A missing
            // resource is skipped silently.
            instant.name = go.name;
        }
    }
    #endregion

}
