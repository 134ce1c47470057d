/*
 * Runs the guided first play. OnEnter resets the game like Game_State_Init, hides the UI and
 * score, shows the tutorial camera and fades the stage in. FixedUpdate advances background and
 * stage, and in INIT plays the player's appearance effect once, whose callback unlocks lane moves.
 * Once lanes are unlocked and IsEndTutorial is set, a touch or click picks the lane the tutorial
 * animator fades out on.
 */
using UnityEngine;

public class Game_State_Tutorial : State<GameController> {

  /// <summary>
  /// Steps held in m_State; ChangeState moves between them, and NUM is set once the player taps to
  /// leave.
  /// </summary>
  public enum STATE {
    INIT = 0,
    LEFT_LANE,
    CENTER_LANE,
    RIGHT_LANE,
    NUM,
  }

  // マスクした部分の暗くなる度合い
  private Color m_DefaultColor = new Color(0f, 0f, 0f, 0.4f); // r, g, b, a
  private STATE m_State;
  private GameUI m_ui;
  private Camera m_TutorialCamera;
  private bool m_Inited;
  /// <summary>
  /// Keeps the INIT step from restarting ShowPlayer and PlayApperEffect on every FixedUpdate tick.
  /// </summary>
  private bool m_PlayingApperEffect;
  private GameObject m_Tutorial;
  private Animator m_TutorialAnimator;
  private GameObject m_LeftMask;
  private GameObject m_CenterMask;
  private GameObject m_RightMask;
  private GameObject m_TapButton;
  private Animator m_GuideAnimator;
  private GameObject m_Stage;
  private SpriteRenderer m_TitleSpriteRenderer;
  private Material m_Material;

  // Class Methods -----------------------------------------------
  private void Awake() {
    // FindChild returns null for a missing name, so renaming any of these children in the scene
    // makes Awake throw.
    m_Tutorial =
      GameController.I.GameRootObject.transform.FindChild("Tutorial").gameObject;
    m_TutorialAnimator = m_Tutorial.GetComponent<Animator>();

    m_LeftMask = m_Tutorial.transform.FindChild("LeftMask").gameObject;
    m_CenterMask = m_Tutorial.transform.FindChild("CenterMask").gameObject;
    m_RightMask = m_Tutorial.transform.FindChild("RightMask").gameObject;
    m_TapButton = m_Tutorial.transform.FindChild("TapButton").gameObject;
    m_Material = Resources.GetBuiltinResource<Material>("Sprites-Default.mat");

    m_GuideAnimator = m_TapButton.GetComponent<Animator>();

    m_Stage =
      GameController.I.GameRootObject.transform.FindChild("Stage").gameObject;

    m_TitleSpriteRenderer =
      m_Tutorial.transform.FindChild("Title").GetComponent<SpriteRenderer>();

    // Reset once when the component wakes, not on each entry.
    GameController.I.TutorialLoopCount = 0;
  }

  public override void OnEnter() {
    m_Tutorial.SetActive(true);
    m_LeftMask.GetComponent<SpriteRenderer>().material = m_Material;
    m_CenterMask.GetComponent<SpriteRenderer>().material = m_Material;
    m_RightMask.GetComponent<SpriteRenderer>().material = m_Material;
    m_TapButton.GetComponent<SpriteRenderer>().material = m_Material;
    m_State = STATE.INIT;

    // Same reset as Game_State_Init, except InitPlayer(true), TutorialLane 0 and the stage fade.
    Owner.StartGame();
    StartCoroutine(
      waitAndRun(Time.deltaTime, () => { GameController.IsPause = false; }));
    // StageObject 破棄
    StageManager.I.DestroyStageObject();
    // Player初期化
    Player.I.ResetLoseSprites();
    // ゲームデータ初期化
    GameController.I.ResetGameData();
    // 背景初期化
    BackgroundManager.I.InitStage();
    // ステージ初期化
    StageManager.I.InitStage();
    // アイテム削除
    ItemManager.I.RemoveMoveItems();
    // ギミックデータ初期化
    GimmickManager.I.InitGimmickData();
    // プレイヤー初期化
    Player.I.InitPlayer(true);
    // チュートリアル初期レーン
    Player.I.TutorialLane = 0;
    // ステージをフェードイン
    FadeStage();
    // BGM再生
    App.Sound.FadeBGM("GAME", 1.0f, SoundManager.SOUND_KIND.BGM_00);
    // UI取得
    m_ui = GameController.I.UICamera;
    if (m_ui != null) {
      // UI非表示
      m_ui.GetCamera().enabled = false;
    }
    // TutorialCamera取得
    m_TutorialCamera = GameController.I.TutorialCamera;
    if (m_TutorialCamera != null) {
      // チュートリアルカメラ表示
      m_TutorialCamera.enabled = true;
    }
    InGameScore.I.gameObject.SetActive(false);

    // 初期化済みフラグをtrueに
    m_Inited = true;

    // プレイヤー登場演出開始
    m_PlayingApperEffect = false;

    m_TitleSpriteRenderer.sprite = null;
    // With a saved tutorialFlag, the tap check in FixedUpdate can fire as soon as lanes unlock.
    GameController.I.IsEndTutorial = CustomSaveData.save_field.tutorialFlag;
  }

  /// <summary>
  /// Hides each direct child's sprite and snaps stage alpha to 0 with a zero-time iTween, whose
  /// oncomplete calls FadeInStage by name on this object.
  /// </summary>
  private void FadeStage() {
    foreach (Transform child in m_Stage.transform) {
      SpriteRenderer childSprite = child.GetComponent<SpriteRenderer>();
      if (childSprite != null) {
        childSprite.enabled = false;
      }
    }
    iTween.FadeTo(
      m_Stage,
      iTween.Hash("a", 0f, "time", 0f,
                  "oncomplete", "FadeInStage", "oncompletetarget",
                  this.gameObject));
  }

  /// <summary>
  /// Called only through iTween's oncomplete string, so renaming it silently breaks the fade; it
  /// shows the sprites and fades alpha to 1 over one second.
  /// </summary>
  private void FadeInStage() {
    foreach (Transform child in m_Stage.transform) {
      SpriteRenderer childSprite = child.GetComponent<SpriteRenderer>();
      if (childSprite != null) {
        childSprite.enabled = true;
      }
    }
    iTween.FadeTo(
      m_Stage,
      iTween.Hash("a", 1f, "time", 1f));
  }

  public override void OnExit() {
    m_Inited = false;
    m_Tutorial.SetActive(false);
    m_TutorialCamera = GameController.I.TutorialCamera;
    if (m_TutorialCamera != null) {
      // チュートリアルカメラ非表示
      m_TutorialCamera.enabled = false;
    }
  }

  private void FixedUpdate() {
    // m_Inited is set at the end of OnEnter and cleared in OnExit.
    if (!m_Inited) {
      return;
    }
    BackgroundManager.I.UpdatStageData();
    StageManager.I.UpdateStageData();

    // 開始タップ判定
    if (GameController.I.IsEndTutorial &&
        Player.I.CanMoveLane == LANE.ALL) {
      CustomSaveData.save_field.tutorialFlag = true;
      m_TutorialAnimator.SetTrigger("TapStart");
      if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
        Vector3 inputPosition = Vector3.zero;
        // A touch takes precedence over the mouse; both give screen coordinates.
        if (Input.touchCount > 0) {
          inputPosition = Input.touches[0].position;
        } else if (Input.GetMouseButton(0)) {
          inputPosition = Input.mousePosition;
        }
        Player.I.TutorialLane = Player.I.GetTargetLane(inputPosition);
        // The callback runs once; later ticks with m_State already NUM skip it, and the return
        // skips the INIT switch.
        ChangeState(STATE.NUM, () => {
          m_TutorialAnimator.SetInteger("TutorialFadeOut", Player.I.TutorialLane);
        });
        return;
      }
    }

    // 次Stateへ
    switch (m_State) {
      // プレイヤー登場演出
      case STATE.INIT:
        GameController.I.UICamera.PauseButtonCollider.enabled = false;

        if (!m_PlayingApperEffect) {
          Player.I.ShowPlayer();
          // The callback moves to LEFT_LANE and sets CanMoveLane to LANE.ALL, which the tap check
          // above waits for.
          Player.I.PlayApperEffect(() => {
            ChangeState(STATE.LEFT_LANE, () => {
              // プレイヤー移動可能に
              Player.I.CanMoveLane = LANE.ALL;
              m_TutorialAnimator.SetTrigger("RightFadeIn");
            });
          });
          m_PlayingApperEffect = true;
        }
        break;
    }
  }

  // State状態変更
  private void ChangeState(STATE state, System.Action callback) {
    // Calls back only on a real change: a second ChangeState(NUM, ...) does nothing.
    if (m_State != state) {
      m_State = state;
      callback();
    }
  }
}
