/*
 * Loads the scene with build index loadscene asynchronously, holding activation until a counter
 * has stepped to 100 and one more second has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loading : MonoBehaviour
{
    public int loadscene;

    private void Start()
    {
        StartCoroutine(StartLoading(loadscene));
    }

    IEnumerator StartLoading(int scene)
    {
        int displayProgress = 0;
        int toProgress = 0;

        AsyncOperation op = Application.LoadLevelAsync(scene);
        op.allowSceneActivation = false;
        // Unity stops progress at 0.9 while activation is held, so this loop ends there. Meanwhile
        // displayProgress rises by one per frame toward the current percentage; for example,
        // progress 0.45 gives toProgress 45.
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }

        toProgress = 100;
        // Counts the rest of the way to 100 one frame at a time, so even an instant load waits at
        // least 100 frames plus the second below.
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1f);
        op.allowSceneActivation = true;
    }
}
