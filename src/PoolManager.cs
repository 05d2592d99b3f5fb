using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The object pools: level pieces (full Resources paths, placed in world space under their parent),
/// effects (Pack/Effect/) and ball skins (Pack/Skin/), both placed relative to their parent.
/// GameLauncher creates it at start.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager instance;

    public SpawnPool levelPool;
    public SpawnPool effectPool;
    public SpawnPool skinPool;

    void Awake()
    {
        instance = this;
        levelPool = new SpawnPool(transform, "", false, false);
        effectPool = new SpawnPool(transform, CommonDefine.ResourcesPath_Effect, true, true);
        skinPool = new SpawnPool(transform, CommonDefine.ResourcesPath_Role, true, false);
    }
}

/// <summary>
/// Keeps despawned instances, inactive under the pool's root, and hands them out again by name.
/// </summary>
public class SpawnPool
{
    // A particle effect goes back to the pool by itself this long after it was spawned.
    public const float EffectLifeTime = 2f;

    private Transform m_root;
    private string m_folder;
    private bool m_localToParent;
    private bool m_recycleEffects;
    private Dictionary<string, Stack<Transform>> m_free = new Dictionary<string, Stack<Transform>>();
    private Dictionary<Transform, string> m_names = new Dictionary<Transform, string>();
    private HashSet<Transform> m_spawned = new HashSet<Transform>();

    public SpawnPool(Transform poolManager, string folder, bool localToParent, bool recycleEffects)
    {
        m_root = new GameObject(folder == "" ? "levelPool" : folder).transform;
        m_root.SetParent(poolManager, false);
        m_folder = folder;
        m_localToParent = localToParent;
        m_recycleEffects = recycleEffects;
    }

    public Transform DoSpawn(string name, Vector3 pos, Quaternion rot)
    {
        return DoSpawn(name, pos, rot, null);
    }

    public Transform DoSpawn(string name, Vector3 pos, Quaternion rot, Transform parent)
    {
        Transform t = null;
        Stack<Transform> free;
        if (m_free.TryGetValue(name, out free))
        {
            // Instances destroyed with their last parent are dropped.
            while (free.Count > 0 && t == null)
            {
                t = free.Pop();
            }
        }
        if (t == null)
        {
            GameObject prefab = Resources.Load<GameObject>(m_folder + name);
            t = Object.Instantiate(prefab).transform;
            m_names[t] = name;
            if (m_recycleEffects && t.GetComponentInChildren<ParticleSystem>(true) != null)
            {
                t.gameObject.AddComponent<PoolRecycle>().m_pool = this;
            }
        }
        t.SetParent(parent, false);
        if (m_localToParent)
        {
            t.localPosition = pos;
            t.localRotation = rot;
        }
        else
        {
            t.position = pos;
            t.rotation = rot;
        }
        m_spawned.Add(t);
        t.gameObject.SetActive(true);
        return t;
    }

    public void Despwan(Transform t)
    {
        if (t == null || !m_spawned.Remove(t))
        {
            return;
        }
        string name = m_names[t];
        t.gameObject.SetActive(false);
        t.SetParent(m_root, false);
        Stack<Transform> free;
        if (!m_free.TryGetValue(name, out free))
        {
            free = new Stack<Transform>();
            m_free.Add(name, free);
        }
        free.Push(t);
    }
}

/// <summary>
/// Sends a spawned particle effect back to its pool when its time is up.
/// </summary>
public class PoolRecycle : MonoBehaviour
{
    public SpawnPool m_pool;
    private float m_time;

    void OnEnable()
    {
        m_time = 0f;
    }

    void Update()
    {
        m_time += Time.deltaTime;
        if (m_time >= SpawnPool.EffectLifeTime)
        {
            m_pool.Despwan(transform);
        }
    }
}
