using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the coroutines of plain classes on one lasting object. Each key holds one coroutine:
/// creating another under the key stops the one before, even when that one is the caller.
/// </summary>
public static class CoroutineManager
{
    public class Host : MonoBehaviour
    {
    }

    private static Host s_host;
    private static Dictionary<CoroutineManagerType, Coroutine> s_coroutines = new Dictionary<CoroutineManagerType, Coroutine>();

    // Creates the host object (GameLauncher does it at start).
    public static void Init()
    {
        if (s_host == null)
        {
            GameObject go = new GameObject("CoroutineManager");
            Object.DontDestroyOnLoad(go);
            s_host = go.AddComponent<Host>();
            s_coroutines.Clear();
        }
    }

    public static void CreateCoroutine(CoroutineManagerType type, IEnumerator routine)
    {
        DestroyCoroutine(type);
        Coroutine coroutine = StartCoroutine(routine);
        // The routine runs to its first yield here; if it has put a new one under the key meanwhile,
        // that one stays.
        if (!s_coroutines.ContainsKey(type))
        {
            s_coroutines.Add(type, coroutine);
        }
    }

    public static void DestroyCoroutine(CoroutineManagerType type)
    {
        Coroutine coroutine;
        if (s_coroutines.TryGetValue(type, out coroutine))
        {
            s_coroutines.Remove(type);
            if (s_host != null)
            {
                s_host.StopCoroutine(coroutine);
            }
        }
    }

    // A coroutine under no key (asynchronous loads, countdowns).
    public static Coroutine StartCoroutine(IEnumerator routine)
    {
        Init();
        return s_host.StartCoroutine(routine);
    }
}
