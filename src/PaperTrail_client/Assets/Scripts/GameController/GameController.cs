/*
 * Drives each play through a state machine of six states, keyed by STATE and built in Awake once
 * the save data is loaded. The Apply methods and the private handlers below move it between
 * states, setting Time.timeScale and the public static IsPause and IsGameOver flags on the way.
 * ExitGame and RestartGame are the two shared tear-down paths, and every fade-out handler ends in
 * one of them. The remaining handlers build share texts and ranking data from the saved scores.
 */
using UnityEngine;
using Message;

/// <summary>
/// ゲーム本編の進行を管理する
/// WAIT(メニュー等) -> TUTORIAL(開始演出、タップ待ち) -> INIT -> GAME <-> PAUSE -> RESULT
/// UIからのメッセージ(App.GameControl.SendMessage)もここで受ける
/// </summary>
public class GameController : GameControllerBase {

  /// <summary>
  /// Each value is registered with its own Game_State class in Awake. WAIT is the start state, and
  /// GetCurrentStateNo also reports it before Awake has run.
  /// </summary>
  public enum STATE {
    WAIT,
    INIT,
    TUTORIAL,
    GAME,
    PAUSE,
    RESULT,
  }

  // Public Fields (ホストが設定) ---------------------------------
  public GameUI UICamera;
  public Camera TutorialCamera;
  public Camera GameCamera;
  public GameObject GameRootObject;

  /// <summary>
  /// Static, so they can be read without the instance. Awake, StartGame, ExitGame, RestartGame,
  /// ApplyPause and the fade handlers all write IsPause.
  /// </summary>
  public static bool IsPause;
  public static bool IsGameOver;

  // Private Fields ----------------------------------------------
  private static GameController sInstance;
  private StateManager<STATE, GameController> m_StateManager;

  private int m_Score;
  private int m_ItemCount;
  /// <summary>
  /// Lane 2 is the starting lane, and ResetGameData puts both lane fields back to it.
  /// </summary>
  private int m_CurrentLane = 2;
  private int m_BeforeLane = 2;
  private int m_PlayerLife;
  private int m_PlayerSpeedIndex;
  private bool m_IsMaxSpeed;
  private int m_CurrentStageCount;
  private int m_CurrentBackgroundCount;
  private int m_GimmickSetCount;
  private NinjaType m_CurrentNinjaType = NinjaType.NORMAL;
  private bool m_IsResultVisited;
  private bool m_CanScoreAnimationPlay;
  private bool m_IsEndTutorial;
  private int m_TutorialLoopCount;
  private bool m_IsUltimate;
  private int m_GamePlayCount;

  // Properties --------------------------------------------------
  public static GameController I {
    // If read before Awake has assigned the instance, it falls back to a scene search and caches
    // the result.
    get {
      if (sInstance == null) {
        sInstance = FindObjectOfType<GameController>();
      }
      return sInstance;
    }
  }

  public int Score { get { return m_Score; } set { m_Score = value; } }
  // 所持アイテム数(起動時にセーブデータから読む)
  public int ItemCount {
    get { return m_ItemCount; }
    set {
      m_ItemCount = value;
      // リザルトの保存後に届いたアイテム(飛んでいる途中で拾ったもの)もセーブする
      if (GetCurrentStateNo() == STATE.RESULT && m_IsResultVisited) {
        CustomSaveData.save_field.ItemCount = value;
        CustomSaveData.Save();
      }
    }
  }
  public int CurrentLane { get { return m_CurrentLane; } set { m_CurrentLane = value; } }
  public int BeforeLane { get { return m_BeforeLane; } set { m_BeforeLane = value; } }
  public int PlayerLife { get { return m_PlayerLife; } set { m_PlayerLife = value; } }
  public bool IsMaxSpeed { get { return m_IsMaxSpeed; } set { m_IsMaxSpeed = value; } }
  public int CurrentStageCount { get { return m_CurrentStageCount; } set { m_CurrentStageCount = value; } }
  public int CurrentBackgroundCount { get { return m_CurrentBackgroundCount; } set { m_CurrentBackgroundCount = value; } }
  public int GimmickSetCount { get { return m_GimmickSetCount; } set { m_GimmickSetCount = value; } }
  public bool IsResultVisited { get { return m_IsResultVisited; } set { m_IsResultVisited = value; } }
  public bool CanScoreAnimationPlay { get { return m_CanScoreAnimationPlay; } set { m_CanScoreAnimationPlay = value; } }
  public bool IsEndTutorial { get { return m_IsEndTutorial; } set { m_IsEndTutorial = value; } }
  public int TutorialLoopCount { get { return m_TutorialLoopCount; } set { m_TutorialLoopCount = value; } }
  public bool IsUltimate { get { return m_IsUltimate; } set { m_IsUltimate = value; } }
  public int GamePlayCount { get { return m_GamePlayCount; } set { m_GamePlayCount = value; } }

  // timeScaleに影響されない経過時間
  public float RealDeltaTime { get { return Time.unscaledDeltaTime; } }

  // スピードレベル(クリアラインを切ると上がる)
  public int PlayerSpeedIndex { get { return m_PlayerSpeedIndex; } set { m_PlayerSpeedIndex = value; } }

  // 選択中の忍者
  public NinjaType CurrentNinjaType { get { return m_CurrentNinjaType; } set { m_CurrentNinjaType = value; } }

  // Class Methods -----------------------------------------------
  private void Awake() {
    sInstance = this;
    IsPause = false;
    IsGameOver = false;

    // Load must come first, because the item count is read from save_field on the next line.
    CustomSaveData.Load();
    m_ItemCount = CustomSaveData.save_field.ItemCount;

    m_StateManager = new StateManager<STATE, GameController>();
    m_StateManager.AddState(STATE.WAIT, typeof(Game_State_Wait), this);
    m_StateManager.AddState(STATE.INIT, typeof(Game_State_Init), this);
    m_StateManager.AddState(STATE.TUTORIAL, typeof(Game_State_Tutorial), this);
    m_StateManager.AddState(STATE.GAME, typeof(Game_State_Game), this);
    m_StateManager.AddState(STATE.PAUSE, typeof(Game_State_Pause), this);
    m_StateManager.AddState(STATE.RESULT, typeof(Game_State_Result), this);
    // WAIT is entered only once all six states exist.
    m_StateManager.Change(STATE.WAIT);
  }

  private void Update() {
    // チュートリアルで開始タップされたらゲーム開始 (TUTORIAL -> INIT -> GAME)
    if (GetCurrentStateNo() == STATE.TUTORIAL && Player.I != null &&
        Player.I.TutorialLane > 0) {
      ChangeState(STATE.INIT);
    }
  }

  public void ChangeState(STATE state) {
    // Any other target state goes straight to the state manager without a check.
    if (state == STATE.RESULT) {
      // リザルトへはプレイ中から一度だけ
      if (GetCurrentStateNo() != STATE.GAME) {
        return;
      }
      // Set before the change, so code that runs on entering RESULT already sees the game as over.
      IsGameOver = true;
    }
    m_StateManager.Change(state);
  }

  public STATE GetCurrentStateNo() {
    // Null-safe: before Awake, both getters report WAIT.
    return m_StateManager == null ? STATE.WAIT : m_StateManager.CurrentStateNo;
  }

  public STATE GetPrevStateNo() {
    return m_StateManager == null ? STATE.WAIT : m_StateManager.PrevStateNo;
  }

  /// <summary> プレイ開始(各Stateが1フレーム後にポーズを解除する) </summary>
  public void StartGame() {
    // Puts scaled time back to normal in case ApplyPause left it at 0.
    Time.timeScale = 1f;
    IsPause = true;
    IsGameOver = false;
    m_IsResultVisited = false;
    Player.I.EnableTrail();
  }

  /// <summary> 1プレイ分のデータを初期化 </summary>
  public void ResetGameData() {
    // Resets only per-play values. Item count, life, play count, the chosen ninja, the tutorial
    // fields and m_IsResultVisited keep their values.
    m_Score = 0;
    m_CurrentLane = 2;
    m_BeforeLane = 2;
    m_PlayerSpeedIndex = 0;
    m_IsMaxSpeed = false;
    m_CurrentStageCount = 0;
    m_CurrentBackgroundCount = 0;
    m_GimmickSetCount = 0;
    m_CanScoreAnimationPlay = false;
    m_IsUltimate = false;
  }

  /// <summary> ポーズ(ゲーム中のみ) </summary>
  public void ApplyPause() {
    // The IsPause test stops a second pause from running while already paused.
    if (GetCurrentStateNo() != STATE.GAME || IsPause) {
      return;
    }
    IsPause = true;
    // Freezing scaled time comes before the state change and the menu. OnRequestClosePauseMenu and
    // RestartGame set it back to 1.
    Time.timeScale = 0f;
    Player.I.Pause();
    ChangeState(STATE.PAUSE);
    App.UI.PauseMenu.Open();
  }

  /// <summary> やり直し </summary>
  public void ApplyRetry() {
    // Allowed from every state except WAIT, including PAUSE and RESULT.
    if (GetCurrentStateNo() == STATE.WAIT) {
      return;
    }
    RestartGame();
  }

  /// <summary> チュートリアルのスキップ(案内を終えてタップ待ちへ) </summary>
  public void ApplySkip() {
    if (GetCurrentStateNo() != STATE.TUTORIAL) {
      return;
    }
    // Only marks the tutorial as done and saves the flag. The state stays TUTORIAL until Update
    // sees the start tap.
    m_IsEndTutorial = true;
    CustomSaveData.save_field.tutorialFlag = true;
    CustomSaveData.Save();
  }

  /// <summary> ゲームをやめてタイトルへ。遷移したらtrue </summary>
  public bool GotoTitle() {
    // Returns false, with no side effects, when there is no play to leave.
    if (GetCurrentStateNo() == STATE.WAIT) {
      return false;
    }
    // The controller is back in WAIT before the app switches to its menu state.
    ExitGame();
    App.State.Change(ApplicationManager.STATE.MENU);
    return true;
  }

  /// <summary> プレイを終えて待機へ(メニュー、ロビーへ出るとき) </summary>
  public void ExitGame() {
    Time.timeScale = 1f;
    IsPause = false;
    // These steps run even when already in WAIT. Only the final state change is skipped in that
    // case, so WAIT is not entered again.
    ClosePauseMenu();
    // ポーズボタンはプレイ中だけ
    UICamera.PauseButtonCollider.enabled = false;
    // プレイヤーを止めてステージを片付ける
    Player.I.PauseClose();
    // Zeroing the body's velocity stops the player from moving on once the stage is cleared.
    Player.I.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    StageManager.I.DestroyStageObject();
    ItemManager.I.RemoveMoveItems();
    App.Sound.StopBGM("GAME", 1f);
    if (GetCurrentStateNo() != STATE.WAIT) {
      ChangeState(STATE.WAIT);
    }
  }

  // 新しいプレイを始める
  private void RestartGame() {
    // Unlike ExitGame, it neither destroys the stage objects nor stops the music, and it does not
    // call ResetGameData.
    ClosePauseMenu();
    Time.timeScale = 1f;
    IsPause = true;
    Player.I.PauseClose();
    Player.I.ResetLoseSprites();
    // Reachable from any state, because ChangeState guards only RESULT.
    ChangeState(STATE.TUTORIAL);
  }

  private void ClosePauseMenu() {
    UIPauseMenu pauseMenu = App.UI.PauseMenu;
    // Close runs only on a menu that exists and is active.
    if (pauseMenu != null && pauseMenu.gameObject.activeSelf) {
      pauseMenu.Close();
    }
  }

  // UI Messages -------------------------------------------------
  // ポーズメニューを閉じた: 続きから
  private void OnRequestClosePauseMenu() {
    // Ignored unless paused, so a stray close message in another state changes nothing.
    if (GetCurrentStateNo() != STATE.PAUSE) {
      return;
    }
    Time.timeScale = 1f;
    Player.I.PauseClose();
    ChangeState(STATE.GAME);
  }

  // フェード中はゲームを止めておく
  private void OnRequestTitleFadeStart() {
    // Fade-start handlers only freeze play. The matching fade-out handler does the actual exit or
    // restart.
    IsPause = true;
  }

  private void OnCompleteTitleFadeOut() {
    ExitGame();
  }

  private void OnRequestRobbyFadeStart() {
    IsPause = true;
  }

  private void OnCompleteRobbyFadeOut() {
    ExitGame();
  }

  // エンドレスなのでステージセレクトは新しいプレイ(この後 App が GAME に入り直す)
  private void OnRequestStageSelectFadeStart() {
    IsPause = true;
  }

  private void OnCompleteStageSelectFadeOut() {
    ExitGame();
  }

  private void OnRequestRetryFadeStart() {
    IsPause = true;
  }

  /// <summary>
  /// Retry and next stage both end in RestartGame. Title, lobby and stage select end in ExitGame.
  /// </summary>
  private void OnCompleteRetryFadeOut() {
    RestartGame();
  }

  private void OnCompleteRetryFadeIn() {
    // 開始演出はTUTORIALステートが行う
  }

  // 次のステージ = 新しいプレイ
  private void OnRequestNextStageFadeStart() {
    IsPause = true;
  }

  private void OnCompleteNextStageFadeOut() {
    RestartGame();
  }

  private void OnCompleteNextStageFadeIn() {
  }

  // SNS投稿文(ベストスコア)
  private void OnRequestCreateTwitterMessage() {
    // Texts built outside the result screen use the best score with the common message.
    m_TwitterMessage = CreateShareMessage(false);
  }

  private void OnRequestCreateLineMessage() {
    m_LineMessage = CreateShareMessage(false);
  }

  private void OnRequestCreateWhatsAppMessage() {
    m_WhatsAppMessage = CreateShareMessage(false);
  }

  private void OnRequestCreateGooglePlusMessage() {
    m_GooglePlusMessage = CreateShareMessage(false);
  }

  private void OnRequestCreateFacebookInfo() {
    SetFacebookInfo(false);
  }

  // SNS投稿文(リザルト: 今回のスコア)
  private void OnRequestCreateResultTwitterMessage() {
    m_TwitterMessage = CreateShareMessage(true);
  }

  private void OnRequestCreateResultLineMessage() {
    m_LineMessage = CreateShareMessage(true);
  }

  private void OnRequestCreateResultWhatsAppMessage() {
    m_WhatsAppMessage = CreateShareMessage(true);
  }

  private void OnRequestCreateResultGooglePlusMessage() {
    m_GooglePlusMessage = CreateShareMessage(true);
  }

  private void OnRequestCreateResultFacebookInfo() {
    SetFacebookInfo(true);
  }

  // ランキング送信用のスコア
  private void OnRequestCreateRankingSendData() {
    // The ranking point is always the saved best score, never the last play's score. The two
    // handlers below delegate here.
    SaveData.SystemSaveData.CurrentRankingPoint = CustomSaveData.save_field.bestScore;
  }

  private void OnRequestCreateRankingData() {
    OnRequestCreateRankingSendData();
  }

  private void OnRequestCreateMyHighScore() {
    OnRequestCreateRankingSendData();
  }

  private void SetFacebookInfo(bool isResult) {
    m_Facebook.LinkName = App.UI.GetGameMessage(Game_msg.GAME_TITLE);
    m_Facebook.LinkURL = App.UI.GetGameMessage(Game_msg.ANDROID_URL);
    m_Facebook.Description = CreateShareMessage(isResult);
    // The picture address is the API base, then "img/", the bundle identifier and ".png".
    m_Facebook.PictureURL = Property.ApiUrl + "img/" + Property.BundleIdentifier + ".png";
  }

  // 文面 + ハッシュタグ + URL
  private string CreateShareMessage(bool isResult) {
    // A result score of 45 fails the 100 test and passes the 30 test, giving RESULT_SNS_01_MSG. A
    // score of 100 or more gives 02, and anything below 30 gives 00.
    int score = CustomSaveData.save_field.bestScore;
    Game_msg msg = Game_msg.COMMON_SNS_MSG;
    if (isResult) {
      score = CustomSaveData.save_field.score;
      if (score >= 100) {
        msg = Game_msg.RESULT_SNS_02_MSG;
      } else if (score >= 30) {
        msg = Game_msg.RESULT_SNS_01_MSG;
      } else {
        msg = Game_msg.RESULT_SNS_00_MSG;
      }
    }
    // The score fills the message template's format placeholder. The hashtag and the store link
    // follow, each after a single space.
    return string.Format(App.UI.GetGameMessage(msg), score) + " " +
           App.UI.GetGameMessage(Game_msg.SNS_HASH_TAG) + " " +
           App.UI.GetGameMessage(Game_msg.ANDROID_URL);
  }
}
