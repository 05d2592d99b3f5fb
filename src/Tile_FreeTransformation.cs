/*
 * Plays a set of position, rotation, model-rotation, scale and alpha tweens the first time a
 * collider tagged TriggerTransformation touches the tile. Read loads the data from JSON.
 * Initialize copies each list entry's end value, delay, duration, curve and style into the tween
 * of the same kind, taking the start from the current transform. Write copies the tweens' current
 * settings back into the list before serializing. There is one tween component per kind, so a
 * later list entry of a kind overwrites the settings of an earlier one. The fog is placed at the
 * highest point a position tween will reach, or at the tile.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tile_FreeTransformation : BaseTile
{
    public TweenPosition tweenPosition;
    public TweenRotation tweenRotation;
    public TweenScale tweenScale;
    public TweenAlpha tweenAlpha;

    public TweenRotation tweenModelRotation;
    public TweenPosition tweenModelPosition;

    /// <summary>
    /// Filled by Read and rebuilt by Write. Initialize walks listData, so it needs a non-null list.
    /// </summary>
    public Tile_NormalTileData data;


    /// <summary>
    /// Serializable so JsonUtility can read and write it. triggerScale and triggerPosition are read
    /// from the colliderTransformation child in Write and put back on it in Initialize.
    /// </summary>
    [System.Serializable]
    public struct Tile_NormalTileData
    {
        //title颜色替换
        public changeShadeID titleChangeID;

        public List<Trigger_FreeTweenData> listData;

        [HideInInspector]
        public Vector3 modelPosition;
        [HideInInspector]
        public Vector3 modelScale;
        [HideInInspector]
        public Vector3 triggerScale;
        [HideInInspector]
        public Vector3 triggerPosition;
        [HideInInspector]
        public Vector3 triggerDieScale;
        [HideInInspector]
        public Vector3 triggerDiePosition;
        /// <summary>
        /// Euler angles of the model child. They are applied in Initialize and captured from the
        /// model in Write.
        /// </summary>
        public Vector3 modelRota;
    }

    /// <summary>
    /// Set before the tag is checked, so the first collider of any tag uses up the single trigger
    /// until Initialize clears it.
    /// </summary>
    private bool isTriggered = false;


    public override void Initialize()
    {
        base.Initialize();

        // Cleared here so a re-initialized tile can play its tweens again.
        isTriggered = false;

        m_model = transform.Find("model");
        if (m_model)
        {
            m_model.gameObject.SetActive(true);
            m_model.localEulerAngles = data.modelRota;
        }

        m_fHideDistance = 50f;

        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }

        initMaterial(data.titleChangeID);

        // Tracks whether a position tween already moved the fog to a higher end point, so the
        // fallback after the loop runs only when none did.
        bool bChangeFogPos = false;
        for (int i = 0; i < data.listData.Count; i++)
        {
            if (data.listData[i].tweenType == Trigger_FreeTransformationType.position)
            {
                // The start is the tile's local position at Initialize time. This means the tween
                // plays from wherever the tile stands then, not from a saved point.
                tweenPosition.from = transform.localPosition;
                tweenPosition.to = data.listData[i].end;
                tweenPosition.delay = data.listData[i].delay;
                tweenPosition.duration = data.listData[i].duration;
                tweenPosition.animationCurve = data.listData[i].animation;
                tweenPosition.style = data.listData[i].style;
                // The fog follows the end only when it is higher than the tile. A move from y 0 to
                // y 3 puts the fog at the end point. A move from y 3 to y 0 leaves it to the
                // fallback at the tile.
                if (tweenPosition.to.y > transform.localPosition.y)
                {
                    ChangeFogPos(tweenPosition.to);
                    bChangeFogPos = true;
                }
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.rotation)
            {
                tweenRotation.from = transform.localEulerAngles;
                tweenRotation.to = data.listData[i].end;
                tweenRotation.delay = data.listData[i].delay;
                tweenRotation.duration = data.listData[i].duration;
                tweenRotation.animationCurve = data.listData[i].animation;
                tweenRotation.style = data.listData[i].style;
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.modelRotation)
            {
                // A tile without a model child skips this entry, leaving tweenModelRotation as
                // configured on the component.
                if (m_model != null)
                {
                    tweenModelRotation.from = m_model.GetEulerAngles();
                    tweenModelRotation.to = data.listData[i].end;
                    tweenModelRotation.delay = data.listData[i].delay;
                    tweenModelRotation.duration = data.listData[i].duration;
                    tweenModelRotation.animationCurve = data.listData[i].animation;
                    tweenModelRotation.style = data.listData[i].style;
                }
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.scale)
            {
                tweenScale.from = transform.localScale;
                tweenScale.to = data.listData[i].end;
                tweenScale.delay = data.listData[i].delay;
                tweenScale.duration = data.listData[i].duration;
                tweenScale.animationCurve = data.listData[i].animation;
                tweenScale.style = data.listData[i].style;
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.alpha)
            {
                // Alpha takes both ends from the data, while every other kind starts from the
                // current transform.
                tweenAlpha.from= data.listData[i].alphaFrom;
                tweenAlpha.to = data.listData[i].alphaTo;
                tweenAlpha.delay = data.listData[i].delay;
                tweenAlpha.duration = data.listData[i].duration;
                tweenAlpha.animationCurve = data.listData[i].animation;
                tweenAlpha.style = data.listData[i].style;
            }
        }
        if (!bChangeFogPos)
            ChangeFogPos(transform.localPosition);

        // The trigger volume is given the saved size and offset. Write reads them back from this
        // same child.
        Transform trans = transform.FindChild("colliderTransformation");
        trans.localScale = data.triggerScale;
        trans.localPosition = data.triggerPosition;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();

        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_NormalTileData>(info);
    }

    public override string Write()
    {
        Transform trans=transform.FindChild("colliderTransformation");

        m_model = transform.Find("model");

        // A missing list is replaced with an empty one, so the loop and the JSON output both get a
        // list.
        if (data.listData==null)
        {
            data.listData = new List<Trigger_FreeTweenData>();
        }

        for (int i=0;i<data.listData.Count;i++)
        {
            // Each entry is rebuilt from the tween of its kind, so the settings on the components
            // are what gets saved. Fields not copied for that kind keep their defaults; for
            // example, an alpha entry gets a zero end.
            Trigger_FreeTweenData add;
            add = new Trigger_FreeTweenData();
            add.tweenType = data.listData[i].tweenType;
            if (data.listData[i].tweenType == Trigger_FreeTransformationType.position)
            {
                add.delay = tweenPosition.delay;
                add.duration = tweenPosition.duration;
                add.animation = tweenPosition.animationCurve;
                add.style = tweenPosition.style;
                add.end = tweenPosition.to;
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.rotation)
            {
                add.delay = tweenRotation.delay;
                add.duration = tweenRotation.duration;
                add.animation = tweenRotation.animationCurve;
                add.style = tweenRotation.style;
                add.end = tweenRotation.to;
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.modelRotation)
            {
                add.delay = tweenModelRotation.delay;
                add.duration = tweenModelRotation.duration;
                add.animation = tweenModelRotation.animationCurve;
                add.style = tweenModelRotation.style;
                add.end = tweenModelRotation.to;
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.scale)
            {
                add.delay = tweenScale.delay;
                add.duration = tweenScale.duration;
                add.animation = tweenScale.animationCurve;
                add.style = tweenScale.style;
                add.end = tweenScale.to;
            }
            else if (data.listData[i].tweenType == Trigger_FreeTransformationType.alpha)
            {
                add.delay = tweenAlpha.delay;
                add.duration = tweenAlpha.duration;
                add.animation = tweenAlpha.animationCurve;
                add.style = tweenAlpha.style;
                add.alphaFrom= tweenAlpha.from;
                add.alphaTo= tweenAlpha.to;
            }
            // The list holds structs, so the element is replaced whole rather than changed field
            // by field.
            data.listData[i] = add;
        }


        // Trigger size and offset are taken from the colliderTransformation child, which
        // Initialize sizes from these same fields.
        data.triggerScale = trans.localScale;
        data.triggerPosition= trans.localPosition;

        if (m_model != null)
        {
            // Only saved when a model child exists; otherwise the previous modelRota stays in the
            // data.
            data.modelRota = m_model.GetEulerAngles();
        }

        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);

        if(!isTriggered)
        {
            isTriggered = true;
            if (collider.CompareTag("TriggerTransformation"))
            {
                // Each listed kind restarts its tween from the start. A kind listed twice is
                // simply restarted twice.
                for (int i=0;i<data.listData.Count;i++)
                {
                    if(data.listData[i].tweenType==Trigger_FreeTransformationType.position)
                    {
                        // Rewinding first makes the tween play from its from value even if it ran
                        // before.
                        tweenPosition.ResetToBeginning();
                        tweenPosition.Play(true);
                    }
                    else if(data.listData[i].tweenType==Trigger_FreeTransformationType.rotation)
                    {
                        tweenRotation.ResetToBeginning();
                        tweenRotation.Play(true);
                    }
                    else if (data.listData[i].tweenType ==Trigger_FreeTransformationType.modelRotation)
                    {
                        tweenModelRotation.ResetToBeginning();
                        tweenModelRotation.Play(true);
                    }
                    else if(data.listData[i].tweenType==Trigger_FreeTransformationType.scale)
                    {
                        tweenScale.ResetToBeginning();
                        tweenScale.Play(true);
                    }
                    else if(data.listData[i].tweenType==Trigger_FreeTransformationType.alpha)
                    {
                        tweenAlpha.ResetToBeginning();
                        tweenAlpha.Play(true);
                    }
                }
            }
        }

    }
    
    /// <summary>
    /// Empty override, so the base OnEnable is not run for this tile.
    /// </summary>
    protected override void OnEnable()
    {

    }

}
