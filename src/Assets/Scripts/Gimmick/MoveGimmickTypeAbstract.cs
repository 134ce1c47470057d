/*
 * Gives moving gimmicks shared motion helpers: iTween motions across lanes, up and down,
 * diagonally, with random "bamboo" and "dragon" timings, or looping across, plus circle motion.
 * Most helpers can also draw a dotted guide built from copies of m_MoveLinePrefab. A guide is
 * normally built once into m_MoveLine, or into m_MoveLine2 as a second diagonal guide, and later
 * calls only move it to the target; DragonMoveTo builds a new one each time. Distances are lane
 * counts times RoadCommon's lane width. Circle motion is not tweened: CircleMove appends to three
 * parallel lists, FixedUpdate rotates each entry while LoopStop is false, and ResetCacheData
 * empties the lists.
 */
using System.Collections.Generic;
using UnityEngine;
public abstract class MoveGimmickTypeAbstract : GimmickTypeAbstract
{
    [SerializeField]
    private GameObject m_MoveLinePrefab = null;

    /// <summary>
    /// The cached guide, shared by most helpers. Once it exists, later calls only reposition it and
    /// never rebuild it, even if the lane count differs.
    /// </summary>
    private GameObject m_MoveLine;
    private GameObject m_MoveLine2;
    /// <summary>
    /// Parallel lists: index i in each of the three belongs to the same circling object, so they
    /// are always appended together.
    /// </summary>
    private List<GameObject> m_TargetObjects = new List<GameObject>();
    private List<Vector3> m_CircleMoveCenterPositions = new List<Vector3>();
    private List<float> m_CircleMoveSpeeds = new List<float>();
    /// <summary>
    /// FixedUpdate acts only when this is CIRCLE; CircleMove is the only place that sets it.
    /// </summary>
    private MoveGimmickType m_GimmickType = MoveGimmickType.NONE;

    protected void MoveTo(GameObject targetObject, int moveLaneCount, bool drawMoveLine = true)
    {
        float targetMovePosition;
        if (drawMoveLine == true)
        {
            if (this.m_MoveLine != null)
            {
                this.m_MoveLine.transform.position = targetObject.transform.position;
            }
            else
            {
                this.CreateMoveLine(targetObject, moveLaneCount);
            }
        }

        // Example: LaneWidth 1.7 and moveLaneCount -2 give a target x 3.4 units left of the
        // current x.
        targetMovePosition = targetObject.transform.position.x + moveLaneCount * RoadCommon.I.LaneWidth;
        Vector3[] movePath = new Vector3[] { targetObject.transform.position, new Vector3(targetMovePosition, targetObject.transform.position.y, targetObject.transform.position.z) };
        // Stopping the object's existing move tween first keeps tweens from stacking when a helper
        // is called again.
        iTween.Stop(targetObject, "move");
        // Goes from the current position to the target in 1 s, then back, forever.
        iTween.MoveTo(targetObject, iTween.Hash("path", movePath, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));


    }

    private void CreateMoveLine(GameObject targetObject, int moveLaneCount)
    {
        this.m_MoveLine = new GameObject("MoveLine");
        this.m_MoveLine.transform.parent = targetObject.transform.parent;
        for (int i = 1; i <= Mathf.Abs(moveLaneCount); i++)
        {
            // This equals sign * (2i - 1) * LaneCenterX, the middle of each lane crossed. Example:
            // LaneCenterX 0.85 and moveLaneCount 2 give dots at 0.85 and 2.55.
            float linePositionX = Mathf.Sign(moveLaneCount) * i * RoadCommon.I.LaneCenterX + Mathf.Sign(moveLaneCount) * (i - 1) * RoadCommon.I.LaneCenterX;
            GameObject tmpLine = Instantiate(this.m_MoveLinePrefab, new Vector3(linePositionX, 0f, targetObject.transform.position.z), Quaternion.identity) as GameObject;
            tmpLine.transform.parent = m_MoveLine.transform;
        }
        // The dots were placed around the origin, so moving the container turns their positions
        // into offsets from the target.
        this.m_MoveLine.transform.position = targetObject.transform.position;
    }

    protected void VerticalMoveTo(GameObject targetObject, int moveLaneCount, bool drawMoveLine = true)
    {
        float targetMovePosition;
        if (drawMoveLine == true)
        {
            if (this.m_MoveLine != null)
            {
                this.m_MoveLine.transform.position = targetObject.transform.position;
            }
            else
            {
                this.CreateVerticalMoveLine(targetObject, moveLaneCount);
            }
        }

        // The same lane width is used as the vertical step.
        targetMovePosition = targetObject.transform.position.y + moveLaneCount * RoadCommon.I.LaneWidth;
        Vector3[] movePath = new Vector3[] { targetObject.transform.position, new Vector3(targetObject.transform.position.x, targetMovePosition, targetObject.transform.position.z) };
        iTween.Stop(targetObject, "move");
        iTween.MoveTo(targetObject, iTween.Hash("path", movePath, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));


    }

    private void CreateVerticalMoveLine(GameObject targetObject, int moveLaneCount)
    {
        this.m_MoveLine = new GameObject("MoveLine");
        this.m_MoveLine.transform.parent = targetObject.transform.parent;
        for (int i = 1; i <= Mathf.Abs(moveLaneCount); i++)
        {
            // Same midpoint formula as CreateMoveLine, but along y, with each dot turned 90
            // degrees.
            float linePositionY = (Mathf.Sign(moveLaneCount) * i * RoadCommon.I.LaneCenterX + Mathf.Sign(moveLaneCount) * (i - 1) * RoadCommon.I.LaneCenterX);
            GameObject tmpLine = Instantiate(this.m_MoveLinePrefab, new Vector3(0f, linePositionY, targetObject.transform.position.z), Quaternion.Euler(new Vector3(0, 0, 90f))) as GameObject;
            tmpLine.transform.parent = m_MoveLine.transform;
        }
        this.m_MoveLine.transform.position = targetObject.transform.position;
    }


    /// <summary>
    /// 斜めに移動する.
    /// </summary>
    /// <param name="targetObject">移動する対象.</param>
    /// <param name="verticalLaneCount">垂直方向移動レーン数.</param>
    /// <param name="horizontalLaneCount">水平方向移動レーン数.</param>
    /// <param name="drawMoveLine">移動ラインの描画するかどうか.</param>
    /// <param name="dotCount">ラインの分割数.</param>
    /// <param name="useSecondLineCache">移動ラインのキャッシュ2を使うかどうか.</param>
    protected void DiagonalMoveTo(GameObject targetObject, int verticalLaneCount, int horizontalLaneCount, bool drawMoveLine, int dotCount, bool useSecondLineCache = false, float startDelay = 0f)
    {
        if (drawMoveLine == true)
        {
            // useSecondLineCache selects which cache is reused; if the selected one is empty, the
            // new guide is built into it.
            if (this.m_MoveLine != null && useSecondLineCache == false)
            {
                this.m_MoveLine.transform.position = targetObject.transform.position;
            }
            else if (this.m_MoveLine2 != null && useSecondLineCache == true)
            {
                this.m_MoveLine2.transform.position = targetObject.transform.position;
            }
            else
            {
                this.CreateDiagonalMoveLine(targetObject, verticalLaneCount, horizontalLaneCount, dotCount, useSecondLineCache);
            }
        }

        // Example: horizontal 1, vertical 2 and LaneWidth 1.7 give an end point offset by (1.7,
        // 3.4).
        var targetMovePositionX = targetObject.transform.position.x + horizontalLaneCount * RoadCommon.I.LaneWidth;
        float targetMovePositionY = targetObject.transform.position.y + verticalLaneCount * RoadCommon.I.LaneWidth;

        Vector3[] movePath = new Vector3[] { targetObject.transform.position, new Vector3(targetMovePositionX, targetMovePositionY, targetObject.transform.position.z) };
        // The old tween stops at once, but the new one starts only after startDelay, so the object
        // stands still during the delay.
        iTween.Stop(targetObject, "move");

        // movePath is captured now, so a delayed tween still starts from the position held at call
        // time.
        NinjaUtil.I.SetTimeOut(startDelay, () =>
        {
            iTween.MoveTo(targetObject, iTween.Hash("path", movePath, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        });

    }

    private void CreateDiagonalMoveLine(GameObject targetObject, int verticalLaneCount, int horizontalLaneCount, int dotCount, bool useSecondCache = false)
    {
        GameObject tmpMoveLine;
        if (useSecondCache == false)
        {
            this.m_MoveLine = new GameObject("MoveLine");
            tmpMoveLine = this.m_MoveLine;
        }
        else
        {
            this.m_MoveLine2 = new GameObject("MoveLine2");
            tmpMoveLine = this.m_MoveLine2;
        }

        tmpMoveLine.transform.parent = targetObject.transform.parent;

        float horizontalWidth = horizontalLaneCount * RoadCommon.I.LaneWidth;
        float verticalWidth = verticalLaneCount * RoadCommon.I.LaneWidth;
        for (int i = 1; i <= dotCount; i++)
        {
            // Dots sit at fractions (i - 1) / dotCount of the span. Example: dotCount 4 and width
            // 1.7 give 0, 0.425, 0.85 and 1.275, short of the end point. dotCount 0 draws nothing.
            float linePositionX = (i - 1) * (horizontalWidth / dotCount);
            float linePositionY = (i - 1) * (verticalWidth / dotCount);
            GameObject tmpLine = Instantiate(this.m_MoveLinePrefab, new Vector3(linePositionX, linePositionY, targetObject.transform.position.z), Quaternion.Euler(new Vector3(0, 0, 90f))) as GameObject;
            tmpLine.transform.parent = tmpMoveLine.transform;
        }
        tmpMoveLine.transform.position = targetObject.transform.position;
    }

    protected void BambooMoveTo(GameObject targetObject, int moveLaneCount, bool drawMoveLine = true, float adjustMovePosition = 0f, bool isTimeRand = true)
    {
        if (drawMoveLine == true)
        {
            if (this.m_MoveLine != null)
            {
                this.m_MoveLine.transform.position = targetObject.transform.position;
            }
            else
            {
                this.CreateMoveLine(targetObject, moveLaneCount);
            }
        }

        // adjustMovePosition shifts only the far end point, not the start.
        var targetMovePositionX = targetObject.transform.position.x + moveLaneCount * RoadCommon.I.LaneWidth + adjustMovePosition;
        float moveDelay = 0.8f;
        float moveTime = 0.6f;
        if (isTimeRand == true)
        {
            // The delay shrinks as speed rises: ceil((index + 1) / 3) is 1 for indexes 0 to 2 and
            // 2 for indexes 3 to 5. Example: index 4 gives a delay of 0.15 to 0.25 s.
            moveDelay = Random.Range(0.3f, 0.5f) / Mathf.Ceil((GameController.I.PlayerSpeedIndex + 1) / 3f);
            moveTime = Random.Range(0.28f, 0.42f);
        }

        iTween.Stop(targetObject, "move");
        // Tweens by x/y instead of a path; easeInOutBack overshoots past each end before settling.
        iTween.MoveTo(targetObject, iTween.Hash("x", targetMovePositionX, "y", targetObject.transform.position.y,
                                                "time", moveTime, "delay", moveDelay, "easetype", iTween.EaseType.easeInOutBack, "looptype", iTween.LoopType.pingPong));
    }

    protected void DragonMoveTo(GameObject targetObject, int moveLaneCount, bool drawMoveLine = true, float adjustMovePosition = 0f)
    {
        if (drawMoveLine == true)
        {
            // Builds a fresh guide on every call instead of reusing m_MoveLine.
            CreateMoveLine(targetObject, moveLaneCount);
        }

        var targetMovePositionX = targetObject.transform.position.x + moveLaneCount * RoadCommon.I.LaneWidth + adjustMovePosition;

        Vector3[] movePath = new Vector3[] { targetObject.transform.position, new Vector3(targetMovePositionX, targetObject.transform.position.y, targetObject.transform.position.z) };

        // Uses the same speed-based delay scaling as BambooMoveTo, with a 0.2 to 0.4 s base.
        float moveDelay = Random.Range(0.2f, 0.4f) / Mathf.Ceil((GameController.I.PlayerSpeedIndex + 1) / 3f);
        float moveTime = Random.Range(0.5f, 0.7f);

        // Random.Range(0, 2) returns 0 or 1, so half the time the path is reversed: the object
        // jumps to the far end first and each leg takes 0.5 s longer.
        if (Random.Range(0, 2) != 0)
        {
            System.Array.Reverse(movePath);
            targetObject.transform.position = movePath[0];
            moveTime = moveTime + 0.5f;

        }


        iTween.Stop(targetObject, "move");
        iTween.MoveTo(targetObject, iTween.Hash("path", movePath, "time", moveTime, "delay", moveDelay,
                                                "easetype", iTween.EaseType.easeInOutQuart, "looptype", iTween.LoopType.pingPong,
                                                "onstart", "DragonAnimationStart", "onstarttarget", this.gameObject));
    }

    private void DragonAnimationStart()
    {

        // Gimmicks without an Animator simply skip the PLAY trigger.
        Animator animator = this.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("PLAY");
        }

    }

    /// <summary>
    /// 円運動.
    /// </summary>
    /// <param name="targetObject">移動する対象.</param>
    /// <param name="centerPosition">回転する中心の座標.</param>
    /// <param name="speed">移動速度.</param>
    /// <param name="drawMoveLine">移動ラインの描画するかどうか.</param>
    /// <param name="dotCount">ラインの分割数.</param>
    protected void CircleMove(GameObject targetObject, Vector3 centerPosition, float speed, bool drawMoveLine = true, int dotCount = 30)
    {
        if (drawMoveLine == true)
        {
            if (this.m_MoveLine != null)
            {
                this.m_MoveLine.transform.position = centerPosition;
            }
            else
            {
                this.CreateCircleMoveLine(targetObject, centerPosition, dotCount);
            }
        }
        // Each call adds one more circling object; the lists grow until ResetCacheData runs.
        this.m_GimmickType = MoveGimmickType.CIRCLE;
        this.m_TargetObjects.Add(targetObject);
        this.m_CircleMoveCenterPositions.Add(centerPosition);
        this.m_CircleMoveSpeeds.Add(speed);

        this.LoopStop = false;
    }

    public void ResetCacheData()
    {
        // Only the lists are replaced; m_GimmickType stays CIRCLE and the cached guide is kept.
        this.m_TargetObjects = new List<GameObject>();
        this.m_CircleMoveCenterPositions = new List<Vector3>();
        this.m_CircleMoveSpeeds = new List<float>();
    }

    private void FixedUpdate()
    {
        if (this.LoopStop == false)
        {
            if (this.m_GimmickType == MoveGimmickType.CIRCLE)
            {

                for (int i = 0; i < this.m_TargetObjects.Count; i++)
                {
                    // Rotates about the z axis through the centre by speed * fixedDeltaTime
                    // degrees per step. Example: speed 90 makes a full circle in 4 s. The object's
                    // own rotation turns with it.
                    this.m_TargetObjects[i].transform.RotateAround(this.m_CircleMoveCenterPositions[i], Vector3.forward, Time.fixedDeltaTime * this.m_CircleMoveSpeeds[i]);
                }
            }
        }
    }

    private void CreateCircleMoveLine(GameObject targetObject, Vector3 centerPosition, int dotCount)
    {
        this.m_MoveLine = new GameObject("MoveLine");
        this.m_MoveLine.transform.parent = targetObject.transform.parent;

        // This is integer division done before the float conversion. With 30 dots the step is 12
        // degrees; dotCount 0 throws.
        float division = 360 / dotCount;
        // The radius comes only from the x gap, so the target should be level with the centre.
        float distanceCenterTarget = Mathf.Abs(targetObject.transform.position.x - centerPosition.x);
        // The loop runs dotCount + 1 times; with 30 dots the last one lands at 360 degrees, on top
        // of the first.
        for (int i = 0; i <= dotCount; i++)
        {
            Vector3 createPosition = new Vector3(distanceCenterTarget * Mathf.Cos(i * division * Mathf.Deg2Rad), distanceCenterTarget * Mathf.Sin(i * division * Mathf.Deg2Rad), 0f);
            GameObject tmpLine = Instantiate(this.m_MoveLinePrefab, createPosition, Quaternion.identity) as GameObject;
            tmpLine.transform.parent = m_MoveLine.transform;

        }
        // The dots were laid out around the origin, so this puts the ring around the centre.
        this.m_MoveLine.transform.position = centerPosition;
    }

    public void AccrossTo(GameObject targetObject, int moveLaneCount, bool drawMoveLine = true, string startAction = null, string endAction = null)
    {
        // オブジェクトを移動させるメソッド.
        float targetMovePosition;
        if (drawMoveLine == true)
        {
            if (this.m_MoveLine != null)
            {
                this.m_MoveLine.transform.position = targetObject.transform.position;
            }
            else
            {
                this.CreateMoveLine(targetObject, moveLaneCount);
            }
        }

        targetMovePosition = targetObject.transform.position.x + moveLaneCount * RoadCommon.I.LaneWidth;
        Vector3[] movePath = new Vector3[] { targetObject.transform.position, new Vector3(targetMovePosition, targetObject.transform.position.y, targetObject.transform.position.z) };
        iTween.Stop(targetObject, "move");
        // Takes 2 s per pass after a random 0.4 to 0.9 s delay. LoopType.loop jumps back to the
        // start after each pass instead of bouncing. startAction and endAction are method names
        // called on this GameObject.
        iTween.MoveTo(targetObject, iTween.Hash("path", movePath, "time", 2f, "delay", Random.Range(0.4f, 0.9f), "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "onstart", startAction, "onstarttarget", this.gameObject, "oncomplete", endAction, "oncompletetarget", this.gameObject));
    }

}
