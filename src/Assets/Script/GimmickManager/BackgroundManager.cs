/*
 * Lays out three background tiles and three wall tiles stacked upward, one background-sprite
 * height apart, and recycles them as the game advances. Init measures that height from the prefab,
 * so it has to run before InitStage. InitStage rebuilds both lists and tints the backgrounds with
 * the current ninja's mask color. UpdatStageData then lifts the lowest tile of each list above the
 * highest whenever GameController's background count has reached two and changed since the last
 * move.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 背景を広げて表示するための
 * 所謂お掃除をする子
 */
public class BackgroundManager : Singleton<BackgroundManager> {
    [SerializeField]
    private BackGround m_BackgroundPrefab;
    [SerializeField]
    private Wall m_WallPrefab;
    /// <summary>
    /// Last GameController background count that triggered a recycle; InitStage resets it to zero.
    /// </summary>
    private int m_CurrentBackgroundCount;
    private float m_BackgroundHeight;
    private List<SpriteRenderer> m_BackgroundSprites;
    private Color m_BeforeMaskColor;

    private readonly int MAX_BACKGROUND_COUNT = 3;
    private readonly int CREATE_BACKGROUND_COUNT = 2;

    [SerializeField]
    private List<BackGround> m_Backgrounds = new List<BackGround>();
    private List<Wall> m_Walls = new List<Wall>();

    public float BackgroundHeight
    {
        get { return m_BackgroundHeight; }
    }

    protected override void Init ()
    {
        base.Init();
        // give a initial data
        m_BackgroundHeight = GetBackGroundPrefab().GetComponent<SpriteRenderer>().bounds.size.y;
    }

    public void InitStage()
    {
        // init currnet ackground count
        m_CurrentBackgroundCount = 0;

        m_Backgrounds = new List<BackGround>();
        m_BackgroundSprites = new List<SpriteRenderer>();
        m_Walls = new List<Wall>();
        // Placement starts half a height below zero, so with a height of 10 the tiles are placed
        // at y = -5, 5 and 15.
        float posyFirstBackground = -m_BackgroundHeight / 2;
        for ( int i = 0; i < MAX_BACKGROUND_COUNT; i++ )
        {
            var background = Instantiate( GetBackGroundPrefab(), Vector3.up * posyFirstBackground + Vector3.up * i * m_BackgroundHeight, Quaternion.identity ) as BackGround;
            background.transform.parent = transform;
            background.Init();

            var sprites = background.GetComponent<SpriteRenderer>();
            if ( sprites != null )
            {
                m_BackgroundSprites.Add( sprites );
            }

            m_Backgrounds.Add( background );
        }

        for ( int i = 0; i < MAX_BACKGROUND_COUNT; i++ )
        {
            var wall = Instantiate( m_WallPrefab, Vector3.up * posyFirstBackground + Vector3.up * i * m_BackgroundHeight, Quaternion.identity ) as Wall;
            wall.transform.parent = transform;
            wall.Init();

            m_Walls.Add( wall );
        }

        m_BeforeMaskColor = NinjaManager.I.GetBgMaskColor( GameController.I.CurrentNinjaType );
        UpdateMaskColor( m_BeforeMaskColor );
    }

    void Start () {
    }
    
    public void UpdatStageData()
    {
        // Counts below two never move anything. Only one tile moves per call, even if the count
        // jumped by more than one since the last call.
        if ( GameController.I.CurrentBackgroundCount >= CREATE_BACKGROUND_COUNT &&
            m_CurrentBackgroundCount != GameController.I.CurrentBackgroundCount )
        {
            m_CurrentBackgroundCount = GameController.I.CurrentBackgroundCount;

            // Update Background position
            var tempBackground = m_Backgrounds[0];
            var lastPosBackground = m_Backgrounds[MAX_BACKGROUND_COUNT - 1];
            // With the top tile at 15 and a height of 10, the bottom tile goes to 24.9999,
            // overlapping its neighbour by 0.0001 instead of meeting it exactly.
            tempBackground.transform.position = Vector3.up * ( lastPosBackground.transform.position.y +
                            m_BackgroundHeight - 0.0001f );
            // Remove & Add
            m_Backgrounds.RemoveAt( 0 );
            // Rotating the list keeps index 0 as the lowest tile and the last index as the
            // highest, which the next call relies on.
            m_Backgrounds.Add( tempBackground );

            // Update Wall position
            var tempWall = m_Walls[ 0 ];
            var lastPosWall = m_Walls[ MAX_BACKGROUND_COUNT - 1 ];
            tempWall.transform.position = Vector3.up * ( lastPosWall.transform.position.y +
                            m_BackgroundHeight - 0.0001f );
            // Remove & Add
            m_Walls.RemoveAt( 0 );
            m_Walls.Add( tempWall );
        }
    }

    // Update is called once per frame
    void Update () {
    }

    BackGround GetBackGroundPrefab()
    {
        return m_BackgroundPrefab;
    }

    void UpdateMaskColor( Color targetColor )
    {
        foreach ( var item in m_BackgroundSprites )
        {
            item.color = m_BeforeMaskColor;
        }
    }
}
