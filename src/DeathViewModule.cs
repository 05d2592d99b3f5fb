/*
 * Runs the end-of-run result screen: it builds the UI from a prefab, waits for the game-death
 * event and plays the run's result in one of two modes. HandleEvent picks the mode and starts
 * YieldDeath or YieldTrainingDeath as a coroutine under the DEATH_VIEW key. Tapping that mode's
 * background destroys the coroutine, and the matching Promptly method snaps every element to its
 * final state from deathLevelData, which the coroutine stored first. OnCreate fills every field
 * and registers the currency, fatigue and partner listeners through Init; until it runs,
 * HandleEvent returns at once. The restart, next-level and home buttons close this view and open
 * another. The video-ad callback pays at most one reward per opening, on a schedule kept in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;


/// <summary>
/// One instance holds the whole screen; its fields point into the prefab instance built by OnCreate
/// and stay null until then.
/// </summary>
public class DeathViewModule : EventObserver, Module, ViewModule ,ILanguage
{
    [Tooltip("死亡界面游戏对象")]
    GameObject m_gameobject;

    GameObject LeftSelectBtn;

    [Tooltip("关卡名称")]
    UILabel LevelName;

    [Tooltip("关卡 进度")]
    UILabel LevelProgress;

    UILabel lbl_TrainingProgress;

    UILabel lblBestScore;


    GameObject SharedButton;

    GameObject RestartdButton;

    GameObject HomeButton;

    TweenScale tweenScaleLevelName;

    TweenPosition tweenPosLevelButton;

    TweenPosition tweenPosBestProgress;

    TweenScale tweenScaleBestProgress;

    TweenPosition tweenPosPrefect;

    TweenScale[] tweenScalePrefect;

    TweenAlpha tweenAlh_Logo_TrainingMode;

    TweenAlpha tweenAlh_Score_InfiniteMode;

    TweenAlpha tweenAlh_Score_InfiniteMode_BG;

    List<TweenScale> listStarScale = new List<TweenScale>();

    List<TweenColor> listStarColor = new List<TweenColor>();

    Transform groupPefectParticle;

    /// <summary>
    /// tweenIndexOne (0) and tweenIndexTwo (1) index the TweenScale components gathered from the
    /// perfect badge, so that object needs at least two of them.
    /// </summary>
    int tweenIndexOne;

    int tweenIndexTwo = 1;


    /// <summary>
    /// Filled in OnCreate with exactly five star objects, StarModel0 to StarModel4.
    /// </summary>
    List<GameObject> listStar = new List<GameObject>();

    [Tooltip("关卡进度条")]
    UISlider picProgress;

    [Tooltip("前往下一关的按钮")]
    GameObject btnNextlevel;

    GameObject Group_InfiniteMode;
    GameObject Group_TrainingMode;

    GameObject groupUnlockTraining;


    UILabel lblFirstClearGold;

    UILabel lblFirstClearDiamond;

    GameObject group_FirstClearGold;

    GameObject group_FirstClearDiamond;

    GameObject group_BtnNormor;
    GameObject group_BtnWin;
    GameObject group_BtnLose;

    GameObject group_FatiguePoint;

    GameObject lineSprite;

    UISprite pic_newScoreInfiniteMode;
    UISprite pic_newScoreTrainingMode;

    UILabel lblFatiguePoint;
    UILabel lblGoldPoint;
    UILabel lblDiamondPoint;

    UILabel lbl_PublicFriendPoint;

    UILabel lblFatiguePoint_TimeLable;


    Transform group_pickup_Friend;
    UILabel lbl_InfinitePickupFriend;

    Transform group_pickup_Gold;
    UILabel lblPickGold;

    Transform group_pickup_Diamond;
    UILabel lblPickDiamond;

    TweenPosition tween_ADReward;
    TweenPosition tween_ADClear;

    UIButton btnBK_InfiniteMode;
    UIButton btnBK_TrainingMode;


	UILabel removeADL;
	UILabel lblADReward;

    GameObject videoObj;

    UIGrid gridStar;

    Transform objTempEffectParticle;

    /// <summary>
    /// Looks up the current level afresh on every read through the data module's current id;
    /// OnViewVideo uses it for the gold amount rather than deathLevelData.
    /// </summary>
    SelectLevelData CurLvlData
    {
        get
        {
            var _SelectLevelDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
            return _SelectLevelDataModule.GetLevelDataByCurId();
        }
    }

    public string GetName()
    {
        return ViewNames.DEATH_VIEW;
    }

    public void HandleEvent(EventObject eventObject)
    {
        // Events can arrive before OnCreate has built the view; with no prefab instance there is
        // nothing to show.
        if (m_gameobject == null)
        {
            return;
        }

        switch (eventObject.m_eventId)
        {
            // Of the two subscribed event ids, only GAME_DEATH drives this view. The mode decides which
            // result group is shown and which animation runs.
            case (int)GameState.GAME_DEATH:


                var _SelectLevelDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
                var _SelectLevelData = _SelectLevelDataModule.GetLevelDataByCurId();


                // For the two known modes exactly one group is shown; for any other mode both stay
                // hidden and the switch below starts no coroutine.
                Group_InfiniteMode.SetActive(GameController.m_gameControl.CurMode == GameMode.InfiniteMode);

                Group_TrainingMode.SetActive(GameController.m_gameControl.CurMode == GameMode.TrainingModel);


                switch (GameController.m_gameControl.CurMode)
                {
                    case GameMode.InfiniteMode:

                        // The DEATH_VIEW key lets the background tap handlers stop this coroutine
                        // before they snap to the end state.
                        CoroutineManager.CreateCoroutine(CoroutineManagerType.DEATH_VIEW, YieldDeath(_SelectLevelData));

                        break;

                    case GameMode.TrainingModel:

                        CoroutineManager.CreateCoroutine(CoroutineManagerType.DEATH_VIEW, YieldTrainingDeath(_SelectLevelData));

                        break;
                }

                break;
        }
    }


    /// <summary>
    /// Training-mode result: resets every tween, hides the reward groups and the next-level button,
    /// fills the progress bar and percent from 0 to the run's progress, then ends by paying any
    /// first-clear reward.
    /// </summary>
    IEnumerator YieldTrainingDeath(SelectLevelData curLevelData)
    {
        // Stored first so PromptlyTrainingDeath can finish this same run's result if the player
        // taps before the count-up ends.
        this.deathLevelData = curLevelData;


        group_FatiguePoint.SetActive(GameController.m_gameControl.CurMode == GameMode.TrainingModel);

        group_BtnNormor.SetActive(false);
        // The first-clear reward shows only on the run that pays it.
        group_FirstClearGold.SetActive(false);
        group_FirstClearDiamond.SetActive(false);

        // Level names are language ids counting up from 27: LevelID 1 reads id 27 and LevelID 3
        // reads id 29.
        LevelName.text = LanguageManager.GetInfoByID(27 + curLevelData.LevelID - 1);


        tweenScaleLevelName.ResetToBeginning();
        tweenScaleLevelName.Play(true);

        tweenPosLevelButton.ResetToBeginning();

        tweenPosBestProgress.ResetToBeginning();
        tweenScaleBestProgress.ResetToBeginning();

        tweenPosPrefect.ResetToBeginning();
        // Both indexes need at least two TweenScale components on the perfect badge, gathered in
        // OnCreate, or this throws.
        tweenScalePrefect[tweenIndexOne].ResetToBeginning();
        tweenScalePrefect[tweenIndexTwo].ResetToBeginning();
        tweenPosPrefect.gameObject.SetActive(false);
        LeftSelectBtn.gameObject.SetActive(false);

        btnNextlevel.SetActive(false);
        RestartdButton.SetActive(true);
        tweenPosBestProgress.gameObject.SetActive(false);

        // The win and lose groups are exclusive: progress of 1.0 or more shows win, anything less
        // shows lose.
        group_BtnWin.SetActive(curLevelData.levelTempProgress >= 1f);
        group_BtnLose.SetActive(curLevelData.levelTempProgress < 1f);

        /////// 进度


        LevelProgress.text = "0";
        picProgress.value = 0;
        lbl_TrainingProgress.text = "0%";


        picProgress.gameObject.SetActive(true);
        tweenPosLevelButton.Play(true);

        tweenAlh_Score_InfiniteMode.Play(true);

        btnNextlevel.SetActive(curLevelData.levelTempProgress >= 1f);

        pic_newScoreTrainingMode.gameObject.SetActive(curLevelData.isBestProgress);




        // Each frame adds deltaTime times three times the target, so the bar fills in about a
        // third of a second whatever the target; at 60 fps a target of 0.6 steps by 0.03. A target
        // of 0 skips the loop and goes straight to the reward.
        float _shownProgress = 0;
        while (_shownProgress < curLevelData.levelTempProgress)
        {
            _shownProgress += Time.deltaTime * curLevelData.levelTempProgress *3;
            // Clamping stops the last step from overshooting, so the bar and label end on the
            // exact progress.
            if (_shownProgress > curLevelData.levelTempProgress)
            {
                _shownProgress = curLevelData.levelTempProgress;
            }
            picProgress.value = _shownProgress;
            // Math.Round rounds halves to even by default: 0.456 shows 46%, and 0.125 (12.5) shows
            // 12%.
            lbl_TrainingProgress.text = string.Format("{0}%", Math.Round(_shownProgress * 100, 0));
            // One effect is spawned at the slider on every frame of the count-up.
            PoolManager.instance.effectPool.DoSpawn("Effect_UIProgress", picProgress.transform.position, picProgress.transform.rotation);
            yield return new WaitForEndOfFrame();
        }

        ShowFirstClear();
    }

    // The first clear's reward, paid once, as the count-up ends or is skipped.
    void ShowFirstClear()
    {
        var _TrainingDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<TrainingDataModule>(DataNames.TrainingDataModule);
        var _element = _TrainingDataModule.GetLevelDataByCurId();
        // Reads the training data module's record, not the run's SelectLevelData. The flag is set
        // before paying, so a second call, from a skip tap after the coroutine has finished, finds
        // IsFirstClear set and pays nothing while the groups keep their state.
        if (_element.Progress >= 1f && !_element.IsFirstClear)
        {
            _element.SetIsFirstClear();

            // The table's amount and currency type go through ViewTools.DoConsumption; the type is
            // cast from the table's int.
            ViewTools.DoConsumption(_element.table.RewardValue, (CurrencyType)_element.table.RewardType);

            // Only the group matching the reward type becomes visible; both labels get the same
            // value because the hidden one is never seen.
            group_FirstClearGold.SetActive(_element.table.RewardType == (int)CurrencyType.gold);

            group_FirstClearDiamond.SetActive(_element.table.RewardType == (int)CurrencyType.diamond);

            lblFirstClearGold.text = _element.table.RewardValue.ToString();

            lblFirstClearDiamond.text = _element.table.RewardValue.ToString();

        }



    }

    /// <summary>
    /// Skip path for training mode: jumps the button and score tweens to their end values, sets the
    /// bar and percent straight to the stored run's progress, then goes through the same once-only
    /// first-clear check.
    /// </summary>
    void PromptlyTrainingDeath()
    {
        tweenPosLevelButton.ToEndValue();
        tweenAlh_Score_InfiniteMode.ToEndValue();

        picProgress.value = deathLevelData.levelTempProgress;
        lbl_TrainingProgress.text = string.Format("{0}%", Math.Round(deathLevelData.levelTempProgress * 100, 0));

        ShowFirstClear();
    }

    void OnRefresh_gold(object mData)
    {
        // The payload must be a boxed int; any other type throws on this unboxing cast, and the
        // same holds for the diamond, partner and fatigue handlers.
        var _gold = (int)mData;

        lblGoldPoint.text = _gold.ToString();

    }

    void OnRefresh_diamond(object mData)
    {
        var _diamond = (int)mData;

        lblDiamondPoint.text = _diamond.ToString();
    }

    void Refresh_partner(object mData)
    {
        int PublicFriendPoint = (int)mData;
        lbl_PublicFriendPoint.text = PublicFriendPoint.ToString();

    }



    void OnRefresh_fatiguePoint(object mData)
    {
        var _point = (int)mData;
        // The count uses NGUI color tags: 3 points give "[ffffff]3[ffffff]/15", while 0 turns the
        // number red as "[ff0000]0[ffffff]/15".
        var _titleColor = _point > 0 ? "[ffffff]" : "[ff0000]";

        lblFatiguePoint.text = string.Format("{0}{1}[ffffff]/{2}", _titleColor, _point, 15);
    }

    /// <summary>
    /// Infinite-mode result, run as one coroutine in stages: fade in the score panel, count up the
    /// score, reveal the gold, diamond and friend pickups, show the best score and divider, then
    /// bring in the ad and action buttons.
    /// </summary>
    IEnumerator YieldDeath(SelectLevelData curLevelData)
    {

        this.deathLevelData = curLevelData;

        group_FatiguePoint.SetActive(GameController.m_gameControl.CurMode == GameMode.TrainingModel);

        // Infinite mode uses the normal button group; the win and lose groups belong to training
        // mode.
        group_BtnNormor.SetActive(true);
        group_BtnWin.SetActive(false);
        group_BtnLose.SetActive(false);



        LevelName.text = LanguageManager.GetInfoByID(27 + curLevelData.LevelID - 1);


        tweenScaleLevelName.ResetToBeginning();
        tweenScaleLevelName.Play(true);

        tweenPosLevelButton.ResetToBeginning();

        tweenPosBestProgress.ResetToBeginning();
        tweenScaleBestProgress.ResetToBeginning();

        tweenPosPrefect.ResetToBeginning();
        tweenScalePrefect[tweenIndexOne].ResetToBeginning();
        tweenScalePrefect[tweenIndexTwo].ResetToBeginning();

        picProgress.gameObject.SetActive(false);
        tweenPosPrefect.gameObject.SetActive(false);
        LeftSelectBtn.gameObject.SetActive(false);

        btnNextlevel.SetActive(false);
        tweenPosBestProgress.gameObject.SetActive(false);

        // Pickups, the new-best badge and the divider start hidden, and the labels start empty, so
        // a repeated death does not show the last run's numbers during the fade.
        group_pickup_Gold.gameObject.SetActive(false);
        group_pickup_Diamond.gameObject.SetActive(false);
        group_pickup_Friend.gameObject.SetActive(false);

        pic_newScoreInfiniteMode.gameObject.SetActive(false);
        lineSprite.SetActive(false);

        tweenAlh_Score_InfiniteMode.ResetToBeginning();
        tweenAlh_Score_InfiniteMode_BG.ResetToBeginning();

        tween_ADClear.ResetToBeginning();
        tween_ADReward.ResetToBeginning();

        lblBestScore.text = string.Empty;
        LevelProgress.text = string.Empty;

        tweenAlh_Score_InfiniteMode.Play(true);
        tweenAlh_Score_InfiniteMode_BG.Play(true);

        // Waits for the fade's full duration before any number appears.
        yield return new WaitForSeconds(tweenAlh_Score_InfiniteMode.duration);
        // The progress is set to 0.5 just before the check, so in this mode the next-level button
        // stays hidden.
        curLevelData.levelTempProgress = 0.5f;
        btnNextlevel.SetActive(curLevelData.levelTempProgress >= 1f);

        LevelProgress.transform.TweenScalePlay(true);


        // Same rate as the training bar: a score of 900 climbs 45 per frame at 60 fps and finishes
        // in about a third of a second.
        float _shownScore = 0;
        while (_shownScore < curLevelData.getMeterNum())
        {
            _shownScore += Time.deltaTime * curLevelData.getMeterNum() * 3;
            if (_shownScore > curLevelData.getMeterNum())
            {
                _shownScore = curLevelData.getMeterNum();
            }
            // Shown rounded to a whole number; the clamp above makes the last frame show the exact
            // score rounded.
            LevelProgress.text = string.Format("{0}", Math.Round(_shownScore, 0));
            PoolManager.instance.effectPool.DoSpawn("Effect_UIProgress", picProgress.transform.position, picProgress.transform.rotation);
            yield return new WaitForEndOfFrame();
        }

        // A tie counts as a new best, so a run equal to the stored best, or one already folded
        // into it, shows the badge.
        pic_newScoreInfiniteMode.gameObject.SetActive(curLevelData.getMeterNum() >= curLevelData.getBestMeterNum());

        var _plusNum = 0f;

        // Needs a TweenScale on the score label and waits half its duration before the pickups
        // slide in.
        yield return new WaitForSeconds((LevelProgress.GetComponent<TweenScale>().duration) / 2);

        group_pickup_Gold.TweenPosPlay(true);
        group_pickup_Diamond.TweenPosPlay(true);

        // The pickups slide in and then, after the diamond pickup's scale duration, scale up; both
        // pickup objects need a TweenScale.
        yield return new WaitForSeconds(group_pickup_Diamond.GetComponent<TweenScale>().duration);


        group_pickup_Gold.TweenScalePlay(true);
        group_pickup_Diamond.TweenScalePlay(true);


        group_pickup_Gold.gameObject.SetActive(true);
        // These counters rise at twice the target per second, about half a second each, and run
        // one after another: gold, then diamonds, then friends. Each ends on its exact target, 0
        // included.
        while (_plusNum < curLevelData.levelTempGold)
        {
            // The int cast truncates partial counts, so 1.9 shows as 1 while the count runs.
            _plusNum += Time.deltaTime * curLevelData.levelTempGold * 2;
            lblPickGold.text = ((int)_plusNum).ToString();

            yield return new WaitForEndOfFrame();
        }
        lblPickGold.text = curLevelData.levelTempGold.ToString();
        _plusNum = 0;



        group_pickup_Diamond.gameObject.SetActive(true);
        while (_plusNum < curLevelData.levelTempDiamond)
        {
            _plusNum += Time.deltaTime * curLevelData.levelTempDiamond * 2;
            lblPickDiamond.text = ((int)_plusNum).ToString();

            yield return new WaitForEndOfFrame();
        }
        lblPickDiamond.text = curLevelData.levelTempDiamond.ToString();
        _plusNum = 0;


        group_pickup_Friend.gameObject.SetActive(true);
        while (_plusNum < curLevelData.levelTempPartner)
        {
            _plusNum += Time.deltaTime * curLevelData.levelTempPartner * 2;
            lbl_InfinitePickupFriend.text = ((int)_plusNum).ToString();

            yield return new WaitForEndOfFrame();
        }
        lbl_InfinitePickupFriend.text = curLevelData.levelTempPartner.ToString();



        // A best of 0 or less leaves the BEST line blank rather than showing 0.
        if (curLevelData.getBestMeterNum() > 0)
        {
            lblBestScore.text = string.Format("BEST  {0}", curLevelData.getBestMeterNum());
        }
        else
        {
            lblBestScore.text = string.Empty;
        }


        lineSprite.SetActive(true);
        lineSprite.transform.TweenPosPlay(true);
        lineSprite.transform.TweenAlphaPlay(true);


        // Waits for the gold pickup's scale duration so the divider's tweens are under way before
        // the buttons come in.
        yield return new WaitForSeconds(group_pickup_Gold.GetComponent<TweenScale>().duration);

        /////  按钮


        tween_ADClear.Play(true);
        tween_ADReward.Play(true);

        tweenPosLevelButton.Play(true);

        tweenAlh_Score_InfiniteMode.Play(true);
        tweenAlh_Score_InfiniteMode_BG.Play(true);



        RestartdButton.transform.TweenAlphaPlay(true);

        HomeButton.transform.TweenAlphaPlay(true);


        SharedButton.transform.TweenAlphaPlay(true);



        GameDataModule _GameDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);

        // The unlock hint shows only while training is unlocked and its unlock has not yet been
        // played; PromptlyInfiniteDeath runs the same test.
        bool _groupUnlock = _GameDataModule.UnlockTraining && !_GameDataModule.AlreadyPlayUnlockTraining;
        groupUnlockTraining.SetActive(_groupUnlock);
    }

    /// <summary>
    /// Skip path for infinite mode: snaps the ad, button and score tweens to their end values,
    /// shows all three pickups and the divider, and writes every final number from deathLevelData
    /// without counting.
    /// </summary>
    void PromptlyInfiniteDeath()
    {

        tween_ADClear.ToEndValue();
        tween_ADReward.ToEndValue();
        tweenPosLevelButton.ToEndValue();

        tweenAlh_Score_InfiniteMode.ToEndValue();
        tweenAlh_Score_InfiniteMode_BG.ToEndValue();

        group_pickup_Gold.gameObject.SetActive(true);
        group_pickup_Diamond.gameObject.SetActive(true);
        group_pickup_Friend.gameObject.SetActive(true);
        lineSprite.SetActive(true);

        pic_newScoreInfiniteMode.gameObject.SetActive(deathLevelData.getMeterNum() >= deathLevelData.getBestMeterNum());

        LevelProgress.text = string.Format("{0}", deathLevelData.getMeterNum());
        lblPickGold.text = deathLevelData.levelTempGold.ToString();
        lblPickDiamond.text = deathLevelData.levelTempDiamond.ToString();
        lbl_InfinitePickupFriend.text = deathLevelData.levelTempPartner.ToString();

        lblBestScore.text = deathLevelData.getBestMeterNum() > 0 ? string.Format("BEST  {0}", deathLevelData.getBestMeterNum()) : string.Empty;

        GameDataModule _GameDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);

        bool _groupUnlock = _GameDataModule.UnlockTraining && !_GameDataModule.AlreadyPlayUnlockTraining;
        groupUnlockTraining.SetActive(_groupUnlock);
    }

    void SwitchMode()
    {



    }

    public void OnClose()
    {

        // Returns a held effect to the pool and clears the reference, so a second close does not
        // despawn it again.
        if (objTempEffectParticle!=null)
        {
            PoolManager.instance.effectPool.Despwan(objTempEffectParticle);
            objTempEffectParticle = null;
        }

        // Pairs with the listener added in OnOpen; resetting the counter lets the next opening pay
        // one video reward again.
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        viewVideoNum = 0;

    }

    public GameObject OnCreate()
    {

        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/DeathViewUI"));
        // collectAllGameObjects returns a name-keyed map, and each lookup below indexes it
        // directly, so a child with a different name throws KeyNotFoundException.
        var _Dic = ViewTools.collectAllGameObjects(m_gameobject);

        LeftSelectBtn = _Dic["LeftSelectBtn"];

        UIEventListener.Get(LeftSelectBtn).onClick = LeftSelectBtnClick;

        LevelName = _Dic["LevelName"].GetComponent<UILabel>();

        LevelProgress = _Dic["LevelProgress"].GetComponent<UILabel>();

        lblBestScore = _Dic["lblBestScore"].GetComponent<UILabel>();


        lbl_TrainingProgress = _Dic["lbl_TrainingProgress"].GetComponent<UILabel>();



        SharedButton = _Dic["btnShare"];

        HomeButton = _Dic["btnHome"];
        _Dic["btnHome"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnHome));

        RestartdButton = _Dic["btnRestart"];

        UIEventListener.Get(RestartdButton).onClick = RestartdButtonClick;


        // The win and lose groups carry their own home and restart buttons, wired to the same
        // handlers as the normal ones.
        _Dic["btnHome_Win"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnHome));
        UIEventListener.Get(_Dic["btnRestart_Win"]).onClick = RestartdButtonClick;

        _Dic["btnHome_Lose"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnHome));
        UIEventListener.Get(_Dic["btnRestart_Lose"]).onClick = RestartdButtonClick;



        lineSprite = _Dic["pic_line"];

        btnNextlevel = _Dic["NextLevel"];

        gridStar = _Dic["Sprite_Star_list"].GetComponent<UIGrid>();


        tweenScaleLevelName = _Dic["LevelName"].GetComponent<TweenScale>();

		tweenPosLevelButton = _Dic["Tween_Button"].GetComponent<TweenPosition>();

		tweenPosBestProgress = _Dic["picBestpicBestProgress"].GetComponent<TweenPosition>();
		tweenScaleBestProgress = _Dic["picBestpicBestProgress"].GetComponent<TweenScale>();

        tweenPosPrefect = _Dic["picPrefect"].GetComponent<TweenPosition>();
		// GetComponents returns every TweenScale on the badge; the two index fields pick the first
		// two.
		tweenScalePrefect = _Dic["picPrefect"].GetComponents<TweenScale>();

		picProgress = _Dic["picProgress"].GetComponent<UISlider>();

        UIEventListener.Get(btnNextlevel).onClick = NextLevelButtonClick;


        groupPefectParticle = _Dic["Effect_PefectParticle"].transform;



        Group_InfiniteMode = _Dic["Group_InfiniteMode"];
        Group_TrainingMode = _Dic["Group_TrainingMode"];


        groupUnlockTraining = _Dic["lbl_UnlockTraining"];


        tweenAlh_Logo_TrainingMode = _Dic["Logo_TrainingMode"].GetComponent<TweenAlpha>();
        tweenAlh_Score_InfiniteMode = _Dic["pic_Score_InfiniteMode"].GetComponent<TweenAlpha>();
        tweenAlh_Score_InfiniteMode_BG = _Dic["InfiniteScoreBG"].GetComponent<TweenAlpha>();


        lblFirstClearGold = _Dic["lblFirstClearGold"].GetComponent<UILabel>();
        lblFirstClearDiamond = _Dic["lblFirstClearDiamond"].GetComponent<UILabel>();
        group_FirstClearGold = _Dic["group_FirstClearGold"];
        group_FirstClearDiamond = _Dic["group_FirstClearDiamond"];


        pic_newScoreInfiniteMode = _Dic["pic_newScoreInfiniteMode"].GetComponent<UISprite>();
        pic_newScoreTrainingMode = _Dic["pic_newScoreTrainingMode"].GetComponent<UISprite>();


        // Exactly five stars: StarModel0 to StarModel4, each paired with the scale tween on
        // Star_Light0 to Star_Light4.
        for (int i = 0; i < 5; i++)
        {
            listStar.Add(_Dic[string.Format("StarModel{0}", i)]);
            listStarScale.Add(_Dic[string.Format("Star_Light{0}", i)].GetComponent<TweenScale>());
        }



        group_BtnNormor = _Dic["Tween_ButtonTraining_Normor"];
        group_BtnWin = _Dic["Tween_ButtonTraining_Win"];
        group_BtnLose = _Dic["Tween_ButtonTraining_Lose"];

        group_FatiguePoint = _Dic["FatiguePoint"];
        lblFatiguePoint = _Dic["lblFatiguePoint"].GetComponent<UILabel>();
        lblGoldPoint = _Dic["lblGoldPoint"].GetComponent<UILabel>();
        lblDiamondPoint = _Dic["lblDiamondPoint"].GetComponent<UILabel>();


        lbl_PublicFriendPoint = _Dic["lbl_PublicFriendPoint"].GetComponent<UILabel>();

        lblFatiguePoint_TimeLable = _Dic["lblFatiguePoint_TimeLable"].GetComponent<UILabel>();


        group_pickup_Gold = _Dic["pickup_Gold"].transform;
        lblPickGold = _Dic["lbl_PickGold"].GetComponent<UILabel>();

        group_pickup_Diamond = _Dic["pickup_Diamond"].transform;
        lblPickDiamond = _Dic["lbl_PickDiamond"].GetComponent<UILabel>();

        group_pickup_Friend = _Dic["pickup_FriendInfiniteMode"].transform;
        lbl_InfinitePickupFriend = _Dic["lbl_InfinitePickupFriend"].GetComponent<UILabel>();

        tween_ADReward = _Dic["btn_ADReward"].GetComponent<TweenPosition>();
        _Dic["btn_ADReward"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnADReward));
        
        tween_ADClear =  _Dic["btn_ADClear"].GetComponent<TweenPosition>();
        _Dic["btn_ADClear"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnADClear));

        // Tapping either mode's background is the skip gesture that stops the running result
        // coroutine.
        _Dic["BackGround_InfiniteMode"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnBKInfinite));
        _Dic["BackGround_TrainingMode"].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnBtnBKTraining));

		removeADL = _Dic ["lblADClear"].GetComponent<UILabel> ();
		removeADL.text = LanguageManager.GetInfoByID (39);
		lblADReward = _Dic ["lblADReward"].GetComponent<UILabel> ();
		lblADReward.text = LanguageManager.GetInfoByID (45);

        // The video button starts hidden; OnOpen shows it when an ad can be played.
        videoObj = _Dic["btn_ADReward"];
        videoObj.SetActive(false);
        // Init runs last so its immediate refresh calls write into labels that are already
        // assigned.
        Init();
        return m_gameobject;
    }

    /// <summary>
    /// The level data of the result now shown, set when a result coroutine starts and read by the
    /// skip methods.
    /// </summary>
    SelectLevelData deathLevelData;

    void Init()
    {
        GameDataModule _GameDataModule = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);

        // Each listener is added and then called once with the current value, so the labels are
        // right before any refresh event. The cooldown label gets no initial call and keeps its
        // prefab text until the first tick.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_gold, OnRefresh_gold);
        OnRefresh_gold(_GameDataModule.Gold);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_diamond, OnRefresh_diamond);
        OnRefresh_diamond(_GameDataModule.Diamond);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_fatiguePoint, OnRefresh_fatiguePoint);
        OnRefresh_fatiguePoint(_GameDataModule.FatiguePoint);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_partner, Refresh_partner);
        Refresh_partner(_GameDataModule.Partner);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshFatigueCoolDown, RefreshFatigueCoolDown);
    }

    void RefreshFatigueCoolDown(object mObject)
    {

        int _time = (int)mObject;
        // Only arguments 1 and 2 are formatted, so hours drop out: 3725 seconds gives minutes 125
        // / 60 = 2 and seconds 5, shown as "02:05".
        string _timeStr = string.Format("{1:d2}:{2:d2}", _time / 3600, (_time % 3600) / 60, _time % 60);

        GameDataModule _Module = Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        // At 15 points or more, the same cap shown in the fatigue label, the timer is blanked.
        lblFatiguePoint_TimeLable.text = _Module.FatiguePoint >= 15 ? string.Empty : _timeStr;

    }

    void OnBtnBKInfinite()
    {

        // Stops the count-up first so the coroutine does not keep writing labels after the snap.
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.DEATH_VIEW);

        PromptlyInfiniteDeath();

    }

    void OnBtnBKTraining()
    {
        CoroutineManager.DestroyCoroutine(CoroutineManagerType.DEATH_VIEW);

        PromptlyTrainingDeath();
    }

    void OnBtnADReward()
    {


        // The video plays only if the ad SDK reports one ready; otherwise the tap does nothing.
        // Payment comes later, through OnViewVideo.
        var _IsReady = IronSourceEvents.Instance.isReadyVideoAd();
        Debug.Log("isReady ad");

        if (_IsReady)
        {
            IronSourceEvents.Instance.showVideoAD();
        }
    }

    void OnBtnADClear()
    {


    }

    void RestartdButtonClick(GameObject go)
    {
        // Logs the restart with the current level id and raises a persistent restart counter, read
        // as 0 when unset.
        UmengUtils.m_builder.SendMessageByID(GAEventType.RestartMap, RevertMap.GetCurrLevelID().ToString());
        ModulePrefs.SetInt("ReStartTimes", ModulePrefs.GetInt("ReStartTimes", 0)+1);
        // Order: close this view, open the skin view, then broadcast GAME_RESET.
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.DEATH_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.Skin_VIEW);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_RESET);
    }

    void NextLevelButtonClick(GameObject go)
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.DEATH_VIEW);

        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.SELECT_VIEW);
        // SelectNextLevel runs on the select view once it is open; the game controller is
        // destroyed last.
        Singleton<ViewModuleManager>.GetSingleton().GetViewModule<SelectLevelViewModule>(ViewNames.SELECT_VIEW).SelectNextLevel();

        GameController.m_gameControl.DestoryGameController();
    }

    void OnBtnHome()
    {
        // Here the controller is destroyed before the view closes and GAME_RESET is sent; the
        // start view opens last.
        GameController.m_gameControl.DestoryGameController();
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.DEATH_VIEW);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_RESET);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);

    }



    void SharedButtonClick(GameObject go)
    {
    }

    void LeftSelectBtnClick(GameObject go)
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.DEATH_VIEW);
        Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.GAME_START_VIEW);
        GameController.m_gameControl.DestoryGameController();
    }

	#region ILanguage implementation

	public void OnLanguageChange ()
	{
	}

	#endregion



    public void OnOpen()
    {

        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.TEST_VIEW);
        // Each opening closes the test view and broadcasts a score reset.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.ResetScoreNull, null);

        // Added on each opening and removed in OnClose, so handlers do not pile up across
        // openings.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);

        // Without an ADUtils instance the video button keeps its earlier state, hidden since
        // OnCreate.
        if (ADUtils.Instance != null)
        {
            videoObj.SetActive(ADUtils.Instance.isCanShowAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO));
        }

        // The labels are reread on every opening so a language switch since OnCreate takes effect.
        if (removeADL != null) 
		{
			removeADL.text = LanguageManager.GetInfoByID (39);
		}
		
		if (lblADReward != null) 
		{
			lblADReward.text = LanguageManager.GetInfoByID (45);
		}

		if (tween_ADClear != null)
		{
			// The remove-ads button hides while ShopManager.HasRemovedID returns true.
			tween_ADClear.gameObject.SetActive (!ShopManager.Instance.HasRemovedID ());
		}

    }



    public void SubscribeEvents(EventSystem eventSystem)
    {
        // GAME_STATE_CHANGE is subscribed, but HandleEvent's switch has no case for it, so it is
        // ignored.
        eventSystem.SubscribeEvent((int)GameState.GAME_STATE_CHANGE, this);
        eventSystem.SubscribeEvent((int)GameState.GAME_DEATH, this);
    }


    /// <summary>
    /// Video reward schedule: the stored count cycles through ten values. Counts that are divisible
    /// by showTimes after the modulo pay rewardDiamond diamonds, and all others pay the level's
    /// gold.
    /// </summary>
    int totalTimes = 10;
    int showTimes = 4;
    int rewardDiamond = 2;
    string key_result = "video_reward_result";
    int viewVideoNum = 0;
    void OnViewVideo(object mData)
    {
        // Null payloads are ignored, and viewVideoNum limits payment to one close per opening.
        if (mData == null || viewVideoNum > 0)
            return;
        // The payload must be a boxed int holding a VideoCallBack value; only Close pays.
        VideoCallBack backData = (VideoCallBack)(int)mData;
        if (backData == VideoCallBack.Close)
        {
            viewVideoNum++;
            int vNum = GetResultTimes();
            // Traced: stored 1 gives vNum 1, pays gold and stores 2; stored 4 or 8 pays diamonds;
            // stored 10 gives vNum 0, pays diamonds and stores 1. That makes three diamond rewards
            // in every ten closes.
            vNum = vNum % totalTimes;
            if (vNum % showTimes == 0)
            {
                ViewTools.DoConsumption(rewardDiamond, CurrencyType.diamond);
            }
            else
                ViewTools.DoConsumption((int)CurLvlData.levelTempGold, CurrencyType.gold);

            SetResultTimes(vNum + 1);
            UmengUtils.m_builder.SendMessageByID(GAEventType.M2_ViewVideo_Result);
        }
    }

    // 获取广告结果次数
    int GetResultTimes()
    {
        // Defaults to 1 when the key is absent, so the first reward ever paid is gold.
        return PlayerPrefs.GetInt(key_result, 1);
    }

    void SetResultTimes(int v)
    {
        PlayerPrefs.SetInt(key_result, v);
    }
}
