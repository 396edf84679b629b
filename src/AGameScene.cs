/*
 * Wraps one Unity scene so it can be loaded and unloaded asynchronously and polled for progress,
 * with each subclass supplying the scene path and its table-driven setup. LoadScene stores the
 * load operation and hooks LoadingDone. UnLoadScene starts the unload and hooks UnLoadingDone.
 * Each of the two methods nulls the other's operation before starting its own, and the progress
 * properties read whichever operation is set.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;

public abstract class AGameScene<T> where T : ATableBase
{

    public Scene scene;
    public T Table;

    protected AsyncOperation loadingAsync;
    protected AsyncOperation unLoadingAsync;

    public abstract void LoadTable();
    public abstract void GetSave();

    /// <summary>
    /// 包含命令空间的完整路径
    /// </summary>
    /// <returns></returns>
    protected abstract string GetScenePath();

    /// <summary>
    /// Reports 0 before any load starts, or after UnLoadScene has cleared the load operation;
    /// otherwise it reports the operation's progress, which reaches 1 once the load is done.
    /// </summary>
    public float Loading
    {
        get
        {
            if (loadingAsync == null)
            {
                return 0f;
            }
            return loadingAsync.progress;
        }
    }

    public float UnLoading
    {
        get
        {
            if (unLoadingAsync == null)
            {
                return 0f;
            }
            return unLoadingAsync.progress;
        }
    }

    public AGameScene(T table)
    {
        this.Table = table;
    }

    public abstract AsyncOperation Enter();

    public abstract AsyncOperation Exit();

    public virtual void LoadScene()
    {
        LoadScene(LoadSceneMode.Additive);
    }

    public virtual void LoadScene(LoadSceneMode loadSceneMode)
    {
        // A load already started, or a scene already loaded, makes this call a no-op; loadingAsync
        // stays set after completion until UnLoadScene clears it, so repeated calls never start a
        // second load.
        if (loadingAsync != null || scene.isLoaded)
            return;
        unLoadingAsync = null;
        loadingAsync = SceneManager.LoadSceneAsync(GetScenePath(), loadSceneMode);
        // Treats the scene at the last index as the one just requested; this handle is what
        // UnLoadScene later passes to UnloadSceneAsync.
        scene = SceneManager.GetSceneAt(SceneManager.sceneCount - 1);
        this.loadingAsync.completed += LoadingDone;
    }

    protected virtual void LoadingDone(AsyncOperation async)
    {
    }

    public virtual void UnLoadScene()
    {
        // Skips while an unload is still running or when the scene is not loaded; && binds tighter
        // than ||, so the test reads (unloading and not done) or not loaded.
        if (unLoadingAsync != null && !unLoadingAsync.isDone || !scene.isLoaded)
            return;
        loadingAsync = null;
        unLoadingAsync = SceneManager.UnloadSceneAsync(scene);
        // UnloadSceneAsync can return null, and then no completion handler is attached.
        if (unLoadingAsync != null)
            unLoadingAsync.completed += UnLoadingDone;
    }

    protected virtual void UnLoadingDone(AsyncOperation async)
    {
        async.completed -= UnLoadingDone;
    }
}
