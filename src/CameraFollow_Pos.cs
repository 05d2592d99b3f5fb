/*
 * When the ball enters, this raises ChangeCameraFollowType with Camera_PosFollow, switching the
 * camera to position-only following.
 */
using UnityEngine;

/// <summary>
/// 位置自动跟踪
/// </summary>
public class CameraFollow_Pos : BaseTriggerBox
{
	public override void Initialize() {
		base.Initialize ();
	}

	public override void TriggerEnter(Ball ball)
	{
		EventDispatcher.Instance.InvokeTrigger(EventNameList.ChangeCameraFollowType, CameraFollowType.Camera_PosFollow);
	}

}
