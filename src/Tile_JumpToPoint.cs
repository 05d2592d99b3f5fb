/*
 * Implements a jump pad that sends the ball from where it stands, through an intermediate marker,
 * to an end marker. Read places the end and intermediate markers, the model and the MultCollider
 * child from saved data, sets the hide and lighten distances, and prepares an optional movement
 * tween on the tile. Write does the reverse. The model's TweenPosition follows a small state
 * machine: Idle after Initialize, Ready on HitEnter, Busy on DoHandle, and back to Idle when the
 * Busy rise finishes. The center mesh's UVs show a color taken from the current scene's settings
 * and are refreshed when the pad is re-enabled.
 */
using UnityEngine;

/// <summary>
/// 跳跳板
/// </summary>
public class Tile_JumpToPoint : BaseTile
{
    public Transform m_endTrans;
    public Transform m_intermediateTrans;

    public Tile_JumpToPointData data;
    /// <summary>
    /// 路径开始点
    /// </summary>
    private Vector3 m_beginPos;
    private float m_fXZDistance;

    private bool isSelect;

	private bool m_bIsEnter;//是判断是否同一物体碰触进入多次

    /// <summary>
    /// Only HitEnter (Idle to Ready), DoHandle (Ready to Busy) and HandleFinishJump (back to Idle)
    /// change this, in that order.
    /// </summary>
    public TileJumpState m_jumpState;

    private TweenPosition tweenTrigger;
    private TweenPosition tweenModel;
    private TweenPosition tweenBase;

    private MeshFilter modelCenter;

    /// <summary>
    /// UVs of modelCenter's mesh, read in Awake before any UV move. Every later move starts from
    /// this copy.
    /// </summary>
    public Vector2[] uvs;

    public float _turnDistance;

    /// <summary>
    /// The jump color last applied, or 4 when there is no scene color data.
    /// </summary>
    public int ChangeSceneUVID;

    [System.Serializable]
    public struct Tile_JumpToPointData
    {
        /// <summary>
        /// Y轴最大位移
        /// </summary>
        public float m_jumpY;

        /// <summary>
        /// 圆周运动 需要的半径
        /// </summary>
        public bool m_isCircleOperation;
        public float m_circleRadius;

        /// <summary>
        /// 指定固定的方向
        /// </summary>
        public TurnDirection m_endDirection;

        /// <summary>脚印出现距离,拥有开启条件,没有开启关闭控制 </summary>
        public float m_fDistanceValue;

        /// <summary>
        /// A value of zero or below makes Read use a hide distance of 6.
        /// </summary>
        public float m_fHideDistanceValue;
        //End数据
        [HideInInspector]
        public Vector3 endPos;
        //Intermediate数据
        [HideInInspector]
        public Vector3 intermediatePos;
        //Model固定点数据
        [HideInInspector]
        public Vector3 modelPos;

        /// <summary>
        /// When true, the model starts hidden and appears on the first MultCollider contact, which
        /// then clears this flag in data.
        /// </summary>
        public bool isHide;
        /// <summary>
        /// Turns on the tile's own TweenPosition, which uses the from, to, duration and delay
        /// below.
        /// </summary>
        public bool isMove;

        /// <summary>
        /// Deactivates the whole tile once that movement tween finishes.
        /// </summary>
        public bool isMoveEndHide;


        //title颜色替换
        public changeShadeID titleChangeID;

        [HideInInspector]
        public Vector3 muliPos;
        /// <summary>
        /// from and to are offsets from the tile's local position. Read and TriggerEnter add the
        /// position back, and Write takes it off again.
        /// </summary>
        [HideInInspector]
        public Vector3 from;
        [HideInInspector]
        public Vector3 to;
        [HideInInspector]
        public float duration;
        [HideInInspector]
        public float delay;

        /// <summary>方向随着station变换</summary>
        public bool useEndDirection;
    }
    void Awake()
    {
        Transform modelCenterTrans = transform.Find("model/modelCenter");
        if (modelCenterTrans != null)
        {
            // Reading mesh gives this filter its own mesh instance, so UV changes stay on this
            // pad.
            modelCenter = modelCenterTrans.GetComponent<MeshFilter>();
            if (modelCenter != null)
            {
                uvs = modelCenter.mesh.uv;
            }
        }
        RegistrationEvents();
    }
    void Start()
    {
        GameLauncher._gameLancher.colorList.AddJumpTile(this);
    }

    private void RegistrationEvents()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.SwtichGameState, SwtichGameState);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.SwtichGameState, SwtichGameState);
    }

    private void SwtichGameState(object eventdata)
    {
        // The payload is unboxed as an int and treated as a GameState. Only the guide state has an
        // effect: it stops the model tween.
        GameState thestate = (GameState)(int)eventdata;
        switch (thestate)
        {
            case GameState.GAME_GUIDE:

                DeployTweenStop(tweenModel);

                break;
        }
    }
    public override void Initialize()
    {
        base.Initialize();

        m_model = transform.Find("model");
        // This start point is replaced by the ball's position in BallJump. The 0.225 lift matches
        // the one used for the markers in Read.
        m_beginPos = transform.Find("model").position + new Vector3(0, 0.225f, 0);

        ChangeSceneUV();

		m_bIsEnter = false;

        initMaterial(data.titleChangeID);

        m_jumpState = TileJumpState.Idle;

        // Requires model and collider children. The collider tween is looked up, but nothing in
        // this class plays it.
        tweenModel = m_model.GetComponent<TweenPosition>();
        tweenTrigger = transform.Find("collider").GetComponent<TweenPosition>();

        tweenBase = gameObject.GetComponent<TweenPosition>();

        // Sets up the model tween as a 0.2 s drop from 0.1 above its current spot to that spot,
        // rewound but not yet played.
        DeployTweenIdle(tweenModel);
    }

    public override void Reset()
    {
        base.Reset();
        m_bIsEnter = false;
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_JumpToPointData>(info);

        if (m_endTrans == null)
        {
            m_endTrans = transform.Find("endPos");
        }
        if (m_intermediateTrans == null)
        {
            m_intermediateTrans = transform.Find("interPos");
        }
       
        // Looked up here when still unset, since this method places the model itself.
        if (m_model == null)
        {
            m_model = transform.Find("model");
        }
        m_model.position = data.modelPos;


        // The markers are first set to the saved points and then to 0.225 above them. The later
        // placement is the one that stays.
        m_endTrans.position = data.endPos;
        m_intermediateTrans.position = data.intermediatePos;

        // For example, a hide value of 0 gives 6 and a value of 10 gives 10. The lighten distance
        // falls back to 3 in the same way.
        if(data.m_fHideDistanceValue>0)
        {
            m_fHideDistance = data.m_fHideDistanceValue;
        }
        else
        {
            m_fHideDistance = 6;
        }
        if (data.m_fDistanceValue > 0)
        {
            m_fLightenDiatance = data.m_fDistanceValue;
        }
        else
        {
            m_fLightenDiatance = 3;
        }

        if (m_model)
        {
            m_model.gameObject.SetActive(!data.isHide);
        }

        Transform trans = transform.Find("MultCollider");
        if (trans)
        {
            trans.localPosition = data.muliPos;
        }

        m_endTrans.position = new Vector3(data.endPos.x, data.endPos.y + 0.225f, data.endPos.z);
        m_intermediateTrans.position = new Vector3(data.intermediatePos.x, data.intermediatePos.y + 0.225f, data.intermediatePos.z);

        // Needs a TweenPosition on the tile itself. Saved from and to are offsets, so the tile's
        // local position is added to each.
        TweenPosition tween = GetComponent<TweenPosition>();
        tween.from = data.from+transform.localPosition;
        tween.to = data.to + transform.localPosition;
        tween.duration = data.duration;
        tween.delay = data.delay;

        // The fog goes to the tween's end only for a moving tile that ends higher than it starts.
        // Otherwise it stays at the tile.
        if (data.isMove)
        {
            if (tween.to.y > transform.localPosition.y)
            {
                ChangeFogPos(tween.to);
            }
            else
                ChangeFogPos(this.transform.localPosition);
        }
        else
            ChangeFogPos(this.transform.localPosition);
    }

    public override string Write()
    {
        if (m_endTrans == null)
        {
            m_endTrans = transform.Find("endPos");
        }
        if (m_intermediateTrans == null)
        {
            m_intermediateTrans = transform.Find("interPos");
        }

        // Read lifts both markers 0.225 above the saved points: the lift is taken off again.
        data.endPos = m_endTrans.position - new Vector3(0, 0.225f, 0);
        data.intermediatePos = m_intermediateTrans.position - new Vector3(0, 0.225f, 0);
        
        if (m_model == null)
        {
            m_model = transform.Find("model");
        }
        // Saved in world space, matching the way Read sets m_model.position.
        data.modelPos = m_model.position;

        if (data.isMove)
        {
            TweenPosition tween = GetComponent<TweenPosition>();
            if (tween)
            {
                // Saved as offsets from the tile's local position, as Read applies them.
                data.from = tween.from - transform.localPosition;
                data.to = tween.to - transform.localPosition;
                data.duration = tween.duration;
                data.delay = tween.delay;
            }
        }

        Transform trans = transform.Find("MultCollider");
        if (trans)
        {
            // Saved in local space, matching the way Read restores it.
            data.muliPos = trans.localPosition;
        }

        return JsonUtility.ToJson(data);
    }

    public override void UpdateElement()
    {
        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }
    }

    public void BallJump(Ball ball)
    {
        if (ball)
        {
			// The path starts where the ball is, not at the point Initialize stored.
			m_beginPos=ball.transform.position;

			bool isJumpDown = false;
            
            Vector3 _endPos = m_endTrans.position;
            
            // For example, a ball at y 2 with the end at y 5 gives true, and a ball at y 5 with
            // the end at y 2 gives false. Equal heights also give true.
            if (m_beginPos.y > _endPos.y)
            {
				isJumpDown=false;
            }
			else
			{
				isJumpDown=true;
			}
			Vector3 _intermediatePos = m_intermediateTrans.position;
			// Unit vector from start to end. It is zero when the two points coincide.
			Vector3 _Dir = (_endPos - m_beginPos).normalized;

			ball.JumpToPoint(m_beginPos, _intermediatePos, _endPos, isJumpDown,data.m_jumpY, _Dir,data.m_endDirection,data.useEndDirection);
		}
    }

    public override void TriggerEnter(Collider collider)
    {
		// Only the first contact counts until Reset or Initialize clears the flag. Later contacts
		// skip base.TriggerEnter too.
		if (m_bIsEnter)
		{
			return;
		}
		m_bIsEnter=true;
		
        base.TriggerEnter(collider);
        
        // Only the MultCollider contact reveals the model or starts the movement. Any other
        // collider still uses up the single entry.
        if (collider&&collider.name == "MultCollider")
        {
            if (data.isHide && m_model)
            {
                m_model.gameObject.SetActive(true);
                data.isHide = false;
            }
            if (data.isMove)
            {
                // The tween is rebuilt from data on each play, so edits made to the component
                // itself are not used.
                TweenPosition tween = GetComponent<TweenPosition>();
                tween.from = data.from+transform.localPosition;
                tween.to = data.to + transform.localPosition;
                tween.duration = data.duration;
                tween.delay = data.delay;
                tween.ResetToBeginning();
                tween.Play(true);

                // Callbacks from an earlier play are cleared, so moveEndCallBack is attached at
                // most once.
                tween.onFinished.Clear();
                if (data.isMoveEndHide)
                {
                    tween.AddOnFinished(moveEndCallBack);
                }
            }
        }
    }

    public override void HitEnter(Collider mCollider)
    {
        base.HitEnter(mCollider);
        // Only Idle reacts. A hit while Ready or Busy changes nothing.
        switch(m_jumpState)
        {
            case TileJumpState.Idle:

                // Plays the 0.2 s drop that Initialize prepared.
                DeployTweenReady(tweenModel);

                m_jumpState = TileJumpState.Ready;
                break;

            case TileJumpState.Ready:
                break;

            case TileJumpState.Busy:
                break;
        }
    }

    public override void DoHandle()
    {
        base.DoHandle();

        // Does nothing unless HitEnter has first put the pad in Ready.
        if (m_jumpState == TileJumpState.Ready)
        {
            if (modelCenter != null)
            {
                // Moves the UVs from the stored original layout. HandleFinishJump later restores
                // the scene color.
                modelCenter.mesh.MoveUVHandle(uvs);
            }

            DeployTweenBusy(tweenModel);

            m_jumpState = TileJumpState.Busy;
        }
    }

    private void HandleFinishJump()
    {
        ChangeSceneUV();

        m_jumpState = TileJumpState.Idle;
    }

    private void DeployTweenIdle(TweenPosition mTween)
    {
        if (mTween == null)
        {
            return;
        }
        mTween.from = new Vector3(mTween.transform.localPosition.x, mTween.transform.localPosition.y + 0.1f, mTween.transform.localPosition.z);
        mTween.SetEndToCurrentValue();
        mTween.duration = 0.2f;
        mTween.ResetToBeginning();
    }

    private void DeployTweenReady(TweenPosition mTween)
    {
        if (mTween == null)
        {
            return;
        }
        mTween.Play(true);
    }

    private void DeployTweenBusy(TweenPosition mTween)
    {
        if (mTween == null)
        {
            return;
        }
        // The model rises 1.0 above its current spot over 0.35 s. When the rise finishes,
        // HandleFinishJump runs, re-applies the scene UVs and returns the state to Idle.
        mTween.SetStartToCurrentValue();
        mTween.to = new Vector3(mTween.transform.localPosition.x, mTween.transform.localPosition.y + 1.0f, mTween.transform.localPosition.z);
        mTween.duration = 0.35f;
        mTween.onFinished.Clear();
        mTween.onFinished.Add(new EventDelegate(HandleFinishJump));
        mTween.ResetToBeginning();
        mTween.Play(true);
    }

    public override void ChangeSceneUV()
    {
        base.ChangeSceneUV();

        if (modelCenter != null)
        {
            // With scene color data, the pad takes its jump color. Without it, the default UVs are
            // used and the id becomes 4.
            if (GameController.m_gameControl != null && GameController.m_gameControl.ChangeColor.SceneChange != null)
            {
                ChangeSceneUVID = GameController.m_gameControl.ChangeColor.SceneChange.jumpColor;
                modelCenter.mesh.MoveUV(GameController.m_gameControl.ChangeColor.SceneChange.jumpColor, uvs);
            }
            else
            {
                ChangeSceneUVID = 4;
                modelCenter.mesh.MoveUVDefault(uvs);
            }
        }
    }

    private void DeployTweenStop(TweenPosition mTween)
    {
        if (mTween == null)
        {
            return;
        }
        // Disabling stops the tween where it is. m_jumpState is left unchanged.
        mTween.enabled = false;
    }

    void moveEndCallBack()
    {
        gameObject.SetActive(false);
    }
    protected override void OnEnable()
    {
        // Re-enabled pads queue themselves for a UV refresh, and the base OnEnable is not run.
        GameLauncher._gameLancher.colorList.DoQueueUV(this);
    }

    protected override void PlayAudio()
    {
        // The clip name is the scene's music plan followed by _Jump; for example, plan A gives
        // A_Jump.
        MusicController.PlayAudio(string.Format("{0}_{1}", GameController.m_gameControl.ChangeColor.GetScentMusicPlan(), "Jump"));
    }
}
