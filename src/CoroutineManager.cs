using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the coroutines of plain classes on one lasting object. A key groups the coroutines
/// started under it: creating one leaves the others running, and destroying the key stops them all,
/// even when one of them is the caller.
/// </summary>
public static class CoroutineManager
{
    public class Host : MonoBehaviour
    {
    }

    private static Host s_host;
    private static Dictionary<CoroutineManagerType, Dictionary<IEnumerator, Coroutine>> s_coroutines = new Dictionary<CoroutineManagerType, Dictionary<IEnumerator, Coroutine>>();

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
        Init();
        Dictionary<IEnumerator, Coroutine> group;
        if (!s_coroutines.TryGetValue(type, out group))
        {
            group = new Dictionary<IEnumerator, Coroutine>();
            s_coroutines.Add(type, group);
        }
        group[routine] = null;
        Coroutine coroutine = StartCoroutine(RunInGroup(group, routine));
        // The routine runs to its first yield here; one that has ended or been destroyed meanwhile
        // has left its group.
        if (group.ContainsKey(routine))
        {
            group[routine] = coroutine;
        }
    }

    // Runs a routine and takes it out of its group when it ends.
    private static IEnumerator RunInGroup(Dictionary<IEnumerator, Coroutine> group, IEnumerator routine)
    {
        yield return routine;
        group.Remove(routine);
    }

    public static void DestroyCoroutine(CoroutineManagerType type)
    {
        Dictionary<IEnumerator, Coroutine> group;
        if (s_coroutines.TryGetValue(type, out group))
        {
            List<Coroutine> coroutines = new List<Coroutine>(group.Values);
            group.Clear();
            foreach (Coroutine coroutine in coroutines)
            {
                if (s_host != null && coroutine != null)
                {
                    s_host.StopCoroutine(coroutine);
                }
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
