/*
 * Loading screen that, each time it is enabled, unloads unused assets and starts loading the
 * GamePlay scene asynchronously; Update copies the progress into the bar every frame.
 */
using UnityEngine;
using System.Collections;

public class LoadingPanel : MonoBehaviour
{
    public ProgressBar m_progressBar;

    AsyncOperation m_async;
    float m_progress;

    bool isLoading = false;

	// Use this for initialization
	void Start ()
    {
	}

    void OnEnable()
    {
        Resources.UnloadUnusedAssets();
        StartCoroutine(LoadGamePlay());
    }

    IEnumerator LoadGamePlay()
    {
        if (!isLoading)
        {
            isLoading = true;

            yield return new WaitForSeconds(0.5f);


            m_async = Application.LoadLevelAsync("GamePlay");
            m_async.allowSceneActivation = false;

            // With scene activation held back, the reported progress stops at 0.9, so this loop
            // ends there instead of waiting for 1.
            while (m_async.progress < 0.9f)
            {
                m_progress = m_async.progress;

                yield return null;
            }


            m_progress = 1;
            yield return null;

            m_async.allowSceneActivation = true;


            yield return m_async;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        m_progressBar.SetForceValue(m_progress);
	}
}
