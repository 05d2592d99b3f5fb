using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TriggerFallingBlock : BaseTriggerBox
{
    public FallingData data;

    Dictionary<GameObject, Vector3> m_blockPosDic = new Dictionary<GameObject, Vector3>();
    List<GameObject> m_fallingList = new List<GameObject>();
    
    Transform m_model;

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<FallingData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        for (int i = 0; i < m_model.childCount; i++)
        {
            Transform tran = m_model.GetChild(i);
            // Local positions at the first init are the rest positions; Reset puts the blocks back
            // there, as does an init of a trigger taken again from the level pool, and the 30-unit
            // fall limit is measured from them.
            if (!m_blockPosDic.ContainsKey(tran.gameObject))
            {
                m_blockPosDic[tran.gameObject] = tran.localPosition;
            }
            tran.localPosition = m_blockPosDic[tran.gameObject];
        }
        m_fallingList.Clear();
    }


    public override void TriggerEnter(Ball ball)
    {
        int nDropIndex = 0;
        foreach (var item in m_blockPosDic.Keys)
        {
            // Block i starts falling at i * IntervalTime seconds, in dictionary order; for
            // example, 0.2 gives 0, 0.2, 0.4 and so on.
            CoroutineManager.CreateCoroutine(CoroutineManagerType.FALLING_BLOCK, waiteDrop(item, nDropIndex * data.IntervalTime));
            nDropIndex++;
        }
    }

    IEnumerator waiteDrop(GameObject fallingObj ,float time)
    {
        yield return new WaitForSeconds(time);
        m_fallingList.Add(fallingObj);
    }


    [System.Serializable]
    public struct FallingData
    {
        public float IntervalTime;
        public float FallingSpeed;
    }


    public override void UpdateElement()
    {
        base.UpdateElement();

        for(int i = 0; i < m_fallingList.Count; i++)
        {
            Transform tran = m_fallingList[i].transform;
            tran.position -= new Vector3(0, Time.deltaTime * data.FallingSpeed, 0);
            // Stops moving a block once it has dropped 30 units below its rest position. i-- keeps
            // the loop from skipping the next entry after RemoveAt.
            if (m_model.TransformPoint(m_blockPosDic[tran.gameObject]).y - tran.position.y >= 30f)
            {
                m_fallingList.RemoveAt(i);
                i--;
            }
        }
    }

    public override void Reset()
    {
        base.Reset();
        // Blocks falling or waiting to fall stop, then all go back to rest.
        m_fallingList.Clear();
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.FALLING_BLOCK);
        foreach (var item in m_blockPosDic.Keys)
        {
            item.transform.localPosition = m_blockPosDic[item];
        }
    }
}
