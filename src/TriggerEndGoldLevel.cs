/*
 * Marks the end of a gold level. It hides its model and sizes its collider child from data, and
 * Write saves the collider's local transform back into data. On ball entry, in normal game mode
 * and outside debug, it shakes the camera, launches the ball on an arc past the trigger and flags
 * a perfect pass.
 */
using UnityEngine;

public class TriggerEndGoldLevel : BaseTriggerBox
{
    BoxCollider boxTrigger;

    Transform m_model;

    /// <summary>
    /// This field is private and not marked for serialization, so Unity never fills it. posTrigger
    /// and scaleTrigger hold zeros unless Read has run.
    /// </summary>
    TriggerEndGoldLevelData data;
    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        if (m_model)
        {
            m_model.gameObject.SetActive(false);
        }

        boxTrigger = transform.FindChild("collider").GetComponent<BoxCollider>();
        if (boxTrigger)
        {

            boxTrigger.transform.localPosition = data.posTrigger;
            boxTrigger.transform.localScale = data.scaleTrigger;
        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<TriggerEndGoldLevelData>(info);
    }
    public override string Write()
    {
        boxTrigger = transform.FindChild("collider").GetComponent<BoxCollider>();
        if (boxTrigger)
        {

            data.posTrigger = boxTrigger.transform.localPosition;
            data.scaleTrigger = boxTrigger.transform.localScale;
        }
        return JsonUtility.ToJson(data);
    }
    [System.Serializable]
    public struct TriggerEndGoldLevelData
    {

        public Vector3 posTrigger;
        public Vector3 scaleTrigger;
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        if (!GameLauncher._gameLancher.isDebug && GameController.m_gameControl.CurMode == GameMode.GameModel)
        {
            CameraManager.cameraManager.cameraShake.EffectCamera(EffectType.Type_ZJ);

            if (ball)
            {
                bool sonicState = false;

                Vector3 startPos = new Vector3(ball.transform.position.x, ball.transform.position.y, ball.transform.position.z);//起始点

                // Example: ball at (0,0,0) facing +z and trigger at (0,0,10) give endPos (0,0,10),
                // secondPos (0,0,13), heightPos (0,3,11.5) and lastDir (0,0,1). The arc keeps the
                // ball's height and lines up with the trigger's x and z.
                Vector3 endPos = new Vector3(transform.position.x, ball.transform.position.y, transform.position.z);
                Vector3 secondPos = endPos + 3f * ball.transform.forward;
                Vector3 heightPos = (endPos + secondPos) / 2f;
                heightPos.y = heightPos.y + 3;
                Vector3 lastDir = (secondPos - ball.transform.position).normalized;


                ball.JumpToPoint(startPos, heightPos, secondPos, sonicState, 3f, lastDir, ball.roleMoveDir);


                ball.m_bIsPerfectPassGoldLevel = true;
            }
        }
    }
}
