/*
 * Keeps a vertical stack of 13 roads and recycles them. InitStage creates them one RoadHeight
 * apart. From stage count 4 onward, each change in GameController's stage count makes
 * UpdateStageData move the lowest road above the highest, refresh its gimmicks while the state is
 * GAME, and rotate it to the end of m_Stages. DestroyStageObject clears gimmicks and items from
 * every child named Road, as Road.UpdateRoad does, and then destroys every child.
 */
using System.Collections.Generic;
using UnityEngine;
public class StageManager : Singleton<StageManager>
{
    #region Constant
    private const int MAX_STAGE_COUNT = 13;
    /// <summary>
    /// No road is recycled until GameController's stage count reaches this value.
    /// </summary>
    private const int CREATE_STAGE_COUNT = 4;    // ゲームを開始した時に作成するステージの数.
    #endregion

    #region Attribute

    [SerializeField]
    private Road m_RoadPrefab = null;
    [SerializeField]
    private List<Road> m_Stages = null;


    // 現在のステージ数.
    private int m_CurrentStageCount;

    #endregion

    #region property
    #endregion

    #region public method
    /// <summary>
    /// 初期化.
    /// </summary>
    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// ゲーム開始時処理.
    /// </summary>
    public void InitStage()
    {
        this.m_CurrentStageCount = 0;

        // 最大出力ステージ数分作成する.
        this.m_Stages = new List<Road>();
        // With height 1.6 the roads sit at y -0.8, 0.8, 2.4 and so on, up to -0.8 + 12 * 1.6 =
        // 18.4 for the thirteenth.
        float defaultCreatePosition = (-RoadCommon.I.RoadHeight / 2f);
        for (int i = 0; i < MAX_STAGE_COUNT; i++)
        {
            Road createRoad = Instantiate(this.m_RoadPrefab, Vector3.up * defaultCreatePosition + Vector3.up * i * RoadCommon.I.RoadHeight, Quaternion.identity) as Road;
            createRoad.transform.parent = this.transform;
            createRoad.Init();
            this.m_Stages.Add(createRoad);
        }
    }

    public void DestroyStageObject()
    {
        foreach (Transform child in this.transform)
        {
            if (child.name.IndexOf("Road") >= 0)
            {
                GameObject releaseGimmickObject = null;
                foreach (Transform gimmick in child)
                {

                    if (gimmick.name.IndexOf("Gimmick") >= 0)
                    {
                        if (gimmick.name.IndexOf("Bonus") >= 0)
                        {
                            Destroy(gimmick.gameObject);
                        }
                        else if (gimmick.name == "Gimmick_CLEAR")
                        {
                            releaseGimmickObject = gimmick.gameObject;
                        }
                        else
                        {
                            releaseGimmickObject = gimmick.gameObject;
                        }
                    }
                    else if (gimmick.tag == "Item")
                    {
                        Destroy(gimmick.gameObject);
                    }
                    else
                    {

                    }
                }

                if (releaseGimmickObject != null)
                {
                    GimmickManager.I.ReleaseGimmick(releaseGimmickObject);
                }
            }

            // Every direct child is destroyed, whether or not its name contains Road.
            Destroy(child.gameObject);
        }
    }
    #endregion

    #region private method
    // Use this for initialization
    void Start()
    {

    }

    public void UpdateStageData()
    {
        if (GameController.I.CurrentStageCount >= CREATE_STAGE_COUNT)
        {
            // If the count jumps by more than one between calls, only one road is still moved.
            if (this.m_CurrentStageCount != GameController.I.CurrentStageCount)
            {
                this.m_CurrentStageCount = GameController.I.CurrentStageCount;

                var firstRoad = this.m_Stages[0];
                var lastRoad = this.m_Stages[MAX_STAGE_COUNT - 1];

                // Only y is carried over; x and z become 0.
                firstRoad.transform.position = Vector3.up * (lastRoad.transform.position.y + RoadCommon.I.RoadHeight);
                if (GameController.I.GetCurrentStateNo() == GameController.STATE.GAME)
                {
                    firstRoad.UpdateRoad();
                }
                // Moving the road to the end keeps m_Stages ordered from bottom to top, with index
                // 0 always the lowest road.
                this.m_Stages.RemoveAt(0);
                this.m_Stages.Add(firstRoad);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion
}
