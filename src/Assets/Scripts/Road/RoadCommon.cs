/*
 * Singleton holding the road geometry. Init derives width, height, edges, lane width, half-lane
 * width and centre lane number from the constants, and the properties expose them to gimmicks and
 * stages. They read zero until Init has run.
 */
using System;
using UnityEngine;
public class RoadCommon : Singleton<RoadCommon>
{
    #region Constant
    public readonly float STAGE_HEIGHT = 1.6f;

    public const int STAGE_LANE_COUNT = 3;
    public const float STAGE_WIDTH = 5.1f;
    #endregion

    #region Attribute

    private float m_RoadWidth;
    private float m_RoadHeight;

    private float m_LaneWidth;
    private float m_RoadLeftX;
    private float m_RoadRightX;
    private float m_LaneCenterX;

    private int m_CenterLane;
    #endregion

    #region property
    public float RoadWidth
    {
        /// <summary>
        /// 道路の幅プロパティ.
        /// </summary>
        get { return m_RoadWidth; }
    }

    public float RoadHeight
    {
        /// <summary>
        /// 道路の高さプロパティ.
        /// </summary>
        get { return m_RoadHeight; }
    }

    public float LaneWidth
    {
        /// <summary>
        /// レーンの幅プロパティ.
        /// </summary>
        get { return m_LaneWidth; }
    }

    public float RoadLeftX
    {
        /// <summary>
        /// 道路の左端X座標プロパティ.
        /// </summary>
        get { return m_RoadLeftX; }
    }

    public float RoadRightX
    {
        /// <summary>
        /// 道路の右端X座標プロパティ.
        /// </summary>
        get { return m_RoadRightX; }
    }

    public float LaneCenterX
    {
        /// <summary>
        /// レーンの中央X座標プロパティ.
        /// </summary>
        get { return m_LaneCenterX; }
    }

    public int CenterLane
    {
        /// <summary>
        /// レーンの中央のレーン番号プロパティ.
        /// </summary>
        get { return m_CenterLane; }
    }
    #endregion

    #region public method
    /// <summary>
    /// 初期化.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        this.m_RoadWidth = STAGE_WIDTH;
        this.m_RoadHeight = STAGE_HEIGHT;
        // With width 5.1: left edge -2.55, right edge 2.55, lane width 1.7.
        this.m_RoadLeftX = -1f * this.m_RoadWidth / 2f;
        this.m_RoadRightX = this.m_RoadWidth / 2f;
        this.m_LaneWidth = this.m_RoadWidth / STAGE_LANE_COUNT;
        // Half a lane width (0.85), an offset rather than a coordinate; lane guides use it to
        // reach lane midpoints.
        this.m_LaneCenterX = this.m_LaneWidth / 2f;
        // ceil(3 / 2f) = ceil(1.5) = 2, so lanes are numbered from 1 and the middle lane is 2.
        this.m_CenterLane = (int)Math.Ceiling(STAGE_LANE_COUNT / 2f);
    }

    public float GetTargetLaneWorldPositionX(int TargetLane)
    {
        // Example with lanes numbered from 1: lane 1 gives -2.55 + 0 + 0.85 = -1.7, lane 2 gives
        // 0, lane 3 gives 1.7. It reads the singleton instance, not this object's own fields.
        return RoadCommon.I.RoadLeftX + (TargetLane - 1) * RoadCommon.I.LaneWidth + RoadCommon.I.LaneWidth / 2f;
    }
    #endregion
}
