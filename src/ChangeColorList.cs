/*
 * Keeps registries of changeShader and BaseTile objects and drives them from global events
 * subscribed in the constructor. A shade change runs over every active shader in a coroutine
 * spread across frames, a scene change reapplies the UVs of active tiles, and a reset restores
 * both lists. DoQueueShader and DoQueueUV add objects to queues that a coroutine drains, applying
 * each one once it is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeColorList
{
    public List<changeShader> shaderList = new List<changeShader>() ;

    public List<BaseTile> uvTileList= new List<BaseTile>();

    public List<changeShader> listQueueShader=new List<changeShader>();
    public List<BaseTile> listQueueUV= new List<BaseTile>();
    private bool isQueue;

    private bool isQueueUV;

    public ChangeColorList()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.ChangeShadeProperty, changeShadeProperty);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.ResetSceneAnim, Reset);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.BeginChangeScene, BeginChangeScene);
    }

    private void BeginChangeScene(object mValue)
    {
        int i = 0;
        for (i = 0; i < uvTileList.Count; i++)
        {
            // Only tiles whose GameObject is active are touched, while Reset below reapplies UVs
            // to inactive ones too.
            if (uvTileList[i]!=null&&uvTileList[i].gameObject.activeSelf)
            {
                uvTileList[i].ChangeSceneUV();
            }
        }
    }

    void changeShadeProperty(object mValue)
    {
        CoroutineManager.CreateCoroutine(CoroutineManagerType.ChangeShader, YieldBeginChangeScene(mValue));
    }

    IEnumerator YieldBeginChangeScene(object mValue)
    {
        int  i = 0;
        float nextYield=0;
        for (i = 0; i < shaderList.Count; i++)
        {
            // This spreads the work across frames, because nextYield sits Count × deltaTime items
            // ahead. With 300 shaders at deltaTime 0.02 it handles 6 per frame and finishes in
            // about one second. At i = 0 it yields before the first item.
            if (i >= nextYield)
            {
                nextYield = i + shaderList.Count*Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            if (shaderList[i] != null && shaderList[i].gameObject.activeSelf)
            {
                shaderList[i].changeShadeProperty(mValue);
            }
        }

    }

    void Reset(object mValue)
    {
        GameController.m_gameControl.ChangeColor.changeTile1 = null;
        for (int i = 0; i < shaderList.Count; i++)
        {
            if (shaderList[i] != null)
            {
                shaderList[i].Reset(mValue);
            }
        }
        for (int i = 0; i < uvTileList.Count; i++)
        {
            if (uvTileList[i] != null)
            {
                uvTileList[i].ChangeSceneUV();
            }
        }
    }

    public void AddShader(changeShader mShader)
    {
        // The Contains checks keep each object in a registry once, so adding twice or removing an
        // absent one does nothing.
        if (!shaderList.Contains(mShader))
        {
            shaderList.Add(mShader);
        }
    }

    public void RemoveShader(changeShader mShader)
    {
        if (shaderList.Contains(mShader))
        {
            shaderList.Remove(mShader);
        }
    }

    public void AddJumpTile(BaseTile mTile)
    {
        if (!uvTileList.Contains(mTile))
        {
            uvTileList.Add(mTile);
        }
    }

    public void RemoveJumpTile(BaseTile mTile)
    {
        if (uvTileList.Contains(mTile))
        {
            uvTileList.Remove(mTile);
        }
    }

    /// <summary>
    /// 队列改变颜色
    /// </summary>
    /// <param name="mValue"></param>
    public void DoQueueShader(changeShader mValue)
    {
        // The queue has no duplicate check, so an object queued twice is applied twice.
        listQueueShader.Add(mValue);
        // While the queue's coroutine runs, this only appends to the list (DoQueueUV has its own
        // flag, isQueueUV).
        if (!isQueue)
        {
            CoroutineManager.CreateCoroutine(CoroutineManagerType.ChangeQueueShader, YieldDoQueueShader());
        }
    }
    IEnumerator YieldDoQueueShader()
    {
        isQueue = true;
        int i = 0;
        float nextYield=0;
        for (i = 0; i < listQueueShader.Count; i++)
        {
            if (listQueueShader[i] != null&&listQueueShader[i].gameObject.activeSelf)
            {
                listQueueShader[i].changeShadeProperty(null);
                // After applying, the entry is removed and i is stepped back so the entry shifted
                // into this slot is not skipped. Null or inactive entries stay queued for a later
                // run.
                listQueueShader.Remove(listQueueShader[i]);
                i--;
            }
            if (i >= nextYield)
            {
                nextYield = i + listQueueShader.Count * Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
           
        }
        // The flag clears only once the loop passes the end, so items added while it runs are
        // picked up by this same run.
        isQueue = false;
    }

    public void DoQueueUV(BaseTile mValue)
    {
        listQueueUV.Add(mValue);
        if (!isQueueUV)
        {
            CoroutineManager.CreateCoroutine(CoroutineManagerType.ChangeQueueShader, YieldDoQueueUV());
        }
    }
    IEnumerator YieldDoQueueUV()
    {
        // This follows the same drain and throttle pattern as YieldDoQueueShader, calling
        // ChangeSceneUV on each active tile.
        isQueueUV = true;
        int i = 0;
        float nextYield=0;
        for (i = 0; i < listQueueUV.Count; i++)
        {
            if (listQueueUV[i] != null&&listQueueUV[i].gameObject.activeSelf)
            {
                listQueueUV[i].ChangeSceneUV();
                listQueueUV.Remove(listQueueUV[i]);
                i--;
            }
        
            if (i >= nextYield)
            {
                nextYield = i + listQueueUV.Count * Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
        isQueueUV = false;
    }
}
