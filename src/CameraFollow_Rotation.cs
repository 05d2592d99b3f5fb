/*
 * When the ball enters, this raises ChangeCameraFollowType with Camera_PosRotFollow, so the camera
 * follows both position and rotation.
 */
using UnityEngine;

/// <summary>
/// 位置角度自动跟踪镜头运动
/// </summary>
public class CameraFollow_Rotation : BaseTriggerBox
{
	public override void Initialize() {
		base.Initialize ();
	}

	public override void TriggerEnter(Ball ball)
	{
		EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeCameraFollowType, CameraFollowType.Camera_PosRotFollow);
	}

}
