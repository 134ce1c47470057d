/*
 * Application-wide singleton that owns the scene references to the UI, game, sound and ranking
 * controllers, and the screen state machine. Singleton's Awake calls Init, so the play counter
 * reset, save loading and state registration all happen at Awake. Each screen state is registered
 * with this manager passed as its owner. Start then switches to the menu state. The language
 * helpers map a Japanese device to Japanese and every other language to English.
 */
using UnityEngine;

/// <summary>
/// アプリ全体の管理(起動処理と画面ステート)
/// </summary>
public class ApplicationManager : Singleton<ApplicationManager>
{
	public enum STATE
	{
		MENU,
		GAME,
		RESULT,
		RANKING,
		ROBBY,
		SETTING,
		CHANGE_NINJA,
		FORTUNE_TELLING,
	}

	[SerializeField]
	private UIManager m_UI;
	[SerializeField]
	private GameController m_GameControl;
	[SerializeField]
	private SoundManager m_Sound;
	[SerializeField]
	private RankingController m_Ranking;

	private StateManager<STATE, ApplicationManager> m_State;

	/// <summary> 起動してからのプレイ回数 </summary>
	public static int NowPlayCount;

	public StateManager<STATE, ApplicationManager> State { get { return m_State; } }
	public UIManager UI { get { return m_UI; } }
	public GameController GameControl { get { return m_GameControl; } }
	public SoundManager Sound { get { return m_Sound; } }
	public RankingController Ranking { get { return m_Ranking; } }

	/// <summary> 表示言語(日本語以外は英語) </summary>
	public static MessageData.LANGUAGE CurrentLanguage
	{
		get
		{
			if (Property.language == SystemLanguage.Japanese)
			{
				return MessageData.LANGUAGE.JAPAN;
			}
			return MessageData.LANGUAGE.ENGLISH;
		}
	}

	/// <summary> APIに渡す言語 ("ja", "en") </summary>
	public static string CurrentLangQuery
	{
		get { return MessageData.GetCurrentSuffix(CurrentLanguage); }
	}

	protected override void Init()
	{
		base.Init();

		// The counter is static and not saved, so it counts plays only since this manager last
		// woke.
		NowPlayCount = 0;

		// セーブデータ読み込み(システムセーブデータも読まれる)
		CustomSaveData.Load();

		m_State = new StateManager<STATE, ApplicationManager>();
		m_State.AddState(STATE.MENU, typeof(AppStateMenu), this);
		m_State.AddState(STATE.GAME, typeof(AppStateGame), this);
		m_State.AddState(STATE.RESULT, typeof(AppStateResult), this);
		m_State.AddState(STATE.RANKING, typeof(AppStateRanking), this);
		m_State.AddState(STATE.ROBBY, typeof(AppStateRobby), this);
		m_State.AddState(STATE.SETTING, typeof(AppStateSetting), this);
		m_State.AddState(STATE.CHANGE_NINJA, typeof(AppStateChangeNinja), this);
		m_State.AddState(STATE.FORTUNE_TELLING, typeof(AppStateFortuneTelling), this);
	}

	private void Start()
	{
		// Start follows Awake, so the state machine built in Init exists before the first state
		// change.
		m_State.Change(STATE.MENU);
	}
}
