/*
 * Moves a player character along a path of tiles in Unity. Each call of UpdateBall steps it along
 * transform.forward at GameController.ROLE_SPEED and then runs m_update, the per-state routine
 * that ChangeStateTo picks for jumps, drops, level-up arcs and auto-move. State changes come from
 * direct calls or from EventDispatcher events: Init registers those listeners and ResetEvent
 * removes the same set. Tile contact comes from trigger callbacks and from RaycastHitTile's
 * downward ray, which sets CurrentTile; the turn, error and landing logic read CurrentTile.
 * Headings are TurnDirection values that BallRotation turns into fixed rotations, and Reset and
 * ReSpawn put the shared fields back to a start position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LocalModels.Bean;
public class Ball : MonoBehaviour
{
	/// <summary>
	/// Added together on top of a landing tile's y in Jumping to give the resting height after a
	/// jump. For example, a tile at y 2 gives 2 + 0.4 + 0.5 = 2.9.
	/// </summary>
	public static float roleRadius = 0.4f;
	public static float tileRadius = 0.5f;

	/// <summary>
	/// Signature of the per-state routine that ChangeStateTo stores in m_update and UpdateBall
	/// invokes.
	/// </summary>
	public delegate void onUpdate ();

	/// <summary>
	/// Fall speed in units per second for UpdateDrop and UpdateDropDie. GoldLevelDown lowers it to
	/// 6, and removeCloud sets it back to 10 two seconds later.
	/// </summary>
	float m_fDropSpeed = 10.0f;
	/// <summary>
	/// Per-state routine run by UpdateBall after the forward step. A null value means the state
	/// adds no motion of its own.
	/// </summary>
	onUpdate m_update;

	/// <summary>
	/// Set in Init. BallPosition uses Unity's object truth test on it, so it yields the zero vector
	/// while no ball is registered or after it has been destroyed.
	/// </summary>
	public static Ball theBall;

	/// <summary>
	/// Helper transform created in Init as a sibling of the ball. It is copied from the ball's
	/// position after each forward step and in Reset and ReSpawn.
	/// </summary>
	public Transform followBallTransform;

    public int m_iMeterValue;

	/// <summary>
	/// Holds the objects reported through EnterTile and ExitTile. The Contains checks keep each
	/// object in the list at most once.
	/// </summary>
	List<GameObject> enterTiles = new List<GameObject> ();

	/// <summary>
	/// roleMoveDir is the heading BallRotation turns into a rotation, and currentFrontDir is the
	/// heading last set by a tile. executeTurnOperate compares the two to decide whether a tap
	/// turns the ball or returns it to the tile's heading.
	/// </summary>
	public TurnDirection roleMoveDir = TurnDirection.FRONT;

	public TurnDirection lastMoveDir = TurnDirection.FRONT;

	public TurnDirection currentFrontDir = TurnDirection.FRONT;

	/// <summary>
	/// Set by RaycastHitTile when the downward ray finds a tile. It is cleared when no tile is
	/// found, except during auto-move. The turn, error and drop-landing code do nothing or land
	/// depending on whether it is set.
	/// </summary>
	public BaseTile CurrentTile = null;

	/// <summary>
	/// Found by RaycastHitJumpTile while in JumpDown, and used by UpdateJump and Jumping to finish
	/// the jump on that tile. Entering Move, JumpUp, Land or DropDie clears it.
	/// </summary>
	public BaseTile jumpLandingTile = null;

	public BallState _currentState;

	#region jump

	/// <summary>
	/// The jump fields below are written by BeginJump and read by Jumping to place the ball on a
	/// parabola over the run from jumpBeginPos along jumpDir.
	/// </summary>
	JumpType jumpType;

	private float jumpBeginY;

	private Vector3 jumpBeginPos;

	private Vector3 jumpEndPos;

	private Vector3 jumpDir;

	private float jumpDistance;

	private float jumpHeightY;

	#endregion

	private Transform pathTransform;

	/// <summary>
	/// Jump progress returned by Jumping: 0 at the start, 0.5 at the peak, 1 at the end distance.
	/// It can go above 1 when the ball overshoots.
	/// </summary>
	public float m_jumpPercent;

	// jump 2
	Vector3 m_beginPoint;
	/// <summary>
	/// Arc points shared by JumpToPoint, LevelUp and GoldLevelUp. The ball rises from m_beginPoint
	/// to m_intermediatePoint's height, then falls to m_endPoint's height.
	/// </summary>
	Vector3 m_intermediatePoint;
	Vector3 m_endPoint;
	bool m_isFirstStraight;
	float m_jumpY;
	Vector3 m_forward;
	JumpToPointState m_jumpToPointState;
	/// <summary>
	/// Copied from the jump tile's data in RefreshBallJump.
	/// </summary>
	bool m_isCameraFollowJump;
	/// <summary>
	/// Vertical speed and deceleration for the current half of an arc. When both are -1, the next
	/// update computes them for the next segment.
	/// </summary>
	float m_fVelocity;
	float m_fAcceleratedSpeed;
	/// <summary>
	/// ToIntermediate while rising and ToEnd while falling. JumpToPoint marks HasEnd once it has
	/// landed. RaycastHitTile also reads this to decide whether a tile touch is a landing.
	/// </summary>
	JumpToPointProcessState m_JumpProcess;
	enum JumpToPointProcessState
	{
		ToIntermediate,
		ToEnd,
		HasEnd,
	}

	enum JumpToPointState 
	{
		Straight,
		ParaCure,
		End,
	}

	/// <summary>
	/// Heading applied when a jump-to-point lands. RefreshRoleDirectionNewRotate sets it back to
	/// FRONT after applying it.
	/// </summary>
	[SerializeField]
	TurnDirection m_endDirection = TurnDirection.FRONT;

	Vector3 m_beforeJumpPos;
	/// <summary>
	/// When true, UpdateBall's plain run adds no forward step, and Jumping lowers the ball straight
	/// down onto jumpLandingTile instead of following the parabola.
	/// </summary>
	public bool m_stopMoveFoward;
	[Tooltip ("弹射块加速度")]
	public float speed = 10f;

	/// <summary>
	/// None is the plain forward run. With NoReached, UpdateBall adds only the correction offset
	/// temp. With IsExceed, it adds the forward step plus temp. Both last until UpdateExceedTurnDir
	/// has used up correct.
	/// </summary>
	public enum MoveTrailState
	{
		NoReached = 0,
		IsExceed = 1,
		None = 2,
	}

	float JumpDownSpeed = 5.0f;

	/// <summary>
	/// A repeated enter for the same object is ignored, so one ExitTile call removes it.
	/// </summary>
	public void EnterTile(GameObject obj){
		if (!enterTiles.Contains (obj)) {
			enterTiles.Add (obj);
		}
	}

	public void ExitTile(GameObject obj){
		if (enterTiles.Contains (obj)) {
			enterTiles.Remove (obj);
		}
	}

	/// <summary>
	/// Returns the registered ball's position, or the zero vector when none is registered. Jumping
	/// measures progress with it, which matches transform.position once Init has set theBall to
	/// this instance.
	/// </summary>
	public static Vector3 BallPosition
	{
		get
		{
			if (theBall)
			{
				return theBall.transform.position;
			}
			else
			{
				return Vector3.zero;
			}
		}
	}

	public BallState CurrentState
	{
		get
		{
			return _currentState;
		}
		set
		{
			_currentState = value;
		}
	}

	/// <summary>
	/// Only JumpUp and JumpDown count. CallBeginJump can therefore start a jump during JumpToPoint,
	/// LevelUp or Drop.
	/// </summary>
	public bool IfJumping
	{
		get
		{
			return (CurrentState == BallState.JumpUp || CurrentState == BallState.JumpDown);
		}
	}

	public bool IfJumpingUp
	{
		get
		{
			return CurrentState == BallState.JumpUp;
		}
	}

	public bool IfJumpingDown
	{
		get
		{
			return CurrentState == BallState.JumpDown;
		}
	}

	/// <summary>
	/// Written by every ChangeStateTo to the state being left. GuideEnd and the Space-key unpause
	/// return to the state held before the latest change.
	/// </summary>
	BallState lastState;

	/// <summary>
	/// Counts consecutive RaycastHitTile calls that find no tile below while moving and none within
	/// 0.2 either way along x. It is reset whenever a tile is found, and the third such miss
	/// switches to Drop.
	/// </summary>
	int deathTime;

	/// <summary>
	/// Target rotation from BallRotation or BallRotationNewRotate. It is applied either there or
	/// later by UpdateExceedTurnDir when a trail correction finishes.
	/// </summary>
	Quaternion _quaternion;

	CharacterAnimationController _characteranimationController;

	//飞鸟
	public Transform flyBirdTrans;
	//飞鸟飞向role
	public bool bIsFlyToBall;

	public Transform CameraFollowTransform;

	#region unity
	/// <summary>
	/// In debug mode the skin is spawned at once. Otherwise it waits for the BallSpawnAnimation
	/// event that Init subscribes to.
	/// </summary>
	void Start(){
		if (GameLauncher._gameLancher.isDebug) {
			BallSpawnAnimation (null);
		}
	}
		
	#endregion

	/// <summary>
	/// Must run before any of the events below fire, because it registers their listeners.
	/// ResetEvent removes exactly this set. It also builds the follow and camera helper transforms
	/// and hooks OnSpawnFinish to the spawn tween.
	/// </summary>
	public void Init(){
		theBall = this;

		followBallTransform = new GameObject ("fllowBall").transform;
		followBallTransform.parent = theBall.transform.parent;
		followBallTransform.position = theBall.transform.position;

		CameraFollowTransform = new GameObject ("CameraFollowTransform").transform;
		// The spawn tween on the Group_Skin child. Skins are spawned under its transform, and
		// OnSpawnFinish runs when it finishes playing.
		tweenSpawn = transform.FindChild("Group_Skin").GetComponent<TweenPosition>();
		tweenSpawn.onFinished.Add(new EventDelegate(OnSpawnFinish));

		spCollider = gameObject.GetComponent<SphereCollider> ();
		// Outside debug mode, the collider stays off during the intro animation. OpenSkinView
		// turns it back on.
		if (!GameLauncher._gameLancher.isDebug) {
			if (isPlayInitAnimation) {
				spCollider.enabled = false;
			}
		}

		CameraFollowTransform.parent = transform;
        m_iMeterValue = 0;

		EventDispatcher.Instance.AddListenerTrigger(EventNameList.StartTransfer, PlayTransition);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.EndAutoMove, EndAutoMove);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.SwtichBallState, SwtichBallState);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshBallDir,RefreshBallDir);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.StartJump,RefreshBallJump);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.LongPressMove,RecoderPos);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.JumpPos,GetJumpUpPos);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.JumpDownPos,GetJumpDownPos);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.BeginChangeScene,BeginChangeScene);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.BallSpawnAnimation,BallSpawnAnimation);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.SwtichGameState,SwtichGameState);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OpenSkinView,OpenSkinView);
		m_bIsPerfectPassGoldLevel = false;

		#region 指引
		
		// m_iGuideTimes is static, so it survives Init. A count of 9 or more is pinned to 100, and
		// anything lower starts over at 0. handleNormalTile blocks turns in infinite mode while
		// the count is below 9.
		m_bProcessGuide = false;
		if (m_iGuideTimes>=9) {
			m_iGuideTimes = 100;
		}else{
			m_iGuideTimes = 0;
		}
		
		
		m_iGuideID = 0;
		
		#endregion
	}
	private void SwtichGameState(object eventdata){
		// The payload is unboxed to int and then cast, so it must be a boxed GameState or int. Any
		// other type throws. Only GAME_RESET is acted on, which removes the skin.
		GameState eventState = (GameState)(int)eventdata;
		switch(eventState){
			case GameState.GAME_RESET:
				DespawnSkin ();
				break;
		}
	}

	private void BallSpawnAnimation(object data){
		// The format uses only arguments 1 and 2, so level 7 gives "Skin_07" and level 12 gives
		// "Skin_12". The skin is pooled under the tween's transform, and its shadow child is found
		// by the skin's name. matchRunTime marks the start used for the match-time report on
		// death.
		int leVelId = SkinDataManager.GetSkinDataModule.CurLevelId;

		string skinBallPath = string.Empty;
		if (leVelId < 10) {
			skinBallPath = string.Format ("{1}0{2}", "Pack/Skin/", "Skin_", leVelId);
		} else {
			skinBallPath = string.Format ("{1}{2}", "Pack/Skin/", "Skin_", leVelId);
		}
		currSkin = PoolManager.instance.skinPool.DoSpawn(skinBallPath,Vector3.zero,Quaternion.identity,tweenSpawn.transform);
		currSkin.localScale = Vector3.one;
		roleShadowTrans = transform.FindChild (string.Format ("Group_Skin/{0}/roleShadaw", currSkin.name));
		tweenSpawn.Play (true);
		matchRunTime = Time.time;
		_characteranimationController = transform.GetComponent<CharacterAnimationController> ();
		_characteranimationController.Init ();
		EventDispatcher.Instance.InvokeTrigger (EventNameList.ChangeAnimation, "run");
	}
		
	/// <summary>
	/// Returns the skin to its pool if one is out, then rewinds the spawn tween so the next spawn
	/// plays from its start.
	/// </summary>
	void DespawnSkin(){
		if (currSkin != null) {
			PoolManager.instance.skinPool.Despwan (currSkin);
		}
		currSkin = null;
		tweenSpawn.ResetToBeginning ();
	}

	TweenPosition tweenSpawn;

	SphereCollider spCollider;

	public static bool isPlayInitAnimation;

	/// <summary>
	/// Switches the game to GAME when the intro tween ends, unless the game is in GAME_CONTINUE,
	/// the state ReSpawn sets.
	/// </summary>
	void OnSpawnFinish(){
		if (GameController.m_gameControl.m_curState !=  GameState.GAME_CONTINUE) {
			EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState,GameState.GAME);
		}
	}

	/// <summary>
	/// Spawns the effect 0.3 units above the ball, with the ball's local rotation and no parent.
	/// </summary>
	void BeginChangeScene(object data){
		PoolManager.instance.effectPool.DoSpawn("Effect_Nova",transform.position + new Vector3(0,0.3f,0),transform.localRotation,null);	
    }

    /// <summary>
    /// Both jump-position events carry a boxed Vector3. A different payload type throws on
    /// unboxing.
    /// </summary>
    void GetJumpDownPos(object data)
	{
		_jumpDownPos = (Vector3)data;
	}

	void GetJumpUpPos(object data)
	{
		_jumpUpPos = (Vector3)data;
	}

	Vector3 _pos;
	// The long-press path sends its next node every frame while the press is held; the ball goes
	// on toward it at the run speed.
	void RecoderPos(object data){
		_pos = (Vector3)data;
		transform.position = Vector3.MoveTowards (transform.position, _pos, GameController.ROLE_SPEED * Time.deltaTime);
	}

	/// <summary>
	/// The payload must be a Tile_NormalJump; the as-cast yields null for anything else. The tile
	/// starts the jump on this ball, the pre-jump position is stored, and HandleTile is cleared as
	/// RefreshBallDir also does.
	/// </summary>
	void RefreshBallJump(object data) {
		Tile_NormalJump tileJum = data as Tile_NormalJump;
		tileJum.TriggerEffect();
		tileJum.BallJump (this);
		m_isCameraFollowJump = tileJum.data.m_isCameraFollowJump;
		m_beforeJumpPos = transform.position;
		GameController.m_gameControl.HandleTile = null;
	}

	/// <summary>
	/// Turns are ignored while a trail correction is running. A ball in a jump or auto-move is
	/// first sent through Land, which ends in Move, so the turn is applied to a running ball.
	/// </summary>
	void RefreshBallDir(object dir)
	{
		if (trailState != MoveTrailState.None)
			return;
		Tile_TurnDirection tileTurnDir = dir as Tile_TurnDirection;
		tileTurnDir.TriggerEffect();
		if (CurrentState == BallState.JumpDown || CurrentState == BallState.JumpUp || CurrentState == BallState.AutoMove) 
		{
			ChangeStateTo (BallState.Land);
		}
		RefreshRoleDirection (tileTurnDir.m_turnDirection);
		tileTurnDir.BallJump (theBall);
		// HandleTile is cleared only after RefreshRoleDirection has run, because BallRotation
		// applies the new rotation only while HandleTile is set.
		GameController.m_gameControl.HandleTile = null;
	}

	/// <summary>
	/// Ignored once the ball is in CrashDie or DropDie, so a later state event cannot revive it.
	/// Stumbledeath is not blocked here. The payload is unboxed to int, so it must be a boxed
	/// BallState or int.
	/// </summary>
	void SwtichBallState(object ballstate){
		if (CurrentState != BallState.CrashDie && CurrentState != BallState.DropDie) {
			ChangeStateTo ((BallState)(int)ballstate);
		}
	}
		
	/// <summary>
	/// Destroys the previously held path object before storing the new one. Passing the transform
	/// already held destroys that same object.
	/// </summary>
	public void SetPathTransform(Transform path){
		if (pathTransform != null) {
			GameObject.Destroy (pathTransform.gameObject);
		}
		pathTransform = path;
	}
		
    /// <summary>
    /// Puts the ball back at GameController.ROLE_POS in state NULL. lastState is set to NULL after
    /// ChangeStateTo, because ChangeStateTo would otherwise leave the pre-reset state there. The
    /// guide counters are reset the same way Init resets them.
    /// </summary>
    public void Reset()
	{
		trailState = MoveTrailState.None;
		roleMoveDir = TurnDirection.FRONT;
		currentFrontDir = TurnDirection.FRONT;
		lastMoveDir = TurnDirection.FRONT;
		CurrentTile = null;
		m_update = null;
		transform.position = GameController.ROLE_POS;
		followBallTransform.position = transform.position;
		ChangeStateTo (BallState.NULL);
		roleMoveDir = TurnDirection.FRONT;
		currentFrontDir = TurnDirection.FRONT;
		transform.position = GameController.ROLE_POS;
		transform.forward = Vector3.zero;
		correctPos = Vector3.zero;
		if (pathTransform != null) {
			GameObject.Destroy (pathTransform.gameObject);
		}
		m_stopMoveFoward = false;
		lastState = BallState.NULL;
		temp = Vector3.zero;
		deathTime = 0;
		_quaternion = Quaternion.identity;
        m_iMeterValue = 0;
        m_bProcessGuide = false;
        if (m_iGuideTimes >= 9) {
            m_iGuideTimes = 100;
        } else {
            m_iGuideTimes = 0;
        }
        
        m_iGuideID = 0;

		m_bIsPerfectPassGoldLevel = false;
		if (_characteranimationController!=null) {
			_characteranimationController.Reset ();
		}
	}

	/// <summary>
	/// Restarts play after a death. The map is rebuilt, the ball is paused through the state event,
	/// the skin is respawned, and the game is switched to GAME_CONTINUE so OnSpawnFinish does not
	/// jump to GAME. Unlike Reset, it leaves m_iMeterValue, m_bProcessGuide and m_iGuideID as they
	/// are.
	/// </summary>
	public void ReSpawn(){
		trailState = MoveTrailState.None;
		roleMoveDir = TurnDirection.FRONT;
		currentFrontDir = TurnDirection.FRONT;
		lastMoveDir = TurnDirection.FRONT;
		CurrentTile = null;
		m_update = null;
		transform.position = CameraManager.cameraManager.cameraShake.SpawnMoveCameraTile.transform.position;
		CameraManager.cameraManager.cameraShake.isOverSpawnPoint = false;
		// The follow transform takes the spawn tile's position, because the ball is moved to
		// ROLE_POS only after this line.
		followBallTransform.position = transform.position;
		ChangeStateTo (BallState.NULL);
		roleMoveDir = TurnDirection.FRONT;
		currentFrontDir = TurnDirection.FRONT;
		transform.position = GameController.ROLE_POS;
		transform.forward = Vector3.zero;
		correctPos = Vector3.zero;
		if (pathTransform != null) {
			GameObject.Destroy (pathTransform.gameObject);
		}
		m_stopMoveFoward = false;
		lastState = BallState.NULL;
		temp = Vector3.zero;
		deathTime = 0;
		_quaternion = Quaternion.identity;
		m_bIsPerfectPassGoldLevel = false;
		RevertMap.DeleteMap ();
		RevertMap.ContinueMap ();
		// The earlier change to NULL is what lets this Pause pass the dead-state check in
		// SwtichBallState when this ball's listener receives it.
		EventDispatcher.Instance.InvokeTrigger (EventNameList.SwtichBallState, BallState.Pause);
		DespawnSkin ();
		BallSpawnAnimation (null);
		PoolManager.instance.effectPool.DoSpawn ("EffectPingTai", GameController.ROLE_POS,Quaternion.identity,null);
		EventDispatcher.Instance.InvokeTrigger (EventNameList.SwtichGameState, GameState.GAME_CONTINUE);
		
		if (m_iGuideTimes >= 9) {
			m_iGuideTimes = 100;
		} else {
			m_iGuideTimes = 0;
		}
	}

	/// <summary>
	/// Removes every listener Init registered, using the same event names and handlers, and unhooks
	/// the animation controller's events if it was set up.
	/// </summary>
	public void ResetEvent()
	{
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.StartTransfer, PlayTransition);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.EndAutoMove, EndAutoMove);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.SwtichBallState, SwtichBallState);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.RefreshBallDir,RefreshBallDir);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.StartJump,RefreshBallJump);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.LongPressMove,RecoderPos);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.JumpPos,GetJumpUpPos);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.JumpDownPos,GetJumpDownPos);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.BeginChangeScene,BeginChangeScene);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.BallSpawnAnimation,BallSpawnAnimation);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.SwtichGameState,SwtichGameState);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OpenSkinView,OpenSkinView);
		if (_characteranimationController!=null) {
			_characteranimationController.RemoveEvent ();
		}
	}

    #region event
    void OpenSkinView(object mValue){
		spCollider.enabled = true;
	}
	/// <summary>
	/// Drops the AutoMoveForward routine that AutoMove installed and returns to the normal run.
	/// </summary>
	public void EndAutoMove(object obj){
		m_update = null;
		ChangeStateTo (BallState.Move);
	}

	/// <summary>
	/// The payload must be BezierPathData. AutoMovePath follows it on this transform, and the
	/// AutoMove state stores AutoMovePath's AutoMoveForward as m_update.
	/// </summary>
	public void PlayTransition(object bezierPathData){
        BezierPathData pathData = bezierPathData as BezierPathData;
		AutoMovePath.autoMovePath.SetAutoPath (pathData,transform);
		ChangeStateTo (BallState.AutoMove);
	}
    #endregion

    #region trigger
    /// <summary>
    /// Components are looked up on the collider's parent, so the collider must have a parent
    /// transform. A tile takes priority over an enemy, while a trigger box is handled
    /// independently; a collider named "TriggerDie" is also searched up its ancestors. Each handler
    /// gets the ball and then the collider. Collider names "death" and "stumbledeath" kill the ball
    /// through the state check.
    /// </summary>
    void OnTriggerEnter( Collider collider){
		BaseTile collideTile = collider.transform.parent.GetComponent<BaseTile>();	
		BaseEnemy collideEnemy = collider.transform.parent.GetComponent<BaseEnemy>();
		BaseTriggerBox TriggerBox = collider.transform.parent.GetComponent<BaseTriggerBox>();
		if (TriggerBox == null) {
			if (collider.name == "TriggerDie") {
				TriggerBox = NGUITools.FindInParents<BaseTriggerBox> (collider.transform);
			}
		}
		if (collideTile) {
			collideTile.TriggerEnter (this);
			collideTile.TriggerEnter (collider);
		}else if(collideEnemy){
			collideEnemy.TriggerEnter(this);
			collideEnemy.TriggerEnter(collider);
		}
		if(TriggerBox){
			TriggerBox.TriggerEnter (this);
			TriggerBox.TriggerEnter (collider);
		}

		if (collider.name == "death") {
			SwtichBallState (BallState.CrashDie);
		} else if (collider.name == "stumbledeath") {
			SwtichBallState (BallState.Stumbledeath);
		}
	}

	/// <summary>
	/// Only trigger boxes receive stay callbacks, and they get the collider rather than the ball.
	/// </summary>
	void OnTriggerStay(Collider collider){
		BaseTriggerBox TriggerBox = collider.transform.parent.GetComponent<BaseTriggerBox>();
		if(TriggerBox){
			TriggerBox.TriggerStay (collider);
		}

	}
    #endregion
    /// <summary>
    /// On exit, tiles and trigger boxes get the ball, not the collider.
    /// </summary>
    void OnTriggerExit(Collider collider){
		BaseTile collideTile = collider.transform.parent.GetComponent<BaseTile>();
		if (collideTile) {
			collideTile.TriggerExit (this);
		}
		BaseTriggerBox TriggerBox = collider.transform.parent.GetComponent<BaseTriggerBox>();
		if(TriggerBox){
			TriggerBox.TriggerExit (this);
        }
    }

    #region 运动逻辑方向
    /// <summary>
    /// Saves the old heading, sets both the move and front headings to the new one, then rotates
    /// through BallRotation. BallRotation applies the rotation only while HandleTile is set.
    /// </summary>
    public void RefreshRoleDirection(TurnDirection _turnDir){
		lastMoveDir = roleMoveDir;
		roleMoveDir = _turnDir;
		currentFrontDir = _turnDir;
		BallRotation ();
	}
	/// <summary>
	/// Returns to lastState, the state left when entering Guide, as long as no other change has
	/// happened since.
	/// </summary>
	public void GuideEnd(){
		ChangeStateTo (lastState);
	}

    #endregion
    /// <summary>
    /// Records the state being left, stores the new one, then sets up that state, mostly by
    /// choosing m_update. LevelUp, GoldLevelUp, DropDie and JumpToPoint also run their routine once
    /// here, so motion starts in the same frame. Pause, NULL and Guide leave m_update as it was.
    /// </summary>
    void ChangeStateTo(BallState state)
	{
		lastState = CurrentState;
		CurrentState = state;

		switch (state) 
		{
		case BallState.Move:
			{
				m_stopMoveFoward = false;
				EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "run");
				jumpLandingTile = null;
				break;
			}
		case BallState.LevelUp:
			{
				EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "oneJump");
				UpdateLevelUp ();
				m_update = new onUpdate (UpdateLevelUp);
				break;
			}
		case BallState.GoldLevelDown:
			{
				m_update = new onUpdate (UpdateDrop);
				break;
			}
		case BallState.GoldLevelUp:
			{
				UpdateGoldLevelUp();
				m_update = new onUpdate (UpdateGoldLevelUp);
				break;
			}
		case BallState.JumpUp:
			{
				m_stopMoveFoward = false;
				jumpLandingTile = null;
				m_update = new onUpdate (UpdateJump);
				break;
			}

		case BallState.JumpDown:
			{
				m_update = new onUpdate (UpdateJump);
				break;
			}

		case BallState.Land:
			{
				m_stopMoveFoward = false;
				jumpLandingTile = null;
				m_update = null;
				// Land immediately becomes Move. After ChangeStateTo(Land), CurrentState is Move
				// and lastState is Land.
				ChangeStateTo (BallState.Move);
				UpdateMove ();
				break;
			}
		case BallState.AutoMove:
			{
				m_update = new onUpdate (AutoMovePath.autoMovePath.AutoMoveForward);
				break;
			}
		case BallState.SpeedJump:
			{
				m_update = null;
				break;
			}
		case BallState.DropDie:
			{
				m_stopMoveFoward = false;
				jumpLandingTile = null;
				EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "dropDie");
				// The coroutine clears m_update after 2.5 seconds, which stops the UpdateDropDie
				// fall. Score and match-time reports go out only in infinite mode. The level-loss
				// report is sent in every mode.
				StartCoroutine (waiteToEndGame ());
				UpdateDropDie ();
				m_update = new onUpdate (UpdateDropDie);
				MusicController.StopMusic ();
				MusicController.PlayAudio ("down");
				CameraManager.cameraManager.cameraShake.DoDropDie ();
				if (GameController.m_gameControl.CurMode == GameMode.MODE_INFINITE) {
					EventDispatcher.Instance.InvokeTrigger (EventNameList.InfiniteModeDie, null);
                    UmengUtils.m_builder.SendMessageByID(UmengUtils.m_builder.getLoseScore(SelectLevelManager.GetSelectLevelDataModule.GetLevelDataByCurId().getMeterNum()));
                    UmengUtils.m_builder.SendMessageByID(UmengUtils.m_builder.getMatchTime(Time.time-matchRunTime));
				}
                UmengUtils.m_builder.SendMessageByID(string.Format("{0}{1}", GAEventType.LoseLV, RevertMap.m_iCurrentLevelUp), RevertMap.GetCurrLevelID().ToString());
                break;
			}
		case BallState.Drop:
			{
				m_update = new onUpdate(UpdateDrop);
				break;
			}
		case BallState.TriggerJump:{
				m_update = null;
				break;
			}
		case BallState.TriggerJumpDown:{
				m_update = null;
				break;
			}
		case BallState.CrashDie:
		// Crash and stumble deaths add no motion. They hide the current skin, which must have been
		// spawned, and spawn the crash effect at the ball. BallIsDeath and SwtichBallState treat
		// only CrashDie, not Stumbledeath, as final.
		case BallState.Stumbledeath:
			{
				m_update = null;
				if (state == BallState.CrashDie) {
					EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "crashDie");
				} else if (state == BallState.Stumbledeath) {
					EventDispatcher.Instance.InvokeTrigger (EventNameList.ChangeAnimation, "StumbleDie");
				}
				StartCoroutine (waiteToEndGame ());
				MusicController.StopMusic ();
				MusicController.PlayAudio ("down");

				CameraRole.isshakeCamera = true;

				if (GameController.m_gameControl.CurMode == GameMode.MODE_INFINITE) {
					EventDispatcher.Instance.InvokeTrigger (EventNameList.InfiniteModeDie, null);
					UmengUtils.m_builder.SendMessageByID(UmengUtils.m_builder.getLoseScore(SelectLevelManager.GetSelectLevelDataModule.GetLevelDataByCurId().getMeterNum()));
					UmengUtils.m_builder.SendMessageByID(UmengUtils.m_builder.getMatchTime(Time.time-matchRunTime));
				}

				currSkin.gameObject.SetActive (false);

				PoolManager.instance.effectPool.DoSpawn("Effect_CrashDie",transform.position,Quaternion.identity,null);
				break;
			}
		case BallState.JumpToPoint:
			{
				m_stopMoveFoward = false;
				// Resets the post-landing counter that UpdateJumpToPoint increments, then takes
				// the first arc step at once.
				m_iJumpEndTimes = 0;
				UpdateJumpToPoint ();
				m_update = new onUpdate (UpdateJumpToPoint);
				break;
			}
		case BallState.Guide:
			{
				break;
			}
		}
	}

	Transform currSkin;

	/// <summary>
	/// True only for CrashDie and DropDie. A ball in Stumbledeath reports false.
	/// </summary>
	public bool BallIsDeath(){
		if (CurrentState == BallState.CrashDie || CurrentState == BallState.DropDie) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// After 0.5 seconds, plays the warning view's end tween. After 2 more seconds, clears
	/// m_update; in a crash death m_update is already null.
	/// </summary>
	IEnumerator waiteToEndGame(){
		yield return new WaitForSeconds(0.5f);
		Singleton<ViewModuleManager>.GetSingleton().GetViewModule<WarningViewModule> (ViewNames.WARNING_VIEW).PlayOverLogoTweenPos ();
		yield return new WaitForSeconds(2.0f);
		m_update = null;
	}

	#region levelup
	/// <summary>
	/// Switches to the drop state first, which sets m_update to UpdateDrop. It then faces FRONT and
	/// moves the ball over the x and z of m_FrontPos, recorded by GoldLevelUp, keeping its height.
	/// The drop runs at 6 units per second until removeCloud restores 10 after 2 seconds, and run
	/// speed returns to m_fRoleSpeed.
	/// </summary>
	public void GoldLevelDown(){
		ChangeStateTo (BallState.GoldLevelDown);
		_quaternion = Quaternion.Euler(new Vector3(0,0,0));
		roleMoveDir = TurnDirection.FRONT;
		transform.rotation = _quaternion;
		transform.position = new Vector3 (m_FrontPos.x, transform.position.y, m_FrontPos.z);
		GameObject cloud = GameObject.Instantiate (ResourcesManager.Load<GameObject>("Prefab/Game/CloudSS"));
		cloud.transform.position = new Vector3 (theBall.transform.position.x - 9.5f, theBall.transform.position.y -6.0f, theBall.transform.position.z - 5.6f);
		cloud.transform.parent = transform.parent;
		cloud.name = "CloudSS";
		m_fDropSpeed = 6.0f;
		Invoke ("removeCloud",2.0f);
		GameController.ROLE_SPEED = GameController.m_gameControl.m_fRoleSpeed;
		EventDispatcher.Instance.InvokeTrigger(EventNameList.ForceDeployCamera, new DeployCameraData(Trigger_MoveCameraType.FixedBall,GameDataModule.m_ListMoveCameraData[11]));
	}

	/// <summary>
	/// Finds the cloud by name under the ball's parent. The drop speed is restored even if no cloud
	/// is found.
	/// </summary>
	void removeCloud(){
		Transform cloud = transform.parent.Find ("CloudSS");
		if (cloud) {
			GameObject.Destroy(cloud.gameObject);
			cloud = null;
		}
		m_fDropSpeed = 10.0f;
	}

	/// <summary>
	/// Builds the path from the current skin's name, so it needs a spawned skin.
	/// </summary>
	Transform FindTrail(){
		return transform.FindChild (string.Format ("Group_Skin/{0}/Trail", currSkin.name));
	}

	/// <summary>
	/// Records the start as m_FrontPos for GoldLevelDown. It sets an arc that rises 22 units in 3
	/// seconds and settles 20 above the start, and switches run speed to m_fGoldSpeed. The -1 pair
	/// makes the first update compute the rise.
	/// </summary>
	public void GoldLevelUp()
	{
		m_FrontPos = transform.position;
		m_beginPoint = transform.position;
		m_intermediatePoint = new Vector3(transform.position.x, transform.position.y + 22.0f, transform.position.z);
		m_endPoint = new Vector3 (transform.position.x, transform.position.y + 20, theBall.transform.position.z);
		m_fVelocity = -1;
		m_fAcceleratedSpeed = -1;
		m_JumpProcess = JumpToPointProcessState.ToIntermediate;

		GameController.ROLE_SPEED = GameController.m_gameControl.m_fGoldSpeed;

		ChangeStateTo (BallState.GoldLevelUp);
	}

	/// <summary>
	/// Drifts forward at 10/5 = 2 units per second. Rise: 2·22/3² gives a deceleration of about
	/// 4.89 and a start speed of about 14.67, and the ball switches to the fall when speed reaches
	/// 0. Fall: the target is 2 lower, so the acceleration is -1 and the speed 0. Subtracting a
	/// negative rate makes the speed grow, and the ball drops 2 units in about 2 seconds.
	/// </summary>
	void UpdateGoldLevelUp()
	{
		transform.position += transform.forward * 10.0f / 5.0f * Time.deltaTime;
		if (m_fVelocity < 0 && m_fAcceleratedSpeed < 0) 
		{
			if (m_JumpProcess == JumpToPointProcessState.ToIntermediate) {
				CalculateAcceleratedSpeedAndSpeedLevelUp (m_beginPoint, m_intermediatePoint, 3.0f);
			} else {
				CalculateAcceleratedSpeedAndSpeedLevelUp (m_intermediatePoint, m_endPoint,2.0f);
			}
		}
		m_fVelocity -= m_fAcceleratedSpeed * Time.deltaTime;
		if (m_JumpProcess == JumpToPointProcessState.ToIntermediate) {
			transform.position += new Vector3 (0, m_fVelocity * Time.deltaTime, 0);
		} else {
			transform.position -= new Vector3 (0, m_fVelocity * Time.deltaTime, 0);
		}
		if (m_fVelocity <= 0) {
			m_JumpProcess = JumpToPointProcessState.ToEnd;
			m_fAcceleratedSpeed = -1;
			m_fVelocity = -1;
		}
		if (m_JumpProcess == JumpToPointProcessState.ToEnd) {
			// Landing snaps 0.1 above the end height, switches to Land, and hides the skin's
			// trail.
			if (transform.position.y <=  m_endPoint.y) {
				transform.position = new Vector3 (transform.position.x, m_endPoint.y + 0.1f, transform.position.z);
				ChangeStateTo (BallState.Land);
				Transform t = FindTrail();
				if (t) {
					t.gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Sets an arc that rises 20 units and returns to the starting height, with the trail shown
	/// during the flight. The -1 pair makes the first update compute the rise.
	/// </summary>
	public void LevelUp(){
		m_beginPoint = transform.position;
		m_intermediatePoint = new Vector3(transform.position.x, transform.position.y + 20.0f, transform.position.z);
		m_endPoint = transform.position;
		m_fVelocity = -1;
		m_fAcceleratedSpeed = -1;
		m_JumpProcess = JumpToPointProcessState.ToIntermediate;

		Transform t = FindTrail();
		if (t) {
			t.gameObject.SetActive (true);
		}

		EventDispatcher.Instance.InvokeTrigger (EventNameList.ChangeAnimation, "oneJump");
		ChangeStateTo (BallState.LevelUp);
	}

	bool isAniLevelUp;
	/// <summary>
	/// Drifts forward at 1.5/6 = 0.25 units per second. Both halves take 3 seconds: the rise
	/// decelerates at 40/9 ≈ 4.44 from about 13.33, and the fall accelerates at the same rate. The
	/// fall values (speed 0, negative rate) fail the both-below-zero test, so setGameLevelUpData
	/// and UnLoadLevelUp run once, at the top.
	/// </summary>
	void UpdateLevelUp()
	{
		transform.position += transform.forward * 1.5f / 6.0f * Time.deltaTime;
		if (m_fVelocity < 0 && m_fAcceleratedSpeed < 0) 
		{
			if (m_JumpProcess == JumpToPointProcessState.ToIntermediate) {
				CalculateAcceleratedSpeedAndSpeedLevelUp (m_beginPoint, m_intermediatePoint, 3.0f);
			} else {
				GameController.m_gameControl.setGameLevelUpData();
				RevertMap.UnLoadLevelUp();
				CalculateAcceleratedSpeedAndSpeedLevelUp (m_intermediatePoint, m_endPoint,3.0f);
			}
		}
		m_fVelocity -= m_fAcceleratedSpeed * Time.deltaTime;
		if (m_JumpProcess == JumpToPointProcessState.ToIntermediate) {
			isAniLevelUp = false;
			transform.position += new Vector3 (0, m_fVelocity * Time.deltaTime, 0);
		} else {
			transform.position -= new Vector3 (0, m_fVelocity * Time.deltaTime, 0);

			// On the first falling frame, plays the Drop animation once and resets every heading
			// to FRONT. isAniLevelUp is cleared again while rising.
			if (!isAniLevelUp) {
				EventDispatcher.Instance.InvokeTrigger (EventNameList.ChangeAnimation, "Drop");
				isAniLevelUp = true;
				roleMoveDir = TurnDirection.FRONT;
				currentFrontDir = TurnDirection.FRONT;
				m_endDirection = TurnDirection.FRONT;
			}

		}
		if (m_fVelocity <= 0) {
			m_JumpProcess = JumpToPointProcessState.ToEnd;
			m_fAcceleratedSpeed = -1;
			m_fVelocity = -1;
		}
		if (m_JumpProcess == JumpToPointProcessState.ToEnd) {
			if (transform.position.y <=  m_endPoint.y) {
				transform.position = new Vector3 (transform.position.x, m_endPoint.y, transform.position.z);
				ChangeStateTo (BallState.Land);
				Transform t = FindTrail();
				if (t) {
					t.gameObject.SetActive (false);
				}
			}
		}
	}
	#endregion

	#region jump logic
	/// <summary>
	/// Jumping moves the ball and returns progress. At progress above 0.5, JumpUp becomes JumpDown,
	/// and the oneJump animation is re-sent on every JumpUp call until then.
	/// </summary>
	void UpdateJump()
	{
		m_jumpPercent = Jumping ();
		//jump up
		bool isJumpUp = m_jumpPercent <= 0.5f;
		if (CurrentState == BallState.JumpUp)
		{
			EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "oneJump");
			if (!isJumpUp)
			{
				ChangeStateTo(BallState.JumpDown);
			}
		}
		//jump end
		if (m_jumpPercent >= 1.0f) 
		{
			//jump down
			if (CurrentState == BallState.JumpDown) {
				// Past the end distance with a landing tile known, once the ball has passed the
				// tile's center along its heading, that axis is clamped to the center.
				// m_stopMoveFoward then makes Jumping lower the ball onto the tile. Left and right
				// compare x, and front and back compare z.
				if (m_jumpPercent > 1 && jumpLandingTile != null) {
					if (roleMoveDir == TurnDirection.LEFT) {
						if (transform.position.x <= jumpLandingTile.transform.position.x) {
							transform.position = new Vector3 (jumpLandingTile.transform.position.x, transform.position.y, transform.position.z);
							m_stopMoveFoward = true;
						}
					}
					if (roleMoveDir == TurnDirection.RIGHT) {
						if (transform.position.x >= jumpLandingTile.transform.position.x) {
							transform.position = new Vector3 (jumpLandingTile.transform.position.x, transform.position.y, transform.position.z);
							m_stopMoveFoward = true;
						}
					}
					if (roleMoveDir == TurnDirection.FRONT) {
						if (transform.position.z >= jumpLandingTile.transform.position.z) {
							transform.position = new Vector3 (transform.position.x, transform.position.y, jumpLandingTile.transform.position.z);
							m_stopMoveFoward = true;
						}
					}
					if (roleMoveDir == TurnDirection.BACK) {
						if (transform.position.z <= jumpLandingTile.transform.position.z) {
							transform.position = new Vector3 (transform.position.x, transform.position.y, jumpLandingTile.transform.position.z);
							m_stopMoveFoward = true;
						}
					}
				}
			}
		}
	}
	float correct;
	void UpdateMove(){
		if (CurrentTile == null)
			return;
	}

	/// <summary>
	/// Stores the arc points and the landing heading: the given one if useEndDirection is set,
	/// otherwise the current front heading. The -1 pair makes the first update compute the rise
	/// before entering the JumpToPoint state.
	/// </summary>
	public void JumpToPoint(Vector3 beginPoint, Vector3 intermediatePoint, Vector3 endPoint, bool _isFirstStraight, float _jumpY, Vector3 _forward,TurnDirection _endDirection,bool useEndDirection= false)
	{
		m_beginPoint = beginPoint;
		m_intermediatePoint =  intermediatePoint;
		m_endPoint = endPoint;
		m_isFirstStraight = _isFirstStraight;
		m_jumpY = _jumpY;
		m_forward = _forward;

		if (useEndDirection) {
			m_endDirection = _endDirection;
		} else {
			m_endDirection = currentFrontDir;
		}

		m_fVelocity = -1;
		m_fAcceleratedSpeed = -1;
		m_JumpProcess = JumpToPointProcessState.ToIntermediate;
		ChangeStateTo (BallState.JumpToPoint);
	}
	private bool isJumptoPoint = true;
	Vector3 correctPos = Vector3.zero;
	public Vector3 temp = Vector3.zero;
	public MoveTrailState trailState = MoveTrailState.None;

	void UpdateJumpToPoint()
	{
		// Standing on a jump-to-point tile whose data asks for an end direction re-arms the
		// one-time heading change that RaycastHitTile applies on landing.
		if (CurrentTile != null && CurrentTile is Tile_JumpToPoint) {
			Tile_JumpToPoint tile = CurrentTile as Tile_JumpToPoint;
			if (tile.data.useEndDirection == true) {
				isJumptoPoint = true;
			}
		}
		// Horizontal motion follows the flattened direction from the intermediate point to the end
		// at run speed, in every phase. Once HasEnd is reached, the call only keeps that motion
		// and counts m_iJumpEndTimes.
		Vector3 offset = m_endPoint - m_intermediatePoint;
		offset.y = 0;
		transform.position += GameController.ROLE_SPEED * Time.deltaTime * offset.normalized;
		if (m_JumpProcess == JumpToPointProcessState.HasEnd) {
			m_iJumpEndTimes++;

			return;
		}
		if (m_fVelocity < 0 && m_fAcceleratedSpeed < 0) 
		{
			if (m_JumpProcess == JumpToPointProcessState.ToIntermediate) {
				CalculateAcceleratedSpeedAndSpeed (m_beginPoint, m_intermediatePoint);
				EventDispatcher.Instance.InvokeTrigger (EventNameList.ChangeAnimation, "oneJump");
			} else {
				CalculateAcceleratedSpeedAndSpeed (m_intermediatePoint, m_endPoint);
				EventDispatcher.Instance.InvokeTrigger (EventNameList.ChangeAnimation, "Drop");
			}
		}
		// Uses the exact constant-acceleration step v·dt − a·dt²/2. In the fall, a is negative, so
		// the step is positive, and subtracting it moves the ball down.
		float moveDis = m_fVelocity * Time.deltaTime - m_fAcceleratedSpeed * Time.deltaTime * Time.deltaTime / 2f;
		if (m_JumpProcess == JumpToPointProcessState.ToIntermediate) {
			transform.position += new Vector3 (0, moveDis, 0);
		} else {
			transform.position -= new Vector3 (0, moveDis, 0);
		}
		m_fVelocity -= m_fAcceleratedSpeed * Time.deltaTime;
		if (m_fVelocity <= 0) {
			m_JumpProcess = JumpToPointProcessState.ToEnd;
			m_fAcceleratedSpeed = -1;
			m_fVelocity = -1;
		}
		if(m_JumpProcess == JumpToPointProcessState.ToEnd){
			// On reaching the end height, marks a tile as entered, lands, sets the ball 0.05 above
			// the end, marks HasEnd, and applies m_endDirection.
			if (transform.position.y <=  m_endPoint.y) {
				bIsEnter = true;
				ChangeStateTo (BallState.Land);
				transform.position = new Vector3 (transform.position.x, m_endPoint.y + 0.05f, transform.position.z);
				m_JumpProcess = JumpToPointProcessState.HasEnd;
				RefreshRoleDirectionNewRotate (m_endDirection);

			}
		}
	}

	/// <summary>
	/// The arc's time is the horizontal distance divided by run speed, so the vertical move
	/// finishes together with the horizontal run. Example: begin (0,0,0), peak (0,3,4), speed 8
	/// gives t = 0.5, a = 6/0.25 = 24, v = 12. A descending segment gives a negative a and a start
	/// speed of 0.
	/// </summary>
	void CalculateAcceleratedSpeedAndSpeed(Vector3 beginPoint, Vector3 endPoint)
	{
		float moveDistanceY = endPoint.y - beginPoint.y;

		beginPoint = new Vector3 (beginPoint.x, 0, beginPoint.z);
		endPoint = new Vector3 (endPoint.x, 0, endPoint.z);

		float fNeedTime = Vector3.Distance (beginPoint, endPoint) / GameController.ROLE_SPEED;

		m_fAcceleratedSpeed = 2 * moveDistanceY / (fNeedTime * fNeedTime);
		if (m_fAcceleratedSpeed > 0) {
			m_fVelocity = m_fAcceleratedSpeed * fNeedTime;
		}
		else {
			m_fVelocity = 0;
		}
	}

	/// <summary>
	/// Same formula with a fixed duration instead of one derived from run speed. A rise of 20 over
	/// 3 seconds gives a ≈ 4.44 and v ≈ 13.33.
	/// </summary>
	void CalculateAcceleratedSpeedAndSpeedLevelUp(Vector3 beginPoint, Vector3 endPoint,float fNeedTime)
	{
		float moveDistanceY = endPoint.y - beginPoint.y;

		m_fAcceleratedSpeed = 2 * moveDistanceY / (fNeedTime * fNeedTime);
		if (m_fAcceleratedSpeed > 0) {
			m_fVelocity = m_fAcceleratedSpeed * fNeedTime;
		}
		else {
			m_fVelocity = 0;
		}
	}
	#endregion

	#region drop
	/// <summary>
	/// Slows the camera and falls at m_fDropSpeed. If RaycastHitTile has registered a tile
	/// meanwhile, the ball lands.
	/// </summary>
	public void UpdateDropDie(){
		CameraManager.cameraManager.CameraSlow ();
		float distance = (m_fDropSpeed) * Time.deltaTime;
		transform.position = new Vector3 (transform.position.x, 
			transform.position.y - distance,
			transform.position.z);

		if (CurrentTile) {
			ChangeStateTo (BallState.Land);
		}
	}

	/// <summary>
	/// Plain fall used by Drop and GoldLevelDown. It ends in Land as soon as CurrentTile is set.
	/// </summary>
	public void UpdateDrop()
	{
		float distance = m_fDropSpeed * Time.deltaTime;
		transform.position = new Vector3(transform.position.x, transform.position.y - distance, transform.position.z);
		if (CurrentTile) {
			ChangeStateTo (BallState.Land);
		}
	}
	#endregion

	void UpdateLand(){
		ChangeStateTo (BallState.Move);
		UpdateMove ();
	}
	/// <summary>
	/// Sets the facing from the vector, but records FRONT as the heading whatever vector is given.
	/// </summary>
	public void UpdateRoleForward(Vector3 forward)
	{
		transform.forward = forward;

		roleMoveDir = TurnDirection.FRONT;
		currentFrontDir = TurnDirection.FRONT;
	}

	Transform roleShadowTrans;
	/// <summary>
	/// While running, the shadow sits 0.5 below the ball's center in local space. In any other
	/// state, it is moved 1000 units below the ball.
	/// </summary>
	public void UpdateShadow(){
		if (roleShadowTrans) {
			if (CurrentState == BallState.Move) {
				roleShadowTrans.localPosition = new Vector3(0,-0.5f,0);
			} else {
				roleShadowTrans.position = new Vector3(transform.position.x,transform.position.y-1000,transform.position.z);
			}
		}
	}

	/// <summary>
	/// Space toggles pause, and unpausing restores the saved state and restarts the level's music.
	/// In Pause and Guide, everything after the key checks is skipped, including m_update and the
	/// shadow. The forward step, the per-state routine, the landing ray and the follower updates
	/// run in that order.
	/// </summary>
	public void UpdateBall()
	{

		if (Input.GetKeyDown (KeyCode.Space)) {
			if (CurrentState == BallState.Pause) {
				ChangeStateTo (lastState);

				#region Music

				LevelConfig_Levels_levelTable _leveltable = SelectLevelManager.GetSelectLevelDataModule.GetLevelTableById (
					SelectLevelManager.GetSelectLevelDataModule.CurLevelId);
				MusicController.PlayMusic (_leveltable.levelMusic);

				#endregion

			} else {
				lastState = CurrentState;
				ChangeStateTo (BallState.Pause);
				MusicController.PauseMusic ();
			}
		}
		if (Input.GetKeyDown (KeyCode.J)) {
			Debug.Log(RevertMap.AllElementList.Count);
		}

		//do pause
		if (CurrentState == BallState.Pause || CurrentState == BallState.Guide)
			return;

		// The forward step runs only in Move, JumpUp, JumpDown and Drop. It happens before
		// m_update, so Jumping measures progress from the already advanced position.
		if (CurrentState == BallState.Move || CurrentState == BallState.JumpUp || CurrentState == BallState.JumpDown || CurrentState == BallState.Drop) 
		{
			//正常直线指引
			Vector3 pos = transform.position;
			// During a trail correction, temp is limited to one frame's run distance, added to the
			// position, and then subtracted from the remaining correction.
			if (trailState == MoveTrailState.IsExceed || (trailState == MoveTrailState.NoReached) ) {
				calculateTempOffset ();
				//修正行判断
				if(trailState == MoveTrailState.IsExceed){
					pos += transform.forward * GameController.ROLE_SPEED * Time.deltaTime + temp;
				}

				if (trailState == MoveTrailState.NoReached) {
					pos += temp;
				}
				UpdateExceedTurnDir ();
			} else {
				if (m_stopMoveFoward == false) {
					pos += transform.forward * GameController.ROLE_SPEED * Time.deltaTime;
				}
			}
			// While running on a tile, height is pinned 0.75 above the tile's collider, or above
			// the tile itself when it has no collider transform.
			if (CurrentTile && CurrentState == BallState.Move) {
				if(CurrentTile.M_collider != null){
					pos.y = CurrentTile.M_collider.position.y + 0.75f;
				}else{
					pos.y = CurrentTile.transform.position.y + 0.75f;
				}
			} 
			transform.position = pos;
			followBallTransform.position = transform.position;
		}

		if (m_update != null) 
		{
			m_update ();
		}

		if(CurrentState == BallState.JumpDown){
			RaycastHitJumpTile ();
		}

		// When not in fly mode, the bird copies the ball's rotation. While bIsFlyToBall is set, it
		// moves toward the ball at 20 units per second, held 0.6 below the ball's height.
		// Otherwise it is parked 1.6 below the ball.
		if (!GameController.m_gameControl.isFly) {
			flyBirdTrans.rotation = transform.rotation;
			if (bIsFlyToBall) {
				Vector3 toBall = transform.position - flyBirdTrans.position;
				flyBirdTrans.position += 20f*Time.deltaTime * toBall.normalized;
				flyBirdTrans.transform.position = new Vector3 (flyBirdTrans.position.x, transform.position.y-0.6f, flyBirdTrans.position.z);
				float distanc = Vector3.Distance (transform.position,flyBirdTrans.position);
				if (distanc < 0.3f) {
					bIsFlyToBall = false;
				}
			} else {
				flyBirdTrans.position = new Vector3 (transform.position.x, transform.position.y-1.6f, transform.position.z);
			}
		}

		UpdateShadow ();
	}
	bool bIsEnter;

	public int m_iGiveUpTimes;
	int m_iJumpEndTimes;
	public bool m_bProcessGuide;
	public static int m_iGuideTimes;
	Vector3 _jumpUpPos;
	Vector3 _jumpDownPos;
	public int m_iGuideID;
	public Vector3 m_FrontPos;
	public bool m_bIsPerfectPassGoldLevel;
	float matchRunTime;
	/// <summary>
	/// Casts 0.5 units down and looks only at objects named "collider" whose parent has a BaseTile.
	/// Finding any such tile marks the ball as grounded. Per-tile effects run only when the tile
	/// differs from CurrentTile, so standing still on a tile triggers it once.
	/// </summary>
	public void RaycastHitTile()
	{
		RaycastHit[] hits = Physics.RaycastAll (transform.position, new Vector3 (0, -1, 0), 0.5f);
		bIsEnter = false;
		if (hits.Length > 0) {
			for (int i = 0; i < hits.Length; i++) {
				if (hits [i].transform.name == "collider") {
					BaseTile tile = hits [i].transform.parent.GetComponent<BaseTile> ();
					if(tile){
						bIsEnter = true;
						deathTime = 0;
					}
					//judge if enter collider tile
					if (tile && CurrentTile != tile) {
						tile.TriggerEnter (this);
						tile.HitEnter (hits [i].transform.GetComponent<Collider> ());
						if(GameController.m_gameControl)
							GameController.m_gameControl.setScoreValue();

						CurrentTile = tile;
						if (CurrentState == BallState.LevelUp) {
							Transform t = FindTrail();
							if (t) {
								t.gameObject.SetActive (false);
							}
						}
						// While level-up is allowed, each new Tile_LevelUp raises m_iGiveUpTimes.
						// The level-up fires once that count reaches m_iAllGiveUpTime. For
						// example, with a limit of 2, the first level-up tile is passed and the
						// second triggers.
						if (GameController.m_gameControl.m_ableLevelUp) {
							if(CurrentTile!= null && CurrentTile is Tile_LevelUp){
								
								m_iGiveUpTimes++;
							}
							if(GameController.m_gameControl.m_iAllGiveUpTime <= theBall.m_iGiveUpTimes)
								if (CurrentTile!= null && CurrentTile is Tile_LevelUp) {
									Tile_LevelUp tileLevelUp = CurrentTile as Tile_LevelUp;
									tileLevelUp.TriggerEffect ();
									tileLevelUp.handleLevelup ();
									UmengUtils.m_builder.SendMessageByID(GAEventType.LVUP_Success);
								}
						}
						//强制升级块
						if(CurrentTile!= null && CurrentTile is Tile_LevelUpForced){
							Tile_LevelUpForced tileLevelUpForced = CurrentTile as Tile_LevelUpForced;
							tileLevelUpForced.TriggerEffect ();
							tileLevelUpForced.handleLevelup ();
							UmengUtils.m_builder.SendMessageByID(GAEventType.LVUP_Success);
						}
						// Touching a tile during any jump phase except the rise counts as landing;
						// a ball that runs or jumps normally is left in its state. At the end of a
						// jump-to-point, the end direction is applied at most once per isJumptoPoint
						// arm.
						if (m_JumpProcess != JumpToPointProcessState.ToIntermediate && CurrentState != BallState.Move && CurrentState != BallState.JumpUp && CurrentState != BallState.JumpDown) {
							ChangeStateTo (BallState.Land);
							if (m_JumpProcess == JumpToPointProcessState.ToEnd) {
								Tile_JumpToPoint jumpToPointTile = CurrentTile as Tile_JumpToPoint;
								if (isJumptoPoint) {
									isJumptoPoint = false;
									m_JumpProcess = JumpToPointProcessState.HasEnd;
									RefreshRoleDirectionNewRotate (m_endDirection);
								}
							}
						}
						// Every newly entered tile becomes the controller's HandleTile and gets
						// its ball-trigger effect, whatever its type.
						GameController.m_gameControl.HandleTile = CurrentTile;
						CurrentTile.BallTriggerEffect ();
					}
				}
			}
		}
		// With no tile below, CurrentTile and HandleTile are cleared unless auto-move is on. A
		// running ball falls only after three consecutive misses with no collider within 0.2 units
		// along +x or -x. The side check uses world x whatever the heading.
		if (!bIsEnter) {

			if (GameLauncher._gameLancher.isAutoMove) {
				return;
			}
			CurrentTile = null;
			GameController.m_gameControl.HandleTile = null;
			if (CurrentState == BallState.Move) {
				if (!RayOtherDir (new Vector3 (1, 0, 0), 0.2f) && !RayOtherDir (new Vector3 (-1, 0, 0), 0.2f)) {
					deathTime++;
					if (deathTime > 2) {
						ChangeStateTo (BallState.Drop);
						deathTime = 0;
					}
				}
			}
		}
	}
		
	/// <summary>
	/// True if any object named "collider" lies within _size along _dir from the ball.
	/// </summary>
	bool RayOtherDir(Vector3 _dir,float _size){
		Ray _ray = new Ray (transform.position, _dir);

		RaycastHit[] hits = Physics.RaycastAll (transform.position, _dir,_size);
		if (hits.Length > 0) {
			for (int i = 0; i < hits.Length; i++) {
				if (hits [i].transform.name == "collider") {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Casts 3 units down against layer index 9 only. A miss leaves the previous jumpLandingTile in
	/// place.
	/// </summary>
	void RaycastHitJumpTile(){
		Ray ray=new	Ray (transform.position, new Vector3 (0, -1, 0));
		RaycastHit hit;  
		int layer_mask = 1 << 9;
		if (Physics.Raycast (ray, out hit,3.0f,layer_mask)) {
			jumpLandingTile = hit.transform.parent.GetComponent<BaseTile>();
		}
	}

	/// <summary>
	/// Like RefreshRoleDirection, but the rotation is applied even without a HandleTile. Afterwards
	/// m_endDirection reads FRONT.
	/// </summary>
	public void RefreshRoleDirectionNewRotate(TurnDirection _turnDir){
		lastMoveDir = roleMoveDir;
		roleMoveDir = _turnDir;
		currentFrontDir = _turnDir;
		BallRotationNewRotate ();
		m_endDirection = TurnDirection.FRONT;
	}

	/// <summary>
	/// FRONT, BACK, LEFT and RIGHT map to yaw 0, 180, -90 and 90. UP and DOWN map to pitch -90 and
	/// 90. The rotation is applied at once, and with a HandleTile and no pending correction the
	/// trail correction is also cleared.
	/// </summary>
	void BallRotationNewRotate(){
		_quaternion = Quaternion.Euler(new Vector3(0,0,0));
		switch (roleMoveDir) {
		case TurnDirection.FRONT:
			_quaternion = Quaternion.Euler(new Vector3(0,0,0));
			break;
		case TurnDirection.BACK:
			_quaternion = Quaternion.Euler(new Vector3(0,180,0));
			break;
		case TurnDirection.LEFT:
			_quaternion = Quaternion.Euler(new Vector3(0,-90,0));
			break;
		case TurnDirection.RIGHT:
			_quaternion = Quaternion.Euler(new Vector3(0,90,0));
			break;
		case TurnDirection.UP:
			_quaternion = Quaternion.Euler(new Vector3(-90,0,0));
			break;
		case TurnDirection.DOWN:
			_quaternion = Quaternion.Euler(new Vector3(90,0,0));
			break;
		}
		transform.rotation = _quaternion;
		if (GameController.m_gameControl.HandleTile != null) {
			//如果碰撞是0，表示角色方向改变了。
			if (correct == 0) {
				transform.rotation = _quaternion;
				temp = Vector3.zero;
				correct = 0;
				trailState = MoveTrailState.None;
			} else if (trailState == MoveTrailState.IsExceed) {
				transform.rotation = _quaternion;
			}
		}
	}
	/// <summary>
	/// Same mapping as BallRotationNewRotate. The rotation is applied only when HandleTile is set
	/// and either no correction is pending or the state is IsExceed. Otherwise _quaternion waits
	/// for UpdateExceedTurnDir to apply it when the correction runs out.
	/// </summary>
	void BallRotation(){
		_quaternion = Quaternion.Euler(new Vector3(0,0,0));
		switch (roleMoveDir) {
		case TurnDirection.FRONT:
			_quaternion = Quaternion.Euler(new Vector3(0,0,0));
			break;
		case TurnDirection.BACK:
			_quaternion = Quaternion.Euler(new Vector3(0,180,0));
			break;
		case TurnDirection.LEFT:
			_quaternion = Quaternion.Euler(new Vector3(0,-90,0));
			break;
		case TurnDirection.RIGHT:
			_quaternion = Quaternion.Euler(new Vector3(0,90,0));
			break;
		case TurnDirection.UP:
			_quaternion = Quaternion.Euler(new Vector3(-90,0,0));
			break;
		case TurnDirection.DOWN:
			_quaternion = Quaternion.Euler(new Vector3(90,0,0));
			break;
		}
		if(GameController.m_gameControl.HandleTile!= null)
			//如果碰撞是0，表示角色方向改变了。
			if(correct == 0)
			{
				transform.rotation = _quaternion;
				temp  = Vector3.zero;
				correct = 0;
				trailState =  MoveTrailState.None;
			}
			else if(trailState == MoveTrailState.IsExceed){
				transform.rotation = _quaternion;
			}
	}

	//计算角色跨越速度，防止跨越过大
	void calculateTempOffset(){

		// temp keeps its direction, and its length becomes the smaller of the remaining correction
		// and one frame's run distance, ROLE_SPEED·deltaTime.
		if (correct <= GameController.ROLE_SPEED * Time.deltaTime) {
			temp = temp.normalized * correct;
		} else {
			temp = temp.normalized * GameController.ROLE_SPEED * Time.deltaTime;
		}
	}

	/// <summary>
	/// Subtracts the length just applied from correct. When nothing remains, it applies the pending
	/// rotation and returns to the plain run with the offset cleared.
	/// </summary>
	void UpdateExceedTurnDir(){
		float dis = Vector3.Distance (Vector3.zero, temp);
		correct -= dis;

		if (correct <= 0) {
			dis = 0;
			correct = 0;
			transform.rotation = _quaternion;
			if (trailState == MoveTrailState.NoReached) {
				transform.rotation = _quaternion;
			}

			trailState = MoveTrailState.None;
			correctPos = Vector3.zero;
			temp = Vector3.zero;
		}
	}

	#region 跳跃
	public enum JumpType
	{
		Normal,
		Super
	}

	/// <summary>
	/// Starts a jump only if the ball is not already in JumpUp or JumpDown. Entering JumpUp clears
	/// the landing tile and installs UpdateJump.
	/// </summary>
	public void CallBeginJump(Vector3 beginPos, Vector3 endPos, Vector3 normalDir, float heightY, JumpType jType)
	{
		if (!IfJumping) {
			BeginJump (beginPos, endPos, normalDir, heightY, jType);
			ChangeStateTo (BallState.JumpUp);
		}
	}

	/// <summary>
	/// Acts only during a jump. It snaps the height and lands, which ends in Move.
	/// </summary>
	public void CallEndJump(float tileY)
	{
		if (IfJumpingDown || IfJumpingUp) {
			ResetPosY (tileY);
			if (CurrentState == BallState.JumpDown || CurrentState == BallState.JumpUp) {
				ChangeStateTo (BallState.Land);
			}
		}
	}
	
	/// <summary>
	/// The parabola is added to the ball's current height, jumpBeginY, not to beginPos.y. Progress
	/// is measured from beginPos along normalDir.
	/// </summary>
	private void BeginJump(Vector3 beginPos, Vector3 endPos, Vector3 normalDir, float heightY, JumpType jType)
	{
		jumpBeginY = transform.position.y;

		jumpBeginPos = beginPos;
		jumpEndPos = endPos;
		jumpDir = normalDir;
		jumpHeightY = heightY;

		jumpDistance = (beginPos - endPos).magnitude;

		jumpType = jType;
	}


	/// <summary>
	/// dis is the ball's offset from the start projected on jumpDir, so it is a distance only when
	/// jumpDir has unit length. Height is H − 4H/D²·(dis − D/2)², which is 0 at both ends and H at
	/// mid-run. Example: H 2, D 4, dis 1 gives 2 − 0.5·1 = 1.5. A zero D² is replaced by 0.0001.
	/// </summary>
	private float Jumping()
	{
		float dis = -Vector3.Dot(jumpBeginPos - BallPosition, jumpDir);
		float percent = dis / jumpDistance;

		// After UpdateJump has clamped the ball over the landing tile, it sinks at run speed until
		// it reaches the tile's m_resetY, then lands there.
		if (m_stopMoveFoward) {
			if(transform.position.y>jumpLandingTile.m_resetY){
				SetPositionY (transform.position.y-Time.deltaTime*GameController.ROLE_SPEED);
			} else {
				CallEndJump (jumpLandingTile.m_resetY);
			}
		}else{
			if (dis >= 0) 
			{
				float jumpDistanceSquared = Mathf.Pow (jumpDistance, 2);
				if (jumpDistanceSquared == 0) {
					jumpDistanceSquared = 0.0001f;
				}
				float heightY = jumpHeightY - 4 * jumpHeightY / jumpDistanceSquared * Mathf.Pow (dis -  jumpDistance / 2, 2);
				// Once the ball is within 1 unit above a known landing tile, it lands 0.9
				// (roleRadius + tileRadius) above the tile's position.
				if (jumpLandingTile != null && transform.position.y <= jumpLandingTile.transform.position.y + 1) {
					CallEndJump (jumpLandingTile.transform.position.y + roleRadius + tileRadius);
				} else {
					SetPositionY (jumpBeginY + heightY);
				}
			}
		}
		return percent;
	}

	private void SetPositionY(float posY)
	{
		Vector3 pos = transform.position;
		pos.y = posY;
		SetPosition (pos);
	}

	private void SetPosition(Vector3 pos)
	{
		transform.position = pos;
	}

	public void ResetPosY(float tileY)
	{
		// A tileY of exactly 1000 leaves the height unchanged.
		if (tileY != 1000) 
			SetPositionY (tileY);
	}
	#endregion

	#region 滑动操作
	/// <summary>
	/// Turn input is ignored during auto-move, outside Move, and without a current tile. It is also
	/// ignored in infinite mode while the guide count is below 9, unless debug is on.
	/// </summary>
	public void handleNormalTile(){
		if (GameLauncher._gameLancher.isAutoMove) {
			return;
		}
		if(CurrentState != BallState.Move)
			return;
		if ((GameController.m_gameControl.CurMode == GameMode.MODE_INFINITE) && m_iGuideTimes < 9 && !GameLauncher._gameLancher.isDebug) {
			return;
		}
        
		if (CurrentTile)
			executeTurnOperate ();
	}

	/// <summary>
	/// Taps alternate. When the heading matches the tile's front heading, the ball turns one step
	/// clockwise; otherwise it returns to the front heading. With front FRONT, the first tap gives
	/// RIGHT and the next gives FRONT again.
	/// </summary>
	public void executeTurnOperate(){
		Vector3 temp = transform.eulerAngles;
		lastMoveDir = roleMoveDir;
		if (roleMoveDir== currentFrontDir) {
			setNormalClickDir ();
		} else {
			roleMoveDir = currentFrontDir;
		}
		BallRotation ();
	}

	/// <summary>
	/// Steps clockwise: FRONT, RIGHT, BACK, LEFT, then back to FRONT. UP and DOWN are left
	/// unchanged.
	/// </summary>
	public void setNormalClickDir(){
		switch(roleMoveDir){
		case TurnDirection.FRONT:
			roleMoveDir = TurnDirection.RIGHT;
			break;
		case TurnDirection.RIGHT:
			roleMoveDir = TurnDirection.BACK;
			break;
		case TurnDirection.BACK:
			roleMoveDir = TurnDirection.LEFT;
			break;
		case TurnDirection.LEFT:
			roleMoveDir = TurnDirection.FRONT;
			break;
		default:
			break;
		}
	}
	#endregion

	#region 错误点
	/// <summary>
	/// Applies only to a running ball on a NormalTile. With no collect value left, the ball
	/// stumbles to death. Otherwise it calls SetCollect(-1), plays the error sound and stumble
	/// animation, and restarts the 0.3 second timer that switches back to running. Either way the
	/// tile plays its error effect.
	/// </summary>
	public void handleErrorTile()
	{
		if (GameLauncher._gameLancher.isAutoMove) {
			return;
		}
			if (CurrentState == BallState.Move && CurrentTile && (CurrentTile is NormalTile)) {

				SelectLevelDataModule selectLevelData = Singleton<DataModuleManager>.GetSingleton().GetDataModule<SelectLevelDataModule>(DataNames.SelectLevelDataModule);
				int collectValue = selectLevelData.GetLevelDataByCurId().GetCollect();
				if (collectValue <= 0) {
					ChangeStateTo (BallState.Stumbledeath);
				} else {
					selectLevelData.GetLevelDataByCurId().SetCollect(-1);
					MusicController.PlayAudio ("error");
					EventDispatcher.Instance.InvokeTrigger (EventNameList.ChangeAnimation, "Stumble");
					CancelInvoke ("changeTorunAni");
					Invoke ("changeTorunAni", 0.3f);
					PoolManager.instance.effectPool.DoSpawn ("Effect_DiamondDrop", new Vector3 (0, 0, 0),
						Quaternion.Euler (new Vector3 (0, 0, 0)), transform);

				}
				CurrentTile.TriggerErrorEffect ();
			}
	}

	/// <summary>
	/// Switches back to the run animation only if the ball is still in Move when the timer fires.
	/// </summary>
	void changeTorunAni(){
		CancelInvoke ("changeTorunAni");
		if (CurrentState != BallState.Move) {
			return;
		}
		EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeAnimation, "run");
	}
	#endregion

    /// <summary>
    /// Only logs the pause flag Unity passes in.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        Debug.Log(pause);
    }
}
