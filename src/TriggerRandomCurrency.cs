/*
 * A collectible trigger that shows a pooled currency effect and can also run configurable tweens
 * and a model animation. Read loads freeData from JSON. Initialize applies it to the model,
 * collider, TriggerDie and animation-trigger children, sets shader IDs, configures the tween
 * components and chooses the effect. Write reads those children and components back into freeData.
 * A persisted flag keyed by map part and grid point decides the effect: while the flag is false
 * the partner effect shows, and after a collection sets it, a weighted random draw picks the
 * currency. TriggerEnter branches on the entering collider's tag, and each branch runs at most
 * once per Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TriggerRandomCurrency : BaseTriggerBox
{
    #region 数据格式
    /// <summary>
    /// The JSON layout. The HideInInspector fields hold child transforms captured by Write, and the
    /// rest are edited configuration.
    /// </summary>
    [Serializable]
    public struct Trigger_FreeTransformationData
    {
        [HideInInspector]
        public Vector3 modelPosition;
        [HideInInspector]
        public Vector3 modelScale;
        [HideInInspector]
        public Vector3 modelEulerAngles;

        [HideInInspector]
        public Vector3 triggerScale;
        [HideInInspector]
        public Vector3 triggerPosition;
        [HideInInspector]
        public Vector3 triggerDieScale;
        [HideInInspector]
        public Vector3 triggerDiePosition;
        [HideInInspector]
        public Vector3 triggerDieRotation;
        [HideInInspector]
        public Vector3 triggerAniScale;
        [HideInInspector]
        public Vector3 triggerAniPosition;
        /// <summary>
        /// With none, each changeShader keeps its own ID, or gets ChangeTileShadeID1 if its own ID
        /// is also none; any other value overrides them all.
        /// </summary>
        public changeShadeID titleChangeID;
        /// <summary>
        /// Each entry configures the one tween component matching its tweenType. Two entries of the
        /// same type write the same component, so the later entry's values win.
        /// </summary>
        public List<Trigger_FreeTweenData> listData;

        public string animationIdleName;
        public string animationTriggerName;
        public bool animationIsLoop;
        /// <summary>
        /// Weighted choices for DoRandom; the list order decides which slice of the summed weight
        /// range each entry covers.
        /// </summary>
        public List<Trigger_RandomCurrencyData> randomCurrencyData;

        /// <summary>
        /// When true and the draw is allowed, no currency is drawn and the whole object is
        /// deactivated.
        /// </summary>
        public bool isCloseCurrency;
    }
    #endregion

    /// <summary>
    /// Initialize configures and TriggerEnter plays only the tween components whose type appears in
    /// listData; the others stay as they are.
    /// </summary>
    public TweenPosition tweenPosition;

    public TweenRotation tweenRotation;

    public TweenRotation tweenModelRotation;

    public TweenScale tweenScale;

    public TweenAlpha tweenAlpha;

    [SerializeField]
    public Trigger_FreeTransformationData freeData;

    public CurrencyType currencyType;

    private Animator m_animator;

    /// <summary>
    /// Once-only guards for the three tag branches of TriggerEnter; Initialize clears them, so a
    /// reused object can fire each branch again.
    /// </summary>
    private bool isCollectTriggered, isTweenTriggered, isAnimTriggered;

    /// <summary>
    /// Built as Prefs_RandomCurrency_{map part}_{x}{y}; for example, map part "M" at point (3,7)
    /// gives "Prefs_RandomCurrency_M_37".
    /// </summary>
    private string _ranPrefsField;
    private bool _canDoRandom;

    private Transform currencyModel;

    private static int isShow137 = 0;

    /// <summary>
    /// Registered in Awake and removed in OnDestroy, so the handler stays subscribed for the
    /// component's whole lifetime, including while the object is inactive.
    /// </summary>
    void Awake()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
    }

    private void TrainingViewToSkinView(object eventdata)
    {
        ShowThisOnInfiniteMode();
    }

    /// <summary>
    /// Returns early when no game controller exists; otherwise it hides this trigger only while the
    /// game is in training mode.
    /// </summary>
    private void ShowThisOnInfiniteMode()
    {
        if (GameController.m_gameControl == null)
        {
            return;
        }

        if (GameController.m_gameControl.CurMode == GameMode.TrainingModel) // 无限模式,星星台阶不显示
        {
            this.gameObject.SetActive(false);
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        // For id 137, when GameLauncher.isInitAnimation is set, the object of the first Animator
        // found among the children is hidden.
        if (m_id == 137)
        {
            if (GameLauncher.isInitAnimation)
            {
                var animator = this.transform.GetComponentInChildren<Animator>();
                if (animator != null)
                {
                    animator.gameObject.SetActive(false);
                }
            }
        }

        isCollectTriggered = isTweenTriggered = isAnimTriggered = false;
        // The "model" and "collider" children are required: FindChild yields null when a child is
        // missing, and the assignments below would then throw.
        var model = this.transform.FindChild("model");
        model.localPosition = freeData.modelPosition;
        model.localScale = freeData.modelScale;
        model.localEulerAngles = freeData.modelEulerAngles;
        m_animator = model.GetComponent<Animator>();
        if (m_animator != null && !string.IsNullOrEmpty(freeData.animationIdleName))
        {
            m_animator.Play(freeData.animationIdleName);
        }

        var collider = this.transform.FindChild("collider");
        collider.localScale = freeData.triggerScale;
        collider.localPosition = freeData.triggerPosition;
        var colliderDie = this.transform.FindChild("TriggerDie");
        if (colliderDie != null)
        {
            colliderDie.localScale = freeData.triggerDieScale;
            colliderDie.localPosition = freeData.triggerDiePosition;
            colliderDie.localEulerAngles = freeData.triggerDieRotation;
        }
        // The animation-trigger child may be named TriggerAnimator or colliderTransformation;
        // TriggerAnimator is checked first. Write looks it up the same way.
        var colliderTransformationAni = this.transform.FindChild("TriggerAnimator");
        if (colliderTransformationAni == null)
        {
            colliderTransformationAni = this.transform.FindChild("colliderTransformation");
        }

        if (colliderTransformationAni != null)
        {
            colliderTransformationAni.localScale = freeData.triggerAniScale;
            colliderTransformationAni.localPosition = freeData.triggerAniPosition;
        }

        if (model)
        {
            // The components are searched from this object, not only from the model, so
            // changeShader components anywhere under the trigger get the ID rule.
            changeShader[] changes = this.GetComponentsInChildren<changeShader>();

            for (int i = 0; i < changes.Length; i++)
            {
                if (changes[i])
                {
                    if (freeData.titleChangeID == changeShadeID.none && changes[i].changeID == changeShadeID.none)
                    {
                        changes[i].changeID = changeShadeID.ChangeTileShadeID1;
                    }
                    else if (freeData.titleChangeID != changeShadeID.none) 
                    {
                        changes[i].changeID = freeData.titleChangeID;
                    }
                    changes[i].Init();
                }
            }
        }
        // Position, rotation and scale tweens take their start from the transform as it stands at
        // Initialize, so they run from the current pose to the stored end. Alpha uses both stored
        // values.
        for (int i = 0; i < freeData.listData.Count; i++)
        {
            if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.position)
            {
                tweenPosition.from = this.transform.localPosition;
                tweenPosition.to = freeData.listData[i].end;
                tweenPosition.delay = freeData.listData[i].delay;
                tweenPosition.duration = freeData.listData[i].duration;
                tweenPosition.animationCurve = freeData.listData[i].animation;
                tweenPosition.style = freeData.listData[i].style;
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.rotation)
            {
                tweenRotation.from = this.transform.localEulerAngles;
                tweenRotation.to = freeData.listData[i].end;
                tweenRotation.delay = freeData.listData[i].delay;
                tweenRotation.duration = freeData.listData[i].duration;
                tweenRotation.animationCurve = freeData.listData[i].animation;
                tweenRotation.style = freeData.listData[i].style;
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.modelRotation)
            {
                // The model rotation tween starts from the model child's current angles, read
                // through ViewTools.
                if (model != null)
                {
                    tweenModelRotation.from = ViewTools.GetEulerAngles(model);
                    tweenModelRotation.to = freeData.listData[i].end;
                    tweenModelRotation.delay = freeData.listData[i].delay;
                    tweenModelRotation.duration = freeData.listData[i].duration;
                    tweenModelRotation.animationCurve = freeData.listData[i].animation;
                    tweenModelRotation.style = freeData.listData[i].style;
                }
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.scale)
            {
                tweenScale.from = this.transform.localScale;
                tweenScale.to = freeData.listData[i].end;
                tweenScale.delay = freeData.listData[i].delay;
                tweenScale.duration = freeData.listData[i].duration;
                tweenScale.animationCurve = freeData.listData[i].animation;
                tweenScale.style = freeData.listData[i].style;
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.alpha)
            {
                tweenAlpha.from = freeData.listData[i].alphaFrom;
                tweenAlpha.to = freeData.listData[i].alphaTo;
                tweenAlpha.delay = freeData.listData[i].delay;
                tweenAlpha.duration = freeData.listData[i].duration;
                tweenAlpha.animationCurve = freeData.listData[i].animation;
                tweenAlpha.style = freeData.listData[i].style;
            }
        }

        // The map part is the grandparent's name, and stays empty when the object has no parent or
        // grandparent.
        var mapPart = string.Empty;
        if (this.transform.parent != null && this.transform.parent.parent != null)
        {
            mapPart = this.transform.parent.parent.name;
        }

        _ranPrefsField = string.Format("{0}_{1}_{2}{3}", "Prefs_RandomCurrency", mapPart,point.m_x,point.m_y);
        // The stored flag is set in TriggerEnter when the currency is collected.
        _canDoRandom = ModulePrefs.GetBool(_ranPrefsField);

        // Until this spot has been collected, the flag is false, so the partner effect is forced
        // regardless of the configured currencyType.
        if (!_canDoRandom)
        {
            currencyType = CurrencyType.partner;
            ShowCurrency();
        }

        // After a collection, the spot either draws a weighted random currency or, with
        // isCloseCurrency, disappears entirely, so neither collection nor tweens can happen.
        if (_canDoRandom)
        {
            if (!freeData.isCloseCurrency)
            {
                DoRandom();
            }
            this.gameObject.SetActive(!freeData.isCloseCurrency);
        }
    }

    /// <summary>
    /// Returns any previous effect to the pool first, so repeated calls leave one effect. It then
    /// spawns the effect named for currencyType as a child at the pivot and rewinds its TweenScale,
    /// ready to be played on collection.
    /// </summary>
    private void ShowCurrency()
    {
        if (currencyModel != null)
        {
            PoolManager.instance.effectPool.Despwan(currencyModel);
        }

        switch (currencyType)
        {
            case CurrencyType.gold:
                currencyModel = PoolManager.instance.effectPool.DoSpawn("Effect_TriggerGold", Vector3.zero, Quaternion.identity, this.transform);
                break;
            case CurrencyType.diamond:
                currencyModel = PoolManager.instance.effectPool.DoSpawn("Effect_TriggerDiamond", Vector3.zero, Quaternion.identity, this.transform);
                break;
            case CurrencyType.fatiguePoint:
                currencyModel = PoolManager.instance.effectPool.DoSpawn("Effect_TriggerFatiguePoint", Vector3.zero, Quaternion.identity, this.transform);
                break;
            case CurrencyType.partner:
                currencyModel = PoolManager.instance.effectPool.DoSpawn("Effect_TriggerPartner", Vector3.zero, Quaternion.identity, this.transform);
                break;
            default:
                break;
        }
        currencyModel.GetComponent<TweenScale>().ResetToBeginning();
    }

    public override void Read(string info)
    {
        freeData = JsonUtility.FromJson<Trigger_FreeTransformationData>(info);
    }
    /// <summary>
    /// Captures editor state into freeData. Child transforms and the settings of each listed tween
    /// component are copied in. Only entries already present in listData are refreshed, and a null
    /// list becomes an empty one, so no tween data is written for it.
    /// </summary>
    public override string Write()
    {
        Transform model = this.transform.FindChild("model");
        Transform collider = this.transform.FindChild("collider");
        Transform colliderDie = this.transform.FindChild("TriggerDie");
        Transform colliderAni = this.transform.FindChild("TriggerAnimator");
        if (colliderAni == null)
        {
            colliderAni = this.transform.FindChild("colliderTransformation");
        }
        if (freeData.listData == null)
        {
            freeData.listData = new List<Trigger_FreeTweenData>();
        }
        for (int i = 0; i < freeData.listData.Count; i++)
        {
            // Each entry is rebuilt from the live component, so values typed directly into
            // listData are replaced by the component's current values; only the tweenType is kept.
            Trigger_FreeTweenData tempData = new Trigger_FreeTweenData();
            tempData.tweenType = freeData.listData[i].tweenType;
            if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.position)
            {
                tweenPosition = this.GetComponent<TweenPosition>();
                tempData.delay = tweenPosition.delay;
                tempData.duration = tweenPosition.duration;
                tempData.animation = tweenPosition.animationCurve;
                tempData.style = tweenPosition.style;
                tempData.end = tweenPosition.to;
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.rotation)
            {
                tweenRotation = this.GetComponent<TweenRotation>();
                tempData.delay = tweenRotation.delay;
                tempData.duration = tweenRotation.duration;
                tempData.animation = tweenRotation.animationCurve;
                tempData.style = tweenRotation.style;
                tempData.end = tweenRotation.to;
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.modelRotation)
            {
                tweenRotation = this.GetComponent<TweenRotation>();
                tempData.delay = tweenModelRotation.delay;
                tempData.duration = tweenModelRotation.duration;
                tempData.animation = tweenModelRotation.animationCurve;
                tempData.style = tweenModelRotation.style;
                tempData.end = tweenModelRotation.to;
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.scale)
            {
                tweenScale = this.GetComponent<TweenScale>();
                tempData.delay = tweenScale.delay;
                tempData.duration = tweenScale.duration;
                tempData.animation = tweenScale.animationCurve;
                tempData.style = tweenScale.style;
                tempData.end = tweenScale.to;
            }
            else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.alpha)
            {
                tweenAlpha = this.GetComponent<TweenAlpha>();
                tempData.delay = tweenAlpha.delay;
                tempData.duration = tweenAlpha.duration;
                tempData.animation = tweenAlpha.animationCurve;
                tempData.style = tweenAlpha.style;
                tempData.alphaFrom = tweenAlpha.from;
                tempData.alphaTo = tweenAlpha.to;
            }
            freeData.listData[i] = tempData;
        }
        freeData.modelPosition = model.localPosition;
        freeData.modelScale = model.localScale;
        freeData.modelEulerAngles = ViewTools.GetEulerAngles(model);

        freeData.triggerScale = collider.localScale;
        freeData.triggerPosition = collider.localPosition;
        if (colliderDie != null)
        {
            freeData.triggerDieScale = colliderDie.localScale;
            freeData.triggerDiePosition = colliderDie.localPosition;
            freeData.triggerDieRotation = colliderDie.localEulerAngles;
        }
        if (colliderAni != null)
        {
            freeData.triggerAniScale = colliderAni.localScale;
            freeData.triggerAniPosition = colliderAni.localPosition;
            Debug.Log(gameObject.name + colliderAni.localPosition);
        }
        // For ids 131, 133 and 134, the animation names are always overwritten with "Idle" and
        // "luzhang", whatever was edited.
        if (m_id == 131 || m_id == 134 || m_id == 133)
        {
            freeData.animationIdleName = "Idle";
            freeData.animationTriggerName = "luzhang";
        }
        return JsonUtility.ToJson(freeData);
    }


    /// <summary>
    /// The branch is chosen by the entering collider's tag: TriggerDie collects, TriggerAnimator
    /// plays the trigger animation, and any other tag starts the tweens.
    /// </summary>
    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);
        if (collider.CompareTag("TriggerDie"))
        {
            if (!isCollectTriggered)
            {
                isCollectTriggered = true;
                // Plays the effect's scale tween with YieldDestroy as its completion callback. It
                // also stores the flag, so later Initialize calls for this map part and point use
                // the random draw instead of the partner.
                ExtendTools.TweenScalePlay(currencyModel, true, new EventDelegate(YieldDestroy));
                ModulePrefs.SetBool(_ranPrefsField, true);
            }
        }
        else if (collider.CompareTag("TriggerAnimator"))
        {
            if (!isAnimTriggered)
            {
                isAnimTriggered = true;
                // Nothing plays when no Animator is on the model or no trigger animation name is
                // set, but the guard is still consumed.
                if (m_animator != null && !string.IsNullOrEmpty(freeData.animationTriggerName))
                {
                    m_animator.Play(freeData.animationTriggerName);
                }
            }
        }
        else
        {
            if (!isTweenTriggered)
            {
                isTweenTriggered = true;
                // Every tween listed in listData rewinds and plays forward; a type listed twice is
                // restarted twice in the same call.
                for (int i = 0; i < freeData.listData.Count; i++)
                {
                    if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.position)
                    {
                        tweenPosition.ResetToBeginning();
                        tweenPosition.Play(true);
                    }
                    else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.rotation)
                    {
                        tweenRotation.ResetToBeginning();
                        tweenRotation.Play(true);
                    }
                    else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.modelRotation)
                    {
                        tweenModelRotation.ResetToBeginning();
                        tweenModelRotation.Play(true);
                    }
                    else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.scale)
                    {
                        tweenScale.ResetToBeginning();
                        tweenScale.Play(true);
                    }
                    else if (freeData.listData[i].tweenType == Trigger_FreeTransformationType.alpha)
                    {
                        tweenAlpha.ResetToBeginning();
                        tweenAlpha.Play(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The scale tween's completion callback: it reports the collected currency type through the
    /// event system, spawns the billboard effect at the ball's position with this trigger's
    /// rotation, and hides the trigger.
    /// </summary>
    void YieldDestroy() 
    {
        switch (currencyType)
        {
            case CurrencyType.gold:
                Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EnumEventId.INIT_TRIGGER_GOLD_Add, this));
                break;
            case CurrencyType.diamond:
                Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EnumEventId.INIT_TRIGGER_DIAMOND_Add, this));
                break;
            case CurrencyType.fatiguePoint:
                Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EnumEventId.INIT_TRIGGER_FATIGUE_POINT, this));
                break;
            case CurrencyType.partner:
                Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EnumEventId.INIT_TRIGGER_WIN_COMPANION, this));
                break;
            default:
                break;
        }        
        PoolManager.instance.effectPool.DoSpawn("Effect_Gold_billbord", Ball.theBall.transform.position, this.transform.rotation);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// A weighted pick: with weights 2, 3 and 5, MAX is 10 and ran falls in 0..9, since
    /// Random.Range on ints excludes the maximum. A ran of 0–1 picks the first entry, 2–4 the
    /// second and 5–9 the third. When the weights sum to zero, no entry matches, and currencyType
    /// and the shown effect stay unchanged.
    /// </summary>
    private void DoRandom()
    {
        int MAX = 0;
        int i = 0;
        for (i = 0; i < freeData.randomCurrencyData.Count; i++)
        {
            MAX += freeData.randomCurrencyData[i].weight;
        }
        int ran = UnityEngine.Random.Range(0, MAX);
        int weightMin = 0;
        int weightMax = 0;

        for (i = 0; i < freeData.randomCurrencyData.Count; i++)
        {
            // weightMin trails weightMax by one entry, so entry i covers the half-open range from
            // the sum of the weights before it up to the sum including its own.
            if (i != 0)
                weightMin += freeData.randomCurrencyData[i - 1].weight;
            weightMax += freeData.randomCurrencyData[i].weight;
            if (ran >= weightMin && ran < weightMax)
            {
                currencyType = freeData.randomCurrencyData[i].currencyType;
                ShowCurrency();
                break;
            }

        }
    }
}
