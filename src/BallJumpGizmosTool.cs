/*
 * Previews a ball's jump arc in the Scene view by simulating it step by step; apart from rotating
 * the target, nothing in the scene moves. init turns targetObject toward ballDirection and snaps
 * this object onto the ball. It then sets up a jump to a point m_jumpDistance ahead with peak
 * m_jumpY and calls Jumping m_drawPoint + 1 times, each call appending one simulated position to
 * posList. OnDrawGizmos reruns init on every redraw and draws posList as a polyline. All of these
 * steps share state through fields, so BeginJump must run before Jumping.
 */
using System.Collections.Generic;
using UnityEngine;


public class BallJumpGizmosTool : MonoBehaviour
{
    // 起跳高度
    private float jumpBeginY = 0;
    // 起跳点的位置
    private Vector3 jumpBeginPos;
    // 落点的位置
    private Vector3 jumpEndPos;
    // 起跳方向单位向量
    private Vector3 jumpDir;

    // 支点的起跳距离
    private float jumpDistance;
    // 起跳最高点Y
    private float jumpHeightY;

    private Transform pathTransform;

    [SerializeField]
    public TurnDirection ballDirection;

    [SerializeField]
    public Transform targetObject;//BallPrefab
    /// <summary>
    /// Simulated ball position. RunForward and SetPositionY advance it, while init and BeginJump
    /// reset it to the target's position, so every preview starts at the ball.
    /// </summary>
    private Vector3 BallPosition;

    [SerializeField]
    public float m_targetR = 0.5f;//小球的半径
    [SerializeField]
    public float m_jumpDistance;
    [SerializeField]
    public float m_jumpY;
    /// <summary>
    /// Number of steps to simulate: init records m_drawPoint + 1 points, which is 41 with the
    /// default.
    /// </summary>
    public int m_drawPoint = 40;

    private List<Vector3> posList = new List<Vector3>();

    public void init() {
        // Without a target nothing is recomputed, and posList keeps its previous points.
        if(targetObject == null) {
            return;
        }
        // This runs first so that targetObject.forward, which sets the landing point and
        // direction, already follows ballDirection. It rewrites the target's rotation on every
        // call.
        SetForward();
        this.BallPosition = targetObject.position;//球初始的世界坐标
        // BeginJump reads the take-off height from transform.position, so this object has to sit
        // on the ball first.
        transform.position = BallPosition;
        BeginJump(BallPosition, targetObject.transform.position + m_jumpDistance * targetObject.transform.forward, targetObject.transform.forward, m_jumpY);
        posList = new List<Vector3>();
        for (int i = 0; i != m_drawPoint + 1; ++i) {
            Jumping();
        }
    }

    ///<summary>开始跳跃</summary>
    void BeginJump(Vector3 beginPos, Vector3 endPos, Vector3 normalDir, float heightY)
    {
        jumpBeginY = transform.position.y;
        jumpBeginPos = beginPos;
        jumpEndPos = endPos;
        jumpDir = normalDir;
        jumpHeightY = heightY;
        // Straight-line span of the jump. Because forward has unit length, this equals
        // m_jumpDistance.
        jumpDistance = (beginPos - endPos).magnitude;

        this.BallPosition = targetObject.position;//球初始的世界坐标
    }

    public void OnGUI() {
        GUILayout.Space(100);
        if (GUILayout.Button("Refresh Draw")) {
            init();
        }
    }

    void OnDrawGizmos()
    {
        init();
        Color lineColor = Gizmos.color;
        for(int i = 0; i < posList.Count - 1; ++i) {
            Gizmos.DrawLine(posList[i], posList[i + 1]);
            // Marks every fifth sample (0, 5, 10 …) with a red cube, then restores the line
            // colour.
            if(i % 5 == 0) {
                Gizmos.color = Color.red;
                Gizmos.DrawCube(posList[i], 0.16f * Vector3.one);
                Gizmos.color = lineColor;
            }
        }
    }

    //上升中，并且执行跳跃
    void UpdateJump()
    {
        float percent = Jumping();
        // Jumping already calls RunForward, so each UpdateJump moves the ball two steps.
        RunForward();
        if (percent >= 1)
        {
        }

    }
    //跳跃状态
    float Jumping()
    {
        RunForward();
        // Signed distance covered along the unit jumpDir since take-off. While it is negative, the
        // height is left unchanged.
        float distance = - Vector3.Dot(jumpBeginPos - BallPosition, jumpDir);
        float percent = distance / jumpDistance;
        if (distance >= 0)
        {
            float beginDistanceSquared = Mathf.Pow(jumpDistance,2);
            // Keeps the division finite when the start and end points coincide.
            if(beginDistanceSquared == 0) {
                beginDistanceSquared = 0.0001f;
            }
            // Parabola that is 0 at d = 0 and at d = D, peaking at h when d = D/2. For example, h
            // = 2, D = 4, d = 1 gives 2 - 8/16 * 1 = 1.5. Beyond D the curve drops below the
            // take-off height.
            float posY = jumpHeightY - 4 * jumpHeightY / beginDistanceSquared * Mathf.Pow(distance - jumpDistance / 2,2);
            SetPositionY(jumpBeginY + posY);
        }
        posList.Add(BallPosition);
        return percent;
    }

    void SetPositionY(float posY)
    {
        // The height is raised by m_targetR on top of the arc value.
        this.BallPosition = new Vector3(this.BallPosition.x, posY + m_targetR, this.BallPosition.z);
    }

    void RunForward()
    {
        // One step along the target's forward axis, of length GameController.ROLE_SPEED times
        // 0.02.
        this.BallPosition = BallPosition + targetObject.forward * GameController.ROLE_SPEED * 0.02f;
    }

    private void SetForward() {
        Quaternion ballRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // LEFT and RIGHT yaw forward to -X and +X, BACK to -Z, UP pitches it to +Y and DOWN to -Y.
        // Any other value leaves the identity rotation.
        switch (ballDirection) {
            case TurnDirection.FRONT:
                ballRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case TurnDirection.BACK:
                ballRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                break;
            case TurnDirection.LEFT:
                ballRotation = Quaternion.Euler(new Vector3(0, -90, 0));
                break;
            case TurnDirection.RIGHT:
                ballRotation = Quaternion.Euler(new Vector3(0, 90, 0));
                break;
            case TurnDirection.UP:
                ballRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
                break;
            case TurnDirection.DOWN:
                ballRotation = Quaternion.Euler(new Vector3(90, 0, 0));
                break;
            default:
                break;
        }
        targetObject.rotation = ballRotation;
    }
}
