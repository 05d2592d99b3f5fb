/*
 * Drives the game camera: a screen shake that jitters the viewport rect, and a per-frame follow of
 * the ball whose behaviour is chosen by MoveType. Trigger tiles and deploy events reach it through
 * EventDispatcher handlers registered in Awake. These handlers copy speeds, offsets and a mode
 * into shared fields, which LateUpdate reads every frame. DoubleTrack and MoveSave are instead
 * driven by the TweenPosition and TweenRotation components. Init must run before the move handlers
 * use the helper transforms, so they call it lazily; it also reparents the camera and chains each
 * position-tween end to the next track segment. Idle mode parents the camera to the TargetRotation
 * pivot, which its own orbit tween turns.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraRole : MonoBehaviour
{
	public delegate void onUpdate ();

	onUpdate m_update;
	
	/// <summary>
	/// Remaining shake time in seconds; LateUpdate counts it down and, on reaching zero, restores
	/// it to 0.5 so the next shake lasts as long.
	/// </summary>
	float shakeTime;
	float frameTime;
	/// <summary>
	/// Static, so any code can start a shake by setting it true; LateUpdate clears it when the
	/// shake ends.
	/// </summary>
	public static bool isshakeCamera = false;
	
	/// <summary>
	/// Jitter rate and amplitude; Start replaces these initial values with 40 and 0.025, the same
	/// values LateUpdate restores after each shake.
	/// </summary>
	float fps = 20f;
	float shakeDelta = 0.005f;
	Camera cam;

	public Vector3 spawnPoint;

	/// <summary>
	/// Fetches the Camera component on first use, so callers can reach it before Start has run.
	/// </summary>
	public Camera Cam {
		get {
			if (cam == null) {
				cam = GetComponent<Camera> ();
			}
			return cam;
		}
	}

	void Start ()
	{
		cam = transform.GetComponent<Camera> ();
		shakeTime = 0.5f;
		fps = 40f;
		frameTime = 0.008f;
		shakeDelta = 0.025f;
	}

	#region New 9-3

	public Vector2 idleRange = new Vector2 (-90, 90);

    /// <summary>
    /// Copied from each trigger tile; in FixedBallNew it keeps the camera's own height and moves it
    /// only in X and Z.
    /// </summary>
    [SerializeField]
    bool ignoreY = false;

    [SerializeField]
    bool ignoreRotateXZ = false;

    Vector3 tempignoreRotateXZ;

	float idleDelay;

	Vector3 velocity;
	Vector3 startPos;
	bool canMove;
	bool isForceMove = false;

	/// <summary>
	/// Track segments from the last CameraForceMoveOpen tile; DoDoubleTrack reads segment data from
	/// this list while bounding the index with listTrackData.
	/// </summary>
	List<Trigger_MoveCameraTrackData> listTrackCurve;

    float yVelocity;

	/// <summary>
	/// Per-mode tuning copied from trigger or deploy data. moveSpeed is units per second for
	/// MoveTowards; rotateSpeed is a SmoothDampAngle smooth time in Follow and a per-second Lerp
	/// factor in the other modes.
	/// </summary>
	float moveSpeed = 1f;
	float rotateSpeed = 1f;
	float idleDuration = 1f;
	float smooth = 0.3f;
	float distance = 5f;
	RaycastHit hit = new RaycastHit ();

	/// <summary>
	/// Camera offset from the ball for most modes; in Fixed it becomes a local position once the
	/// ball's position is added.
	/// </summary>
	public Vector3 targetPos;
	/// <summary>
	/// Look target offset from the ball, except in Fixed, where it holds Euler angles.
	/// </summary>
	public Vector3 lookAtPos;
	public Trigger_MoveCameraType MoveType = Trigger_MoveCameraType.Idle;

	int followframe;
	TriggerMoveCamera currMoveCameraTile;
	TriggerMoveCamera spawnMoveCameraTile;

	/// <summary>
	/// Time.time before which FixedBall mode does nothing, leaving the intro animation in control;
	/// SkipAnimation sets it to 0.
	/// </summary>
	float fixedBallDtime;
	/// <summary>
	/// Target of DoDropDie: X from savePoint, height from savePosition.y, rotation saveRotation,
	/// over the two durations; spawn points and CameraMoveSaveEnd reset them to defaults.
	/// </summary>
	Vector3 savePosition;
	Vector3 saveRotation;
	Vector3 savePoint;
	float savePosTime = 2f;
	float saveRotTime = 2f;

	bool isInit;
	/// <summary>
	/// Set by the first spawn-point trigger after a reset, so later spawn-point tiles do not place
	/// the camera again; GAME_RESET clears it.
	/// </summary>
	public bool isOverSpawnPoint;

	#region 双轨迹移动

	/// <summary>
	/// Pivot for Idle orbiting: SetIdle parents the camera to it, and its own TweenRotation turns
	/// it.
	/// </summary>
	public Transform TargetRotation;
    float m_IdleRotateAngle = 0;
	/// <summary>
	/// Look-at helper parented to the ball; Follow eases its local position toward lookAtPos and
	/// aims the camera at it.
	/// </summary>
	Transform tempObj;
	
	/// <summary>
	/// Child of fixedTempBallObj, which LateUpdate moves onto the ball every frame, so its world
	/// position is carried along with the ball.
	/// </summary>
	Transform fixedBallObj;

    Transform fixedTempBallObj;

	/// <summary>
	/// Reparented to the current trigger tile, so track positions given in tile space can be read
	/// back in world space.
	/// </summary>
	Transform doubleTrackPoint;
	TweenPosition tweenPos;
	TweenRotation tweenRota;


    List<Trigger_MoveCameraTrackData> listTrackData;

	/// <summary>
	/// Index of the next DoubleTrack segment; each DoDoubleTrack call uses it and then increments
	/// it.
	/// </summary>
	int trackIndex = 0;

	/// <summary>
	/// Runs its setup once, guarded by isInit, and needs Ball.theBall to exist because the helpers
	/// are parented to the ball and to its parent. It moves the camera up to its grandparent and
	/// puts TargetRotation under that same parent, so the camera and the pivot are siblings.
	/// </summary>
	public void Init ()
	{
		if (!isInit) {
			m_animator =  GetComponent<Animator>();
			m_animator.enabled = !GameLauncher.isInitAnimation;
			blurMovie =  GetComponent<CameraMask>();
			blurBehind =  GetComponent<BlurBehind>();
			isInit = true;
			tempObj = new GameObject().transform;
			tempObj.parent = Ball.theBall.transform;

            fixedTempBallObj = new GameObject().transform;
            fixedTempBallObj.parent = Ball.theBall.transform.parent;
            fixedTempBallObj.name = "fixedTempBallObj";

			fixedBallObj = new GameObject().transform;
            fixedBallObj.parent = fixedTempBallObj;
            fixedBallObj.name= "fixedBallObj";

			doubleTrackPoint = new GameObject().transform;
			transform.parent = transform.parent.parent;
			TargetRotation.parent = transform.parent;
			ResetCamera ();
			tweenPos = GetComponent<TweenPosition> ();
			tweenRota = GetComponent<TweenRotation> ();
			// Each finished position tween starts the next track segment, which chains the
			// DoubleTrack moves. DoDropDie reuses this tween, so its end also calls DoDoubleTrack,
			// which then returns (MoveSave).
			tweenPos.onFinished.Add (new EventDelegate (delegate {
				
				DoDoubleTrack ();
			}));

        }

	}

	void LateUpdate ()
	{
        // Keeps the FixedBallNew carrier on the ball before any mode logic reads it this frame.
        if (Ball.theBall != null)
        {
            fixedTempBallObj.position = Ball.theBall.transform.position;
        }
	
		// For shakeTime seconds, every 1/fps seconds (0.025 s at fps 40), the viewport origin
		// shifts by a random amount in [-shakeDelta, shakeDelta] on each axis, up to 2.5% of the
		// screen. When time runs out, the rect and all shake settings are restored.
		if (isshakeCamera) {
			if (shakeTime > 0) {
				shakeTime -= Time.deltaTime;
				if (shakeTime <= 0) {
					cam.rect = new Rect (0, 0, 1, 1);
					isshakeCamera = false;
					shakeTime = 0.5f;
					fps = 40f;
					frameTime = 0.008f;
					shakeDelta = 0.025f;
				} else {
					frameTime += Time.deltaTime;
					if (frameTime > 1.0 / fps) {
						frameTime = 0;
						cam.rect = new Rect (shakeDelta * (-1 + 2 * Random.value), shakeDelta * (-1 + 2 * Random.value), 1, 1);
					}
				}
			}
		}

        // Mode logic runs only in the new camera mode, and only while the ball exists and is not
        // in DropDie, so it does not fight DoDropDie's tweens.
        if (GameLauncher._gameLancher.isNewCamerMode)
        {
            if (Ball.theBall != null && Ball.theBall.CurrentState != BallState.DropDie)
            {
                if (MoveType == Trigger_MoveCameraType.Follow)
                {
                    // Smooths the camera's yaw toward the ball's, then places the camera
                    // targetPos.z along that yaw from the ball and adds targetPos.x and y
                    // unrotated. For example, yaw 90 with targetPos (0,3,-5) gives ball +
                    // (-5,3,0).
                    float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, Ball.theBall.transform.eulerAngles.y, ref yVelocity, rotateSpeed);

					Vector3 tempTarpos = Ball.theBall.transform.position;
                    tempTarpos += Quaternion.Euler(0, yAngle, 0) * new Vector3(0, 0, targetPos.z);

                    // While the ball jumps to a point, the camera catches up at a fixed 20 units
                    // per second instead of moveSpeed.
                    if (Ball.theBall.CurrentState == BallState.JumpToPoint)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, tempTarpos + new Vector3(targetPos.x, targetPos.y, 0), 20 * Time.deltaTime);
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, tempTarpos + new Vector3(targetPos.x, targetPos.y, 0), moveSpeed * Time.deltaTime);
                    }
                    // The look target eases toward lookAtPos by a factor of 5 × deltaTime per
                    // frame, and the camera is aimed at it directly, with no rotation smoothing.
                    tempObj.localPosition = Vector3.Lerp(tempObj.localPosition, lookAtPos, 5 * Time.deltaTime);

                    Quaternion targetRotation = Quaternion.LookRotation(tempObj.position - transform.position);
                    transform.rotation = targetRotation;
                }
                else if (MoveType == Trigger_MoveCameraType.Fixed)
                {
                    // Fixed works in local space; the Fixed branch of CameraForceMoveOpen has
                    // already added the ball's position to targetPos. lookAtPos is used here as
                    // Euler angles, not as a point.
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, moveSpeed * Time.deltaTime);
                    Quaternion target = Quaternion.Euler(lookAtPos);
                    transform.localRotation = Quaternion.Lerp(transform.localRotation, target, rotateSpeed * Time.deltaTime);
                }
                else if (MoveType == Trigger_MoveCameraType.FixedBall && Time.time > fixedBallDtime)
                {
                    // Once fixedBallDtime has passed, this turns off the intro animator and widens
                    // the field of view by 10 degrees per second, clamped at 70. It then moves
                    // toward ball + targetPos and eases the rotation toward ball + lookAtPos.
                    if (m_animator.enabled)
                    {
                        m_animator.enabled = false;
                    }
                    if (cam.fieldOfView < 70)
                    {
                        cam.fieldOfView += Time.deltaTime * 10;
                        if (cam.fieldOfView > 70)
                        {
                            cam.fieldOfView = 70;
                        }

                    }
                    transform.position = Vector3.MoveTowards(transform.position, Ball.theBall.transform.position + targetPos, moveSpeed * Time.deltaTime);
                    Quaternion targetRotation = Quaternion.LookRotation(Ball.theBall.transform.position + lookAtPos - transform.position);
                    transform.rotation = Quaternion.Lerp(transform.rotation,
                                      targetRotation,
                                      rotateSpeed * Time.deltaTime);

                }
                else if (MoveType == Trigger_MoveCameraType.FixedBallNew)
                {
                    // The rotation eases toward the look target while the position copies
                    // fixedBallObj. MoveTowards pulls that object to ball + targetPos on top of
                    // the motion its parent already carries.
                    Vector3 vDir = Ball.theBall.transform.position + lookAtPos - transform.position;
                    Quaternion targetRotation = Quaternion.LookRotation(vDir);
                    
                    transform.rotation = Quaternion.Lerp(transform.rotation,
                                        targetRotation,
                                        rotateSpeed * Time.deltaTime);

                    fixedBallObj.position = Vector3.MoveTowards(fixedBallObj.position, Ball.theBall.transform.position + targetPos, moveSpeed * Time.deltaTime);
                    
                    if (ignoreY)
                    {
                        transform.position = new Vector3(fixedBallObj.position.x, transform.position.y, fixedBallObj.position.z);
                    }
                    else
                    {
                        transform.position = fixedBallObj.position;
                    }
                }
                else if (MoveType == Trigger_MoveCameraType.Idle)
                {
                    // Position comes from the orbiting TargetRotation parent, so here the camera
                    // only turns to face ball + lookAtPos; DoubleTrack and MoveSave are left
                    // entirely to the tweens.
                    Quaternion targetRotation = Quaternion.LookRotation(Ball.theBall.transform.position + lookAtPos - transform.position);
                    transform.rotation = targetRotation;
                }
                else if (MoveType == Trigger_MoveCameraType.DoubleTrack)
                {
                }
                else if (MoveType == Trigger_MoveCameraType.MoveSave)
                {

                }
            }
        }
	}

    /// <summary>
    /// Intro camera animator; Init enables it only when GameLauncher.isInitAnimation is false, and
    /// FixedBall and SkipAnimation turn it off.
    /// </summary>
    public Animator m_animator; 

	#endregion
	#endregion

	#region OLD 4-26

    private int m_iCurAniType;
	/// <summary>
	/// Every listener added here is removed again in OnDestroy, with the same event names and
	/// handlers.
	/// </summary>
	void Awake ()
	{
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.CameraForceMoveOpen, CameraForceMoveOpen);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.SwtichGameState, SwtichGameState);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.CameraMainStart, EventCameraMainStart);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.CameraMoveSave, CameraMoveSave);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.CameraMoveSaveEnd, CameraMoveSaveEnd);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.DeployCamera, DeployCamera); 
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.ForceDeployCamera, ForceDeployCamera); 
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.Camera_BlurMovie, Camera_BlurMovie); 
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.SkipAnimation, SkipAnimation); 
    }

	void OnDestroy ()
	{
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.CameraForceMoveOpen, CameraForceMoveOpen);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.SwtichGameState, SwtichGameState);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.CameraMainStart, EventCameraMainStart);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.CameraMoveSave, CameraMoveSave);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.CameraMoveSaveEnd, CameraMoveSaveEnd);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.DeployCamera, DeployCamera); 
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.ForceDeployCamera, ForceDeployCamera); 
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.Camera_BlurMovie, Camera_BlurMovie); 
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.SkipAnimation, SkipAnimation); 

	}

    /// <summary>
    /// Stops the intro animation and snaps the camera to the GameController preset pose. Clearing
    /// fixedBallDtime lets FixedBall tracking start on the next frame.
    /// </summary>
    void SkipAnimation(object mValue)
    {
        m_animator.enabled = false;
        transform.localPosition = GameController.CAMERA_NEWPOSITION;
        transform.localEulerAngles = GameController.CAMERA_ROTAIION;
        fixedBallDtime = 0;
    }

	public CameraMask blurMovie;
	public GameObject picQuad;
	BlurBehind blurBehind;

	/// <summary>
	/// mData must be a boxed bool. Passing true also enables blurBehind, but false leaves
	/// blurBehind as it is; picQuad is shown only while blur is off.
	/// </summary>
	void Camera_BlurMovie (object mData)
	{
		var isBlur = (bool)mData;
		if (!blurMovie.enabled) {
			blurMovie.enabled = true;
		}

		if (isBlur) {
				
			blurBehind.enabled = true;
		}

		blurMovie.SetBool (isBlur);
		picQuad.SetActive (!isBlur);


	}

	/// <summary>
	/// Stores the tile's save settings for a later DoDropDie; the tile's world position becomes
	/// savePoint.
	/// </summary>
	void CameraMoveSave (object mData)
	{
		TriggerMoveCamera moveCameraTile = mData as TriggerMoveCamera;
		savePoint = moveCameraTile.transform.position;
		savePosTime = moveCameraTile.data.savePosTime;
		savePosition = moveCameraTile.data.savePosition;
		saveRotTime = moveCameraTile.data.saveRotTime;
		saveRotation = moveCameraTile.data.saveRotation;

	}

	public void LevelUpEffect ()
	{
		var effectLevelUp = transform.Find ("LevelUp");
		if (effectLevelUp) {
			effectLevelUp.gameObject.SetActive (true); 
		}
	}


    /// <summary>
    /// Plays effect iType after fDeltaTime seconds via Invoke. Only one type is stored, so a second
    /// call before the first fires makes both pending invocations play the later type.
    /// </summary>
    public void EffectCamera(int iType, float fDeltaTime)
    {
        m_iCurAniType = iType;
        Invoke("BeginCameraEffect", fDeltaTime);
        
    }

    // The perfect pass of a gold level (Type_ZJ) plays effect 4 at once.
    public void EffectCamera(EffectType type)
    {
        EffectCamera(4, 0f);
    }

    void BeginCameraEffectMap()
    {
        GameController.m_gameControl.setGameLevelUpData();
        RevertMap.UnLoadLevelUp();
    }

    /// <summary>
    /// Spawns the chosen effect 6.5 units in front of the camera, as its child; type 1 also starts
    /// a scene change and plays that scene's music. Any other value does nothing.
    /// </summary>
    void BeginCameraEffect()
    {
        switch (m_iCurAniType)
        {
            case 1:
                {
                    GameController.m_gameControl.beginChangeScene();
                    PoolManager.instance.effectPool.DoSpawn("Effect_LevelUp", new Vector3(0, 0, 6.5f), Quaternion.Euler(new Vector3(0, 0, 0)), transform);
                    MusicController.PlayMusic(GameController.m_gameControl.ChangeColor.GetScentMusic());
                }
                break;
            case 2:
                {
					PoolManager.instance.effectPool.DoSpawn("Effect_EnterGoldLevel", new Vector3(0, 0, 6.5f), Quaternion.Euler(new Vector3(0, 0, 0)), transform);
                }
                break;
            case 3:
                {
					PoolManager.instance.effectPool.DoSpawn("Effect_OutGoldLevel", new Vector3(0, 0, 6.5f), Quaternion.Euler(new Vector3(0, 0, 0)), transform);
                    
                }
                break;
            case 4:
                {
					PoolManager.instance.effectPool.DoSpawn("Effect_PerfectGoldLevel", new Vector3(0, 0, 6.5f), Quaternion.Euler(new Vector3(0, 0, 0)), transform);
                }
                break;

        }
    }

	/// <summary>
	/// Restores the default drop target: spawn point X, height 5, pitch 5 degrees and 2-second
	/// tweens, the same values a spawn-point trigger sets.
	/// </summary>
	void CameraMoveSaveEnd (object mData)
	{
		savePoint = spawnPoint;
		savePosTime = 2;
		savePosition = new Vector3 (0, 5, 0); 
		saveRotTime = 2;
		saveRotation = new Vector3 (5, 0, 0);
	}

	/// <summary>
	/// Switching to MoveSave stops LateUpdate from moving the camera and makes the position tween's
	/// finish callback return early.
	/// </summary>
	public void DoDropDie ()
	{
        MoveType = Trigger_MoveCameraType.MoveSave;
		float xangle = transform.localEulerAngles.x;
		float yangle = transform.localEulerAngles.y;
		float zangle = transform.localEulerAngles.z;
		// localEulerAngles lies in [0, 360); folding values above 180 into negatives keeps the
		// tween on the short path. For example, 350 becomes -10, so easing to 5 turns 15 degrees
		// rather than 345.
		if (transform.localEulerAngles.x > 180) {
			xangle = transform.localEulerAngles.x - 360f;
		}
		if (transform.localEulerAngles.y > 180) {
			yangle = transform.localEulerAngles.y - 360f;
		}
		if (transform.localEulerAngles.z > 180) {
			zangle = transform.localEulerAngles.z - 360f;
		}
		tweenPos.from = transform.position;
		// Only X and height change; depth stays where the camera already is.
		tweenPos.to = new Vector3 (savePoint.x, savePosition.y, transform.position.z);
		tweenPos.duration = savePosTime;
		tweenRota.from = new Vector3 (xangle, yangle, zangle);
		tweenRota.to = saveRotation;
		tweenRota.duration = saveRotTime;
		tweenPos.ResetToBeginning ();
		tweenPos.Play (true);
		 
		tweenRota.ResetToBeginning ();
		tweenRota.Play (true);
	}

	/// <summary>
	/// Leaving Idle, the camera becomes Fixed and targetPos gets the ball's position added. The
	/// camera also moves up one parent level, which takes it off the TargetRotation pivot after
	/// SetIdle. Either way, the game state switches to GAME after idleDelay seconds.
	/// </summary>
	void EventCameraMainStart (object mData)
	{
		if (MoveType == Trigger_MoveCameraType.Idle) {
			MoveType = Trigger_MoveCameraType.Fixed;
			targetPos += Ball.theBall.transform.position;
			transform.parent = transform.parent.parent;
		}
		Invoke ("GameStart", idleDelay);
	}

	void GameStart ()
	{
		EventDispatcher.Instance.InvokeTrigger (EventNameList.SwtichGameState, GameState.GAME);
	}

	public TriggerMoveCamera SpawnMoveCameraTile {
		get{ return spawnMoveCameraTile; }
	}

	/// <summary>
	/// eventdata must be a TriggerMoveCamera. The tile's speeds, offsets, mode and flags replace
	/// the shared fields, spawn setup runs once, and the new mode is then prepared.
	/// </summary>
	void CameraForceMoveOpen (object eventdata)
	{
		if (tempObj == null) {
			Init ();
		}

        // Leaving DoubleTrack stops the tweens and puts tempObj on the camera's forward axis at
        // its current distance, so a following look-at starts from what the camera already faces.
        if (MoveType == Trigger_MoveCameraType.DoubleTrack)
        {
            tweenPos.enabled = false;
            tweenRota.enabled = false;
            followframe = Mathf.RoundToInt(1 / Time.deltaTime);
			tempObj.position = transform.position + transform.forward * (Vector3.Distance (transform.position, tempObj.position));
        }

        currMoveCameraTile = (TriggerMoveCamera)eventdata;

        moveSpeed = currMoveCameraTile.readedData.moveSpeed;
        rotateSpeed = currMoveCameraTile.readedData.rotateSpeed;
        idleDuration = currMoveCameraTile.readedData.idleDuration;
        idleDelay = currMoveCameraTile.readedData.idleDelay;
		listTrackCurve=currMoveCameraTile.data.TrackData;
        targetPos = currMoveCameraTile.readedData.toPos;
        lookAtPos = currMoveCameraTile.readedData.lookAtPos;
        MoveType = currMoveCameraTile.data.moveType;

        ignoreY = currMoveCameraTile.data.ignoreY;
        ignoreRotateXZ = currMoveCameraTile.data.ignoreRotateXZ;

        Ball.theBall.CameraFollowTransform.localPosition = targetPos;
		if (currMoveCameraTile.data.isSpawnPoint) {
			spawnMoveCameraTile = (TriggerMoveCamera)eventdata;
		}
		// The first spawn-point tile since GAME_RESET places the camera. Without the intro played
		// and outside debug, the camera takes the preset pose, and FixedBall waits until 5 seconds
		// before the Cam clip ends (a 12 s clip gives 7 s). Otherwise the camera goes straight to
		// ball + targetPos, facing ball + lookAtPos.
		if (currMoveCameraTile.data.isSpawnPoint & !isOverSpawnPoint) {
			isOverSpawnPoint = true; 

            if (!Ball.isPlayInitAnimation && !GameLauncher._gameLancher.isDebug)
            {
                fixedBallDtime = Time.time + m_animator.GetAnimationClip("Cam").length - 5;
                transform.position = GameController.CAMERA_NEWPOSITION;
                transform.localRotation = Quaternion.Euler(GameController.CAMERA_ROTAIION);
                Ball.isPlayInitAnimation = true;
				
				fixedBallObj.position = transform.position;
				fixedBallObj.rotation = transform.localRotation;
            }
            else
            {
                transform.position = Ball.theBall.transform.position + targetPos;
                Quaternion targetRotation = Quaternion.LookRotation(Ball.theBall.transform.position + lookAtPos - transform.position);
                transform.localRotation = targetRotation;

				fixedBallObj.position = targetPos;
				fixedBallObj.rotation =  Quaternion.LookRotation(lookAtPos - fixedBallObj.position);
            }

            tempObj.localPosition = lookAtPos;
            spawnPoint = currMoveCameraTile.transform.position;

            // Resets the drop target to the spawn-point defaults.
            savePoint = spawnPoint;
            savePosTime = 2;
            savePosition = new Vector3(0, 5, 0);
            saveRotTime = 2;
            saveRotation = new Vector3(5, 0, 0);
		}

        // Restarts the pivot's orbit tween with idleDuration and zeroes its angles; SetIdle then
        // moves the pivot to the ball and parents the camera to it.
        if (MoveType == Trigger_MoveCameraType.Idle)
        {
            TweenRotation orbitTween = TargetRotation.GetComponent<TweenRotation>();
            orbitTween.duration = idleDuration;
            orbitTween.ResetToBeginning();
            orbitTween.Play(true);
            TargetRotation.localEulerAngles = Vector3.zero;
            SetIdle();
        }
        else if (MoveType == Trigger_MoveCameraType.Fixed)
        {
                // Fixed mode expects a position offset relative to the ball's position at trigger
                // time; lookAtPos stays as Euler angles.
                targetPos += Ball.theBall.transform.position;
        }
        else if (MoveType == Trigger_MoveCameraType.DoubleTrack)
        {
            // Restarts the track from its first segment.
            listTrackData = currMoveCameraTile.data.TrackData;
            trackIndex = 0;
            DoDoubleTrack();
        }
        else if (MoveType == Trigger_MoveCameraType.FixedBallNew)
        {
            // Starts the FixedBallNew carrier at the camera, so the switch does not jump.
            fixedBallObj.position = transform.position;
            tempignoreRotateXZ = Ball.theBall.transform.position + lookAtPos - transform.position;
        }
    }

	/// <summary>
	/// Applies the deploy data through DoDeployCamera and lets LateUpdate move the camera there
	/// over time.
	/// </summary>
	public void DeployCamera (object mEventObject)
	{
		DoDeployCamera ((DeployCameraData)mEventObject);
	}

	/// <summary>
	/// Like DeployCamera, but for FixedBall and Fixed the camera snaps to the new pose at once. In
	/// Fixed, targetPos is used as a local position with no ball offset, and lookAtPos as Euler
	/// angles.
	/// </summary>
	public void ForceDeployCamera (object mEventObject)
	{
		DoDeployCamera ((DeployCameraData)mEventObject);
        if (MoveType == Trigger_MoveCameraType.FixedBall)
        {
            transform.position = Ball.theBall.transform.position + targetPos;
            Quaternion targetRotation = Quaternion.LookRotation(Ball.theBall.transform.position + lookAtPos - transform.position);
            transform.rotation = targetRotation;
        }
		if (MoveType == Trigger_MoveCameraType.Fixed) {
			transform.localPosition = targetPos;
			transform.localRotation = Quaternion.Euler (lookAtPos);
		}
    } 

	/// <summary>
	/// Stops the tweens when leaving DoubleTrack or FixedBall, copies the data's values into the
	/// shared fields, and restarts Idle or DoubleTrack. DoubleTrack replays the track list from the
	/// last trigger tile, because the deploy data carries none.
	/// </summary>
	public void DoDeployCamera (DeployCameraData mData)
	{
		if (tempObj == null) {
			Init ();
		}

        if (MoveType == Trigger_MoveCameraType.DoubleTrack || MoveType == Trigger_MoveCameraType.FixedBall)
        {
            tweenPos.enabled = false;
            tweenRota.enabled = false;
            followframe = Mathf.RoundToInt(1 / Time.deltaTime);
			tempObj.position = transform.position + transform.forward * (Vector3.Distance (transform.position, tempObj.position));
        }
        
        moveSpeed = mData.moveData.moveSpeed;
        rotateSpeed = mData.moveData.rotateSpeed;
        idleDuration = mData.moveData.idleDuration;
        idleDelay = mData.moveData.idleDelay;
        targetPos = mData.moveData.toPos;
        lookAtPos = mData.moveData.lookAtPos;
        MoveType = mData.moveType;
        Ball.theBall.CameraFollowTransform.localPosition = targetPos;
        if (MoveType == Trigger_MoveCameraType.Idle)
        {
            TweenRotation orbitTween = TargetRotation.GetComponent<TweenRotation>();
            orbitTween.duration = idleDuration;
            orbitTween.ResetToBeginning();
            orbitTween.Play(true);
            TargetRotation.localEulerAngles = Vector3.zero;
            SetIdle();
        }
        else if (MoveType == Trigger_MoveCameraType.Fixed)
        {
        }
        else if (MoveType == Trigger_MoveCameraType.DoubleTrack)
        {
            trackIndex = 0;
			DoDoubleTrack();
        }
    }

    /// <summary>
    /// Starts the segment at trackIndex and advances the index. It returns once all segments are
    /// used, when no track list has been set, or outside DoubleTrack (the drop tween's end).
    /// </summary>
    private void DoDoubleTrack()
    {
        if (listTrackData == null || trackIndex >= listTrackData.Count || MoveType != Trigger_MoveCameraType.DoubleTrack)
            return;

        float xangle = transform.localEulerAngles.x;
        float yangle = transform.localEulerAngles.y;
        float zangle = transform.localEulerAngles.z;
        if (transform.localEulerAngles.x > 180)
        {
            xangle = transform.localEulerAngles.x - 360f;
        }
        if (transform.localEulerAngles.y > 180)
        {
            yangle = transform.localEulerAngles.y - 360f;
        }
        if (transform.localEulerAngles.z > 180)
        {
            zangle = transform.localEulerAngles.z - 360f;
        }
        if (doubleTrackPoint == null)
        {
            Init();
        }

		//build track curve
		doubleTrackPoint.parent=currMoveCameraTile.transform;

        // With coverPos, the segment starts at posFrom in the tile's space; otherwise it starts at
        // the camera's current local position. posTo is always read in the tile's space.
        if (listTrackCurve[trackIndex].coverPos)
        {
			doubleTrackPoint.localPosition=listTrackCurve[trackIndex].posFrom;
            tweenPos.from = doubleTrackPoint.position;
        }
        else
        {
            tweenPos.from = transform.localPosition;
        }
		doubleTrackPoint.localPosition=listTrackCurve[trackIndex].posTo;
        tweenPos.to = doubleTrackPoint.position;
        tweenPos.duration = listTrackCurve[trackIndex].duration;
        tweenPos.animationCurve = listTrackCurve[trackIndex].posCurve;
        tweenPos.ResetToBeginning();
        tweenPos.Play(true);
        // With coverRotate, the start angles are rotateFrom; otherwise they are the current
        // angles, folded into (-180, 180] as in DoDropDie.
        if (listTrackCurve[trackIndex].coverRotate)
        {
            tweenRota.from = listTrackCurve[trackIndex].rotateFrom;
        }
        else
        {
            tweenRota.from = new Vector3(xangle, yangle, zangle);
        }
        tweenRota.to = listTrackCurve[trackIndex].rotateTo;
        tweenRota.duration = listTrackCurve[trackIndex].duration;
        tweenRota.animationCurve = listTrackCurve[trackIndex].rotateCurve;
        tweenRota.ResetToBeginning();
        tweenRota.Play(true);
        // The index advances after the tweens start, so the position tween's finish callback
        // starts the following segment.
        trackIndex++;
    }

	/// <summary>
	/// Only GAME_RESET has an effect: it clears isOverSpawnPoint so the next spawn-point trigger
	/// places the camera again.
	/// </summary>
	void SwtichGameState (object eventdata)
	{
		GameState value = (GameState)(int)eventdata;
		switch (value) {
		case GameState.GAME_RESET:
			isOverSpawnPoint = false;
			break;
		case GameState.GAME:
			break;
		}
	}

	public void ResetCamera ()
	{
	}

	/// <summary>
	/// The pivot is placed at the ball's current position and does not follow it afterwards; the
	/// camera keeps its world pose as it becomes the pivot's child.
	/// </summary>
	void SetIdle ()
	{
		m_IdleRotateAngle = 0; 

		TargetRotation.position = Ball.theBall.transform.position;
		transform.parent = TargetRotation;
	}
	#endregion
}
