/*
 * Ends the level when the ball crosses it in TrainingModel: it reports progress 1f, then switches
 * to GAME_END. Initialize passes its two models, "model" and "model1", through DoShader, which
 * hides them. They are shown only when SwtichGameMode selects TrainingModel, or when
 * TrainingViewToSkinView arrives while the current mode is TrainingModel. Read and Write persist
 * only the shade id applied to those models.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 过关触发
/// </summary>
public class PassTrigger : BaseTriggerBox
{
    [System.Serializable]
    public struct DataPassTrigger
    {
        [SerializeField]
        public changeShadeID titleChangeID;
    }

    private Transform model1;
    private Transform model2;
    [SerializeField]
    public DataPassTrigger freeData;

    /// <summary>
    /// Registered in Awake and removed in OnDestroy, like the SwtichGameMode listener.
    /// </summary>
    void Awake()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
    }

    private void TrainingViewToSkinView(object eventdata)
    {
        ShowThisOnInfiniteMode();
    }
    private void ShowThisOnInfiniteMode()
    {
        // The controller null check lets this handler run before a GameController exists. This
        // path only shows the models and never hides them.
        if (GameController.m_gameControl != null && GameController.m_gameControl.CurMode == GameMode.TrainingModel)
        {
            if (model1 != null)
                model1.gameObject.SetActive(true);
            if (model2 != null)
                model2.gameObject.SetActive(true);
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        // Either model may be absent, and every later use checks for null.
        model1 = transform.FindChild("model");
        model2 = transform.FindChild("model1");

        // DoShader reads freeData, so the shade id applied is whatever Read has stored by the time
        // Initialize runs.
        if (model1 != null)
            DoShader(model1);
        if (model2 != null)
            DoShader(model2);

        EventDispatcher.Instance.AddListenerTrigger(EventNameList.SwtichGameMode, SwtichGameModeHandler);
    }

    void SwtichGameModeHandler(object mValue)
    {
        // The argument is unboxed to int before the enum cast, so it must be boxed as int, or as a
        // type whose underlying type is int. Any other type throws.
        GameMode mode = (GameMode)(int)mValue;
        if (model1 != null)
            model1.gameObject.SetActive((mode == GameMode.TrainingModel));
        if (model2 != null)
            model2.gameObject.SetActive((mode == GameMode.TrainingModel));
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.SwtichGameMode, SwtichGameModeHandler);
    }

    public override void Read(string info)
    {
        freeData = JsonUtility.FromJson<DataPassTrigger>(info);
    }
    public override string Write()
    {
        return JsonUtility.ToJson(freeData);
    }

    public override void TriggerEnter(Ball ball)
    {
        if (GameController.m_gameControl.CurMode == GameMode.TrainingModel)
        {
            // Progress reaches 1f before GAME_END is raised, so state listeners run after the path
            // is complete.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.PathProgress, 1f);
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_END);
        }
    }
    IEnumerator waitToEndGame()
    {
        yield return new WaitForSeconds(0.5f);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_END);
    }

    void DoShader(Transform _model)
    {
        if (_model)
        {
            changeShader _changeShader = _model.GetComponent<changeShader>();
            if (_changeShader)
            {
                // A titleChangeID of None keeps a preset id from the prefab and only replaces None
                // with ChangeTileShadeID1. Any other id always overrides.
                if (freeData.titleChangeID == changeShadeID.None && _changeShader.changeID == changeShadeID.None)
                {
                    _changeShader.changeID = changeShadeID.ChangeTileShadeID1;
                }
                else if (freeData.titleChangeID != changeShadeID.None)
                {
                    _changeShader.changeID = freeData.titleChangeID;
                }
                // Init runs after the id is settled, so it sees the chosen id.
                _changeShader.Init();
            }
            // The model is hidden even when it has no changeShader.
            _model.gameObject.SetActive(false);
        }
    }
}
