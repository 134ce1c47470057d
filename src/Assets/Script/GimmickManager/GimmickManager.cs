/*
 * Picks which obstacle prefab goes on each new road piece and places it. Init parses CSV text
 * resources into tutorial, easy, normal, hard and bonus set lists, and it fills an instance pool.
 * InitGimmickData then resets the run. Each Create call reads the entry at the current set and
 * position, places a pooled or new instance on the road, may drop an item, and advances through
 * UpdateGimmickIndex. Finishing a set starts a run of clear roads, raises the cleared count that
 * selects harder lists, and may swap in the bonus list, while ReleaseGimmick hands instances back
 * to the pool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/*
 * Gimick管理クラス
 * Gimickの出現率を計算してRoadクラスに渡して生成する
 */
public class GimmickManager : Singleton<GimmickManager>
{
    /// <summary>
    /// Keys for the resource names in m_GimmickSetNames; Init loads one list per value.
    /// </summary>
    private enum GimmickSetMapTypes
    {
        GIMMICKSET_TUTORIAL,
        GIMMICKSET_EASY,
        GIMMICKSET_NORMAL,
        GIMMICKSET_HARD,
        GIMMICKSET_BONUS
    }

    /// <summary>
    /// Number of Create calls a set clear lasts; the clear gimmick goes on the first of them and
    /// the rest place nothing.
    /// </summary>
    private const int MAX_GIMMICKSET_CLEARED_STAGE_COUNT = 8;

    /// <summary>
    /// Inclusive lower bound for the random starting set index in InitGimmickData.
    /// </summary>
    private readonly int RANDOM_SET_START_INDEX;

    // 決め打ちのGimmickSetを作るやつを出す前に一個何かギミックを走らせるやつ
    private readonly int TUTORIAL_GIMMICK_SET_STANDBY_COUNT;

    // インターバルを守ってボーナスを出現させるギミックセット用
    private readonly int BONUS_GIMMICKSET_INTERVAL;

    public GameObject SyurikenTrailPrefab;

    public ParticleSystem BonusEffectParticle;

    [SerializeField]
    private List<GimmickPrefabModel> m_GimmickPrefabModelList;

    /// <summary>
    /// Type-to-prefab lookup rebuilt in Init; a type with no entry here makes GetNextGimmick return
    /// null.
    /// </summary>
    private Dictionary<GimmickType, GimmickTypeAbstract> m_GimmickPrefabMap = new Dictionary<GimmickType, GimmickTypeAbstract>();

    public List<GimmickSet> GimmickSetEasyMap;
    public List<GimmickSet> GimmickSetNormalMap;
    public List<GimmickSet> GimmickSetHardMap;
    public List<GimmickSet> GimmickSetTutorialMap;
    public List<GimmickSet> GimmickSetBonusMap;

    /// <summary>
    /// Sets finished since InitGimmickData; it selects the difficulty list and the bonus odds.
    /// </summary>
    private int m_ClearGimmickSetCount;
    private int m_CurrentGimmickSetIndex;
    private int m_CurrentGimmickTypeIndex;
    /// <summary>
    /// True while the clear roads after a finished set are handed out; m_GimmickSetClearedIndex
    /// counts them from 1.
    /// </summary>
    private bool m_IsGimmickSetClear;
    private int m_GimmickSetClearedIndex;

    // GimmickObjectを管理するためのオブジェクトプールの親モデル
    private GameObject m_gimmickPoolParent;
    /// <summary>
    /// Set after an item drop so that the next road reaching the item step gets none; cleared on
    /// any road that reaches that step without dropping one.
    /// </summary>
    private bool m_ItemCreated;

    /// <summary>
    /// The list m_CurrentGimmickSetIndex points into, either a difficulty list or the bonus list.
    /// </summary>
    private List<GimmickSet> m_CurrentGimmickSet;
    // インターバルを挟んでボーナスGimmickセットを出現させる
    private List<GimmickSet> m_BonusGimmickSet;
    // 最後に出現させたボーナスギミックセットのカウントを記録
    private int m_LastBonusGimmickSetCount;

    // Itemのドロップレート
    private int m_ItemDropRate;

    // オブジェクトプールを作成しInstantiate、Destroyの処理回数を減らす
    private Dictionary<int, List<GimmickTypeAbstract>> m_GimmickPool = new Dictionary<int, List<GimmickTypeAbstract>>();

    private Dictionary<GimmickSetMapTypes, string> m_GimmickSetNames;

    //	FPSデバッグ表示
    private GUIStyle m_guiStyle;			//	guiのフォント設定スタイル
    private int m_fps;						//	fps数格納変数
    private int m_frameCount;				//	Update回数カウンタ変数
    private float m_nextTime;				//	FPS計算するタイミングを１秒ごとにするための計算に用いる変数

    /// <summary>
    /// Fills the fixed counts and the name map before Init runs, because Init reads the names.
    /// </summary>
    public GimmickManager()
    {
        TUTORIAL_GIMMICK_SET_STANDBY_COUNT = 1;
        BONUS_GIMMICKSET_INTERVAL = 3;

        Dictionary<GimmickSetMapTypes, string> tempGimMap = new Dictionary<GimmickSetMapTypes, string>();
        tempGimMap.Add( GimmickSetMapTypes.GIMMICKSET_TUTORIAL, "GimmickSetTutorial" );
        tempGimMap.Add( GimmickSetMapTypes.GIMMICKSET_EASY, "GimmickSetEasy" );
        tempGimMap.Add( GimmickSetMapTypes.GIMMICKSET_NORMAL, "GimmickSetNormal" );
        tempGimMap.Add( GimmickSetMapTypes.GIMMICKSET_HARD, "GimmickSetHard" );
        tempGimMap.Add( GimmickSetMapTypes.GIMMICKSET_BONUS, "GimmickSetBonus" );
        m_GimmickSetNames = tempGimMap;
    }

    /// <summary>
    /// The prefab lookup must be built before the pool step, which indexes it for each listed type
    /// and throws if one is missing.
    /// </summary>
    protected override void Init()
    {
        foreach ( GimmickSetMapTypes type in Enum.GetValues( typeof( GimmickSetMapTypes ) ) )
        {
            LoadGimmickSet( type );
        }

        m_GimmickPrefabMap = ConvertGimmickPrefabModelList( m_GimmickPrefabModelList );

        // オブジェクトプールの親
        m_gimmickPoolParent = new GameObject( "GimmickPool" );

        // GimmickTypePoolの初期化
        // 座標だけ変えて使い回されるGimmickをプールしてこいや
        List<GimmickType> poolGimmick = new List<GimmickType>() 
        {
            GimmickType.TYPE_5,
            GimmickType.TYPE_6,
            GimmickType.TYPE_9,
            GimmickType.TYPE_10,
            GimmickType.TYPE_13,
            GimmickType.TYPE_14,
        };

        // Each listed type gets two inactive instances parked below the origin under the pool
        // parent, so early Create calls reuse them.
        foreach(var item in poolGimmick)
        {
            var instanceID = m_GimmickPrefabMap[item].GetInstanceID();
            if ( !m_GimmickPool.ContainsKey( instanceID ) ) 
            { 
                m_GimmickPool.Add ( instanceID,  new List<GimmickTypeAbstract>() ); 
            }

            for ( int i = 0; i < 2; i ++ )
            {
                var instance = Instantiate( m_GimmickPrefabMap[item], Vector3.down*10, Quaternion.identity ) as GimmickTypeAbstract;
                instance.CreateGimmick( m_gimmickPoolParent, GimmickReverse.N );
                instance.gameObject.SetActive( false );
                m_GimmickPool [instanceID].Add( instance );
            }
        }
    }

    /// <summary>
    /// Call after Init has loaded the lists and before the first Create. The start index comes from
    /// the tutorial list because GetGimmickSetMap returns that list while the cleared count is 0.
    /// </summary>
    public void InitGimmickData()
    {
        // ゲームを始めた時のGimmickセットを出す
        m_CurrentGimmickSetIndex = UnityEngine.Random.Range( RANDOM_SET_START_INDEX, GimmickSetTutorialMap.Count );
        m_ClearGimmickSetCount = 0;
        m_CurrentGimmickTypeIndex = 0;

        m_GimmickSetClearedIndex = 1;
        m_IsGimmickSetClear      = false;

        m_CurrentGimmickSet = GetGimmickSetMap();

        // Starting three sets back lets the interval test in GetBonusGimmickSetMap pass from the
        // first clear: at count 1, 1 - (-3) = 4, which exceeds 3.
        m_LastBonusGimmickSetCount = m_ClearGimmickSetCount - BONUS_GIMMICKSET_INTERVAL;
        m_BonusGimmickSet          = null;
        BonusEffectParticle.Stop();

        // 忍者から出現率を取ってくる
        NinjaType currentNinjaType = GameController.I.CurrentNinjaType;
        Dictionary<NinjaType, NinjaInfo> NinjaInfoMap = NinjaManager.I.NinjaInfoMap;
        NinjaInfo currentNinjaInfo = NinjaInfoMap[currentNinjaType];
        // Create compares Random.Range(0, 10) against this rate, so a rate of 3 drops an item on
        // about three in ten roads that offer item spots.
        m_ItemDropRate = currentNinjaInfo.ItemDropRate;

        GameController.I.UICamera.ShowBonusNotification = false;
    }

	/*
	Create用のメソッド
	*/
    public void Create( Road road )
    {
        // 次に出すべきギミックを決める
        var gimmickSetMap = m_CurrentGimmickSet;
        // The same lookup is repeated in GetNextGimmick and UpdateGimmickIndex, which rely on
        // these indexes not changing in between.
        var gimmickSet = gimmickSetMap [ m_CurrentGimmickSetIndex ];

        var gimmickStatus = gimmickSet.GimmickStatusList [ m_CurrentGimmickTypeIndex ];

        // IndexのギミックがGimmick_0=何もないなのでそもそもroadに加えない
        var gimmickType = gimmickStatus.GimmickType;
        // This check comes before the clear phase, so a TYPE_0 entry is consumed even while clear
        // roads are being handed out.
        if ( gimmickType == GimmickType.TYPE_0 )
        {
            UpdateGimmickIndex();
            return;
        }

        // During a bonus set the particle plays from entry 2 and stops at entry 7.
        if(m_BonusGimmickSet != null)
        {
            // ターゲットアイテムが出現してから消えるまでにかかるRoad数
            if(m_CurrentGimmickTypeIndex == 2)
            {
                BonusEffectParticle.Play();
            }
            else if ( m_CurrentGimmickTypeIndex == 7 )
            {
                BonusEffectParticle.Stop();
            }
        }

        // クリア判定がされていた際にはクリアを生成し
        if ( m_IsGimmickSetClear )
        {
            // Trace: calls at index 1 through 7 advance it, and the call at 8 resets it, so a
            // clear takes eight roads.
            if ( m_GimmickSetClearedIndex == 1 )
            {
                GimmickType_Clear gimmickClear = GetGimmick( m_GimmickPrefabMap[ GimmickType.CLEAR ], road.transform.position, Quaternion.identity ) as GimmickType_Clear;
                gimmickClear.Init();
                gimmickClear.CreateGimmick( road.gameObject, GimmickReverse.N );
            }

            // 1にするなら膨大なクリアギミック掃除コードが必要になる
            // 見た目重視路線
            // その上2階にGimmickが跨る可能性があるケースがハードセットには存在していたため掃除可能な状態に戻すコードを入れないといかんかった
            if ( m_GimmickSetClearedIndex < MAX_GIMMICKSET_CLEARED_STAGE_COUNT )
            {
                ++m_GimmickSetClearedIndex;
            }
            else
            {
                m_IsGimmickSetClear = false;
                m_GimmickSetClearedIndex = 1;
            }

            // The new set's position stays where it is, so its first entry is placed once the
            // clear roads are done.
            return;
        }

        // ひたすら生成地点を動かすことで歪に見せる Roadプレハブのマジックナンバーを元に動かす
        road.ResetBackground();

        // 生成リストから生成してroadに加える
        var gimmick = GetNextGimmick();
        // A type with no prefab is skipped like TYPE_0, but only after the background reset.
        if (gimmick == null) { UpdateGimmickIndex(); return; }

        Vector3 gimmickReverse = Vector3.zero;
        if ( gimmickStatus.GimmickReverse == GimmickReverse.R )
        {
            gimmickReverse = new Vector3(0f, 180f, 0f);
        }
        // R turns both the road and the gimmick 180 degrees about Y; the rotation is written every
        // time, so N writes the identity rotation.
        road.transform.rotation = Quaternion.Euler(gimmickReverse);

        var obj = GetGimmick ( gimmick, road.transform.position, Quaternion.Euler(gimmickReverse) );
        obj.CreateGimmick( road.gameObject, gimmickStatus.GimmickReverse );

        List<Vector3> itemPositions = obj.GetItemPositions();
        if( itemPositions.Count > 0 ) 
        {
            // TYPE_14 and TYPE_15 always offer an item, while other types roll against
            // m_ItemDropRate.
            if ( gimmickType == GimmickType.TYPE_14 || gimmickType == GimmickType.TYPE_15 || UnityEngine.Random.Range(0, 10) < m_ItemDropRate )
            {
                if(!m_ItemCreated)
                {
                    m_ItemCreated = true;
                    // 様々な箇所にアイテムを生成できる状態にしたついでにランダムで選択された箇所に出るように
                    // ItemをRoadにcreateした際に拾うポジションを入れて返してもらって計算処理を行い判定を逆にしておく
                    Vector3 setItemPosition = road.transform.position + itemPositions.OrderBy(i => Guid.NewGuid()).First();
                    // 受け取った際にポジションによって反転
                    if(gimmickStatus.GimmickReverse == GimmickReverse.R ) setItemPosition.x *= -1f;
                    // The position is the road position plus one offset chosen by sorting on fresh
                    // GUIDs; under R the whole x, including the road's, is negated.
                    GameObject item = ItemManager.I.CreateItem(setItemPosition);
                    item.transform.parent = road.transform;

                    // Returning here skips the reset below and keeps m_ItemCreated set for the
                    // next road.
                    UpdateGimmickIndex();
                    return;
                }
            }
        }
        m_ItemCreated = false;

        UpdateGimmickIndex();
    }

	/*
	Instantiate用のメソッド
	*/
    private GimmickTypeAbstract GetGimmick( GimmickTypeAbstract prefab, Vector3 position, Quaternion rotation )
    {
        GimmickTypeAbstract gimmick = null;
        int instanceID = prefab.GetInstanceID();
        // GetGimmick neither reuses nor records instances of a prefab whose exact type is
        // BonusGimmick; other prefabs share a list keyed by prefab instance ID.
        if(prefab.GetType() != typeof( BonusGimmick ))
        {
            if ( !m_GimmickPool.ContainsKey( instanceID ) )
            { 
                m_GimmickPool.Add( instanceID,  new List<GimmickTypeAbstract>() ); 
            }
            List<GimmickTypeAbstract> poolList = m_GimmickPool [ instanceID ];

            for ( int i = 0; i < poolList.Count; i ++ )
            {
                gimmick = poolList [ i ];
                // An inactive instance counts as free, and ReleaseGimmick deactivates instances to
                // return them. Reuse resets the pose and the passing flag of a GimmickPassing
                // child before reactivating.
                if ( !gimmick.gameObject.activeInHierarchy )
                {
                    gimmick.transform.position = position;
                    gimmick.transform.localRotation = rotation;
                    var passing = gimmick.transform.FindChild( "GimmickPassing" );
                    if ( passing != null ) passing.GetComponent<GimmickPassing>().IsGimmickPassing = false;
                    gimmick.gameObject.SetActive( true );
                    return gimmick;
                }
            }
        }
        // A new instance is made when none is free or the prefab is a bonus one; non-bonus
        // instances join the pool for later reuse.
        gimmick = Instantiate(prefab, position, rotation) as GimmickTypeAbstract;
        gimmick.transform.parent = m_gimmickPoolParent.transform;
        if(prefab.GetType() != typeof( BonusGimmick ))
        {
            m_GimmickPool [ instanceID ].Add( gimmick );
        }
        return gimmick;
    }

    /// <summary>
    /// Puts the instance back under the pool parent, sets LoopStop and deactivates it, which is the
    /// state GetGimmick looks for.
    /// </summary>
    public void ReleaseGimmick( GameObject gimmick )
    {
        gimmick.transform.parent = m_gimmickPoolParent.transform;
        gimmick.GetComponent<GimmickTypeAbstract>().LoopStop = true;
        gimmick.gameObject.SetActive( false );
    }

	//GimmickのIndexを更新する
    private void UpdateGimmickIndex()
    {
        var gimmickSetMap = m_CurrentGimmickSet;
        var gimmickSet = gimmickSetMap [ m_CurrentGimmickSetIndex ];

        // At the end of a set the position wraps to 0, the clear phase starts, and the next list
        // and set are picked.
        ++m_CurrentGimmickTypeIndex;
        // Gimmickセット内のIndexが最後に行き渡った場合
        if ( m_CurrentGimmickTypeIndex >= gimmickSet.GimmickStatusList.Count )
        {
            m_CurrentGimmickTypeIndex = 0;

            // クリアの動作がしたい
            m_IsGimmickSetClear = true;

            // クリアしたGimmickセットをカウントする
            GameController.I.GimmickSetCount++;
            ++m_ClearGimmickSetCount;

            // The list follows the new count: 1 gives easy, 2 normal, 3 or more hard. A returned
            // bonus list replaces it for this one set.
            m_CurrentGimmickSet = GetGimmickSetMap();
            m_BonusGimmickSet   = GetBonusGimmickSetMap();
            // ボーナスギミックが出現するタイミングならGimmickセットを上書きする
            if(m_BonusGimmickSet != null)
            {
                m_CurrentGimmickSet = m_BonusGimmickSet;
            }
            
            m_CurrentGimmickSetIndex = UnityEngine.Random.Range( 0, m_CurrentGimmickSet.Count );
        }
    }

    /// <summary>
    /// Resolves the current entry to its prefab without advancing; returns null when the lookup has
    /// no prefab for that type.
    /// </summary>
    public GimmickTypeAbstract GetNextGimmick()
    {
        var gimmickSetMap = m_CurrentGimmickSet;
        var gimmickSet = gimmickSetMap [ m_CurrentGimmickSetIndex ];
        var gimmickStatus = gimmickSet.GimmickStatusList [ m_CurrentGimmickTypeIndex ];
        var gimmickType = gimmickStatus.GimmickType;

        GimmickTypeAbstract gimmick;
        if ( !m_GimmickPrefabMap.TryGetValue( gimmickType, out gimmick ) )
        {
            return null;
        }
        return gimmick;
    }

    /// <summary>
    /// Cleared count 0 gives the tutorial list, 1 easy, 2 normal, and anything higher hard.
    /// </summary>
    List<GimmickSet> GetGimmickSetMap()
    {
        List<GimmickSet> gimmickSetMap = new List<GimmickSet>();
        if ( m_ClearGimmickSetCount < TUTORIAL_GIMMICK_SET_STANDBY_COUNT )
        {
            gimmickSetMap = GimmickSetTutorialMap;
        }
        else if ( m_ClearGimmickSetCount < 2 )
        {
            gimmickSetMap = GimmickSetEasyMap;
        }
        else if ( m_ClearGimmickSetCount < 3 )
        {
            gimmickSetMap = GimmickSetNormalMap;
        }
        else
        {
            gimmickSetMap = GimmickSetHardMap;
        }

        return gimmickSetMap;
    }

    /// <summary>
    /// Returns the bonus list or null; on a bonus it records the count and raises the UI notice.
    /// </summary>
    List<GimmickSet> GetBonusGimmickSetMap()
    {
        // スコアが切りの良い数字になる度にボーナスギミック
        if ( GameController.I.Score % 10 != 0 && Mathf.FloorToInt( Mathf.Floor( ( GameController.I.Score + 10 ) / 10 ) ) % 5 == 0 )
        {
            // Score trace: 45 % 10 is 5, and (45 + 10) / 10 floors to 5, which divides by 5, so a
            // bonus is chosen. Scores 41 to 49 and 91 to 99 qualify, while 40, 50 and 51 do not,
            // and this rule ignores the interval.
            m_LastBonusGimmickSetCount = m_ClearGimmickSetCount;
            GameController.I.UICamera.ShowBonusNotification = true;
            return GimmickSetBonusMap;
        }
        // ボーナスインターバルが通過されていてある程度の確立でボーナスを返す
        if ( m_ClearGimmickSetCount > 0 && m_ClearGimmickSetCount - m_LastBonusGimmickSetCount > BONUS_GIMMICKSET_INTERVAL )
        {
            // Odds rise with the count: 1 in 20 below 3, 1 in 10 for 3 and 4, 1 in 8 for 5 and 6,
            // 1 in 6 from 7. After a bonus at count 5, the next random one needs count 9.
            if ( ( m_ClearGimmickSetCount < 3 && UnityEngine.Random.Range( 0, 20 ) == 0 ) ||
                ( m_ClearGimmickSetCount >= 3 && m_ClearGimmickSetCount < 5 && UnityEngine.Random.Range( 0, 10 ) == 0 ) ||
                ( m_ClearGimmickSetCount >= 5 && m_ClearGimmickSetCount < 7 && UnityEngine.Random.Range( 0, 8 ) == 0 ) ||
                ( m_ClearGimmickSetCount >= 7 && UnityEngine.Random.Range( 0, 6 ) == 0 ) )
            {
                m_LastBonusGimmickSetCount = m_ClearGimmickSetCount;
                GameController.I.UICamera.ShowBonusNotification = true;
                return GimmickSetBonusMap;
            }
        }
        return null;
    }

	//GimmickSetをソースから読み込んで
    // Tutorial
    // Easy
    // Normal
    // Hard
    // Bonus
    // に分ける
    void LoadGimmickSet( GimmickSetMapTypes gimmickSetMapType )
    {
        var gimmickSetMap = new List<GimmickSet>();

        // Each line of the resource becomes one set, and its Id is the line number counted from 0.
        var gimmickSetTextAsset = Resources.Load( "GimmickSet/" + m_GimmickSetNames[gimmickSetMapType] ) as TextAsset;
        var reader = new StringReader( gimmickSetTextAsset.text );
        string text;
        int count = 0;

        // csvを頭から読み出し意味不明な数字を見てパースする
        while ((text = reader.ReadLine()) != null)
        {
            // 第一のパラメータがギミックタイプ
            // 第二のパラメータが通過方向
            // 通過方向が無い場合はNとして扱う
			var array = Array.ConvertAll( text.Split( ',' ), v =>
            {
				GimmickStatus status = null;

				// A field is a bare type number read as N, or number:reverse with a GimmickReverse
				// member name after the colon, such as 10:R; a blank field makes int.Parse throw.
				if (v.IndexOf (':') > 0) {
					string[] parts = v.Split (':');
					status = new GimmickStatus (( GimmickType )( int.Parse ( parts [ 0 ] ) ), ( GimmickReverse )Enum.Parse ( typeof ( GimmickReverse ), parts [ 1 ] ) );
				} else {
					status = new GimmickStatus ( ( GimmickType ) ( int.Parse ( v) ), GimmickReverse.N );
				}
				return status;

            } );

            GimmickSet tempGimmickSet = new GimmickSet( count, new List<GimmickStatus>( array ) );
            gimmickSetMap.Add( tempGimmickSet );
            count++;
        }

        // Assigning here replaces whatever list the inspector held.
        switch ( gimmickSetMapType )
        {
            case GimmickSetMapTypes.GIMMICKSET_TUTORIAL:
                GimmickSetTutorialMap = gimmickSetMap;
                break;
            case GimmickSetMapTypes.GIMMICKSET_EASY:
                GimmickSetEasyMap = gimmickSetMap;
                break;
            case GimmickSetMapTypes.GIMMICKSET_NORMAL:
                GimmickSetNormalMap = gimmickSetMap;
                break;
            case GimmickSetMapTypes.GIMMICKSET_HARD:
                GimmickSetHardMap = gimmickSetMap;
                break;
            case GimmickSetMapTypes.GIMMICKSET_BONUS:
                GimmickSetBonusMap = gimmickSetMap;
                break;
            default:
                break;
        }
    }

    public Dictionary<GimmickType, GimmickTypeAbstract> ConvertGimmickPrefabModelList( List<GimmickPrefabModel> list )
    {
        // A type listed twice in m_GimmickPrefabModelList makes ToDictionary throw.
        return m_GimmickPrefabModelList.ToDictionary( map => map.GimmickType, map => map.GimmickTypePrefab );
    }

    private void Start()
    {
        m_guiStyle = new GUIStyle();
        m_guiStyle.fontSize = 25;										//	文字サイズ
        GUIStyleState style = new GUIStyleState();
        style.textColor = Color.black;									//	文字色
        m_guiStyle.normal = style;
        // Opens the first one-second window counted by Update.
        m_nextTime = Time.time + 1f;									//	現在の時間＋１秒をセット（このタイミングでFPS計算をする
    }

    private void Update()
    {
        m_frameCount++;

        if (Time.time >= m_nextTime)
        {
            m_fps = m_frameCount;	//１秒ごとにFPS計算を行う
            m_frameCount = 0;
            // Stepping from the previous mark instead of from Time.time keeps the windows on
            // whole-second steps.
            m_nextTime += 1f;				//次に時間を計算するタイミングを１秒後に設定
        }
    }

    void OnGUI()
    {
      if (!Property.release)
      {
        // Shows the current set index and the last second's frame count, only when
        // Property.release is false.
        GUI.Label(new Rect(140, 5, 100, 20), "生成中ID：" + m_CurrentGimmickSetIndex + "\nFPS：" + m_fps, m_guiStyle);	//	FPS表示
      }
    }
}
