/*
 * Camera controller that runs in Update. It plays a viewport shake with its own static flag or,
 * when no shake is active, moves toward the pose from the latest CameraForceMoveOpen trigger.
 * Shake takes priority, so the camera does not move while shaking; ResetCamera snaps it back to a
 * stored preset and stops the movement.
 */
using UnityEngine;

public class CameraShake1 : MonoBehaviour
{
	float shakeTime;
	float frameTime;
	public static bool isshakeCamera = false;

	float fps = 20f;
	float shakeDelta = 0.005f;
	public Camera cam;



	#region New 9-3
	Vector3 velocity;
	Vector3 startPos;
	bool canMove;
	float speed = 1;
	bool isForceMove=false;
	Vector3 targetPos;
	Vector3 lookAtPos;
	Trigger_MoveCameraType MoveType;
	#endregion
	#region OLD 4-26

	RaycastHit hit = new RaycastHit ();

	void Awake ()
	{
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.CameraForceMoveOpen, CameraForceMoveOpen);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.SwtichGameState, SwtichGameState);
	}

	void OnDestroy ()
	{
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.CameraForceMoveOpen, CameraForceMoveOpen);
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.SwtichGameState, SwtichGameState);
	}

	void Start ()
	{
		cam = transform.GetComponent<Camera> ();
		shakeTime = 0.5f;
		fps = 40f;
		frameTime = 0.008f;
		shakeDelta = 0.025f; 
	}

	void Update ()
	{  

		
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
				} else if (isForceMove && Ball.theBall!=null) {  
						// Follow closes a fraction speed × 0.5 × deltaTime of the gap to the
						// ball's CameraFollowTransform each frame, for example 2% with speed 2 at
						// 0.02 s. The other modes move the local position at speed units per
						// second.
						if (MoveType == Trigger_MoveCameraType.Follow) {
							transform.position = Vector3.Lerp (transform.position, Ball.theBall.CameraFollowTransform.position, speed * 0.5f * Time.deltaTime);
						} else {
							if (transform.localPosition != targetPos) {
								transform.localPosition = Vector3.MoveTowards (transform.localPosition, targetPos, speed * Time.deltaTime);
							}
						}
				// In every mode, the rotation turns toward ball + lookAtPos while force move is
				// on.
				Quaternion targetRotation = Quaternion.LookRotation (Ball.theBall.transform.position + lookAtPos - transform.position);
				transform.localRotation = Quaternion.Slerp (transform.rotation, targetRotation, speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// eventdata must be a TriggerMoveCamera; force move stays on until ResetCamera clears it.
	/// </summary>
	void CameraForceMoveOpen (object eventdata)
	{
		TriggerMoveCamera moveCameraTile = (TriggerMoveCamera)eventdata;
		isForceMove=true;
		speed=moveCameraTile.readedData.moveSpeed;
		targetPos=moveCameraTile.readedData.toPos;
		lookAtPos=moveCameraTile.readedData.lookAtPos;
		MoveType=moveCameraTile.data.moveType;
		Ball.theBall.CameraFollowTransform.localPosition = targetPos;
	}
	void SwtichGameState(object eventdata){
		GameState value = (GameState)(int)eventdata;
		switch (value) {
		case GameState.GAME_RESET:
			break;
		case GameState.GAME:
			break;
		}
	}

	
	/// <summary>
	/// Does nothing without the ball. Otherwise it stops force move and snaps to the preset for
	/// GameController.CAMERA_MODEINDEX, or to a default MoveCameraData when the table has no entry.
	/// </summary>
	public void ResetCamera ()
	{
		if (Ball.theBall != null) { 
		isForceMove=false;
		MoveCameraData moveData;
		moveData = new MoveCameraData ();

		if (GameDataModule.m_ListMoveCameraData.ContainsKey(GameController.CAMERA_MODEINDEX)) {
			
			moveData = GameDataModule.m_ListMoveCameraData[GameController.CAMERA_MODEINDEX];
		} 
				transform.localPosition =moveData.toPos;
				lookAtPos = moveData.lookAtPos;
				speed=moveData.moveSpeed;
				Quaternion targetRotation = Quaternion.LookRotation (Ball.theBall.transform.position + lookAtPos - transform.position);
				transform.localRotation = targetRotation;
		}
	}

	#endregion
}
