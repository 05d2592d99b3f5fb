using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads from the Resources folder. LoadAsync hands the asset over on the next frame.
/// </summary>
public static class ResourcesManager
{
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    public static void LoadAsync<T>(string path, Action<string, Object> onLoaded) where T : Object
    {
        CoroutineManager.StartCoroutine(YieldLoad<T>(path, onLoaded));
    }

    private static IEnumerator YieldLoad<T>(string path, Action<string, Object> onLoaded) where T : Object
    {
        ResourceRequest request = Resources.LoadAsync<T>(path);
        yield return request;
        onLoaded(path, request.asset);
    }
}
