/*
 * Switches between BaseScene objects by starting coroutines that wait for the end of the frame
 * before showing a scene through ShowScene<T>. GoToScene waits until an instance of T can be found
 * and only then destroys every other scene. The popup variants show T on top of whatever exists,
 * and the hide variant then switches off its canvas while keeping the object. CloseScene and
 * RestartScenes tear scenes down directly, and RestartScenes hands rebuilding to GameMgr.Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Scenes : MonoBehaviour 
{
    public void Init()
    {
    }

    public void GoToScene<T>() where T : BaseScene
    {
        StartCoroutine(DisableAndGoToScene<T>());
    }

    IEnumerator DisableAndGoToScene<T>() where T : BaseScene
    {
        bool isTargetSceneShown = false;
        yield return new WaitForEndOfFrame();
        ShowScene<T>();
        // Polls once per frame, so the other scenes stay alive for as long as no instance of T
        // exists.
        while (!isTargetSceneShown)
        {
            if (FindObjectOfType<T>() != null)
            {
                isTargetSceneShown = true;
            }
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
        DisableAllScenesExceptScene<T>();
    }

    public void PopupAndShowScene<T>() where T : BaseScene
    {
        StartCoroutine(WaitAndPopupScene<T>());
    }

    public void PopupAndHideScene<T>() where T : BaseScene
    {
        StartCoroutine(WaitPopupAndHideScene<T>());
    }

    IEnumerator WaitAndPopupScene<T>() where T: BaseScene 
    {   
        yield return new WaitForEndOfFrame();
        ShowScene<T>();
    }

    public void CloseScene<T>() where T : BaseScene
    {
        BaseScene targetScene = FindObjectOfType<T>();
        if (targetScene != null)
        {
            // Runs the scene's OnViewDisable hook before its object goes away.
            targetScene.SetViewActive(false);
            Destroy(targetScene.gameObject);
        }
    }

    void DisableAllScenes()
    {
        foreach (BaseScene bs in FindObjectsOfType<BaseScene>())
        {
            Destroy(bs.gameObject);
        }
    }

    void DisableAllScenesExceptScene<T>() where T : BaseScene
    {
        foreach (BaseScene bs in FindObjectsOfType<BaseScene>())
        {
            // Compares simple type names, so only objects whose own type name equals T's survive;
            // a subclass of T is destroyed.
            if (bs.GetType().Name != typeof(T).Name)
            {
                Destroy(bs.gameObject);
            }
        }
    }

    IEnumerator WaitPopupAndHideScene<T>() where T : BaseScene
    {
        yield return new WaitForEndOfFrame();
        ShowScene<T>();
        // Keeps the object alive with its canvas hidden, so a later CloseScene<T> can still find
        // and destroy it.
        FindObjectOfType<T>().SetViewActive(false);
    }

    public void RestartScenes()
    {
        DisableAllScenes();
        // Unity defers Destroy to the end of the frame, so GameMgr.Init runs while the old scenes
        // still exist.
        Singleton<GameMgr>.Instance.Init();
    }
}
