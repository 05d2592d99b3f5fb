/*
 * A swing. Initialize hangs a ring prefab above the midpoint of startPos and EndPos and listens
 * for LongPress, whose bool payload says whether the player is holding. Each UpdateElement runs
 * UpdateReach: holding near the start latches moveSwitch, and Move swings the ball toward EndPos.
 * Letting go mid-swing ends the game, and reaching EndPos stops the swing and copies its rotation
 * to the ball.
 */
using UnityEngine;

public class TriggerMoveRadian : BaseTriggerBox
{
    [Tooltip("起始点")]
    public Transform startPos;

    [Tooltip("结束点")]
    public Transform EndPos;

    [Tooltip("半径")]
    public float radius = 5.0f;

    [Tooltip("速度")]
    public float speed = 0.1f;

    [Tooltip("吊环预制件")]
    public GameObject prefab;

    public Material material;

    private GameObject ringObj;

    public GameObject cirrus;

    Animator anim;

    bool isMoving  = false;

    bool moveSwitch = false;

    private LineRenderer render;

    private GameObject m_obj;

    Vector3 center;

    bool isReach;

    public override void Initialize()
    {
        base.Initialize();
        anim = GetComponent<Animator>();

        // center must be the chord midpoint before CalulateCirclePos runs. Move later overwrites
        // it, so each Initialize recomputes it.
        center = (startPos.position + EndPos.transform.position) * 0.5f;

        CalulateCirclePos();
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.LongPress, LongPressOperation);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.LongPress, LongPressOperation);
    }

    private void LongPressOperation(object data)
    {
        isReach = (bool)data;
    }

    public bool IsReachPosition()
    {
        // Once moveSwitch is set, the distance check no longer matters, so the latch holds as the
        // ball leaves the start.
        if (Vector3.Distance(startPos.position, Ball.BallPosition) < 0.5f || moveSwitch == true)
        {
      
            moveSwitch = true;
            anim.SetBool("end", true);

        }
        else
        {
            moveSwitch = false;

        }
        return moveSwitch;
    }

    public override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);

    }

    public void UpdateReach()
    {
        if (Vector3.Distance(Ball.BallPosition, EndPos.position) < 0.1f)
        {
            moveSwitch = false;
            Ball.theBall.transform.rotation = EndPos.rotation;
            isMoving = false;
        }
        else if (!isReach && isMoving)
        {
            // This is reached only when the player is not holding after a swing has begun and
            // before EndPos.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState, GameState.GAME_END);
        }

        if (IsReachPosition() && isReach == true)
        {
            Move();
            isMoving = true;
        }
        else
        {
            moveSwitch = false;
        }

    }

    private void CalulateCirclePos()
    {
        // A swing taken again from the level pool puts a new ring in place of its old one.
        if (ringObj)
        {
            Destroy(ringObj);
        }
        ringObj = GameObject.Instantiate(prefab);

        float length = Vector3.Distance(startPos.position, EndPos.transform.position) * 0.5f;

        // Height of the ring above the midpoint: radius 5 with endpoints 8 apart gives length 4
        // and height 3. radius must be at least length, or the square root gets a negative input.
        float height = Mathf.Sqrt(Mathf.Pow(radius, 2) - Mathf.Pow(length, 2));

        ringObj.transform.localPosition = center + new Vector3(0, height, 0);
        render = ringObj.AddComponent<LineRenderer>();
        render.SetWidth(0.3f,0.3f);
        render.material = material;
        render.enabled = false;
    }

    void Move()
    {
        Ball.theBall.transform.LookAt(EndPos.position);
        render.enabled = true;
        // The arc turns about the ring, which CalulateCirclePos put above the chord's midpoint.
        center = ringObj.transform.position;
        Vector3 ballOffset = Ball.theBall.transform.position - center;
        Vector3 endOffset = EndPos.position - center;
        // Slerp works on offsets from the ring so the path bends around it. Here t =
        // radius*speed*deltaTime, e.g. 5*0.1*0.02 = 0.01, so the ball moves 1% of the remaining
        // way each frame.
        Ball.theBall.transform.position = Vector3.Slerp(ballOffset, endOffset, (radius * Time.deltaTime * speed));
        Ball.theBall.transform.position += center;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();

        UpdateReach();

    }


}
