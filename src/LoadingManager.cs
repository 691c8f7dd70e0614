/*
 * Shows a loading bar when its button is clicked. It loads sceneName asynchronously and copies the
 * operation's progress into the slider every frame until the load completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    public GameObject loadingBar;
    public Slider loadingSlider;
    public string sceneName;
    // Start is called before the first frame update
    void Start()
    {
        loadingBar.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnButtonClick()
    {
        loadingBar.SetActive(true);
        StartCoroutine(LoadingProgress());
    }


    IEnumerator LoadingProgress()
    {
        // Activation is allowed by default, so the new scene replaces the current one once loading
        // finishes. For scene loads, progress reports up to about 0.9 before activation.
        AsyncOperation loadAsync = SceneManager.LoadSceneAsync(sceneName);

        while (!loadAsync.isDone)
        {
            float progress = loadAsync.progress;

            loadingSlider.value = progress;

            yield return null;
        }

    }
}
