/*
 * Loads the Plugins scene in the background with activation held back, plays a full-screen intro
 * movie, then shows the splash object. Awake must start LoadPlugins first, because that coroutine
 * assigns the AsyncOperation before its first yield, and ActivateScene needs it to release the
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroMoviePlayer : MonoBehaviour {
    [SerializeField] private string movieFileName;
    [SerializeField] private GameObject originalSplash;

    AsyncOperation async;
    
    private void Awake()
    {
        StartCoroutine(LoadPlugins());
        StartCoroutine(PlayIntroMovie());
        ActivateScene();
    }

    private IEnumerator LoadPlugins()
    {
        async = SceneManager.LoadSceneAsync("Plugins");
        async.allowSceneActivation = false;

        yield return async;
    }

    private IEnumerator PlayIntroMovie()
    {
        if (!movieFileName.Contains(".mp4"))
        {
            // Appends the extension when it is absent, so "intro" becomes "intro.mp4".
            movieFileName = movieFileName.Insert(movieFileName.Length, ".mp4");
        }

        Handheld.PlayFullScreenMovie(movieFileName, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);

        originalSplash.SetActive(true);

        //Force to wait in order for the movie to dissapear. This will prevent any races
        //between loading and movie playing.
        yield return new WaitForEndOfFrame();
    }
    private void ActivateScene()
    {
        async.allowSceneActivation = true;
    }
}
