/*
 * Moves an ink line vertically during the GAME and TUTORIAL states by writing a computed Y into
 * the object's position in LateUpdate. In the tutorial it holds low, then it rises to the normal
 * view height and creeps toward the death height over 20 seconds. Past a threshold it warns the
 * player, and at the top the player loses. Callers start a recover by setting IsRecoverEffect,
 * VirticalMoveStartTime and the start height, and the ink then slides back down to the view height
 * over 2 seconds.
 */
using UnityEngine;

public class Ink : Singleton<Ink> {

  /// <summary>
  /// 通常時のインクの高さ
  /// </summary>
  public const float PLAYER_VIEW_POSITION = -7.2f;

  /// <summary>
  /// チュートリアル開始時のインクの高さ
  /// </summary>
  private const float TUTORIAL_VIEW_POSITION = -10f;

  /// <summary>
  /// 死亡時のインクの高さ
  /// </summary>
  private const float PLAYER_DEAD_POSITION = -4.3f;

  private const float PLAYER_WARNING_POSITION = -6f;
  /// <summary>
  /// Height written to the transform each LateUpdate; X and Z keep their current values.
  /// </summary>
  private float m_InkPositionY;
  /// <summary>
  /// Time.time at which the current lerp phase began; each phase measures its progress from it.
  /// </summary>
  private float m_VirticalMoveStartTime;
  private bool m_IsTutorialEffectEnd;
  private bool m_IsRecoverEffect;
  /// <summary>
  /// Height the recover slide starts from; during the creep phase it tracks the current height.
  /// </summary>
  private float m_RecoverEffectDiffPositonY;
  [SerializeField] private GameObject m_InkSprite;

  public float InkPositionY {
    get { return m_InkPositionY; }
    set { m_InkPositionY = value; }
  }

  public float VirticalMoveStartTime {
    get { return m_VirticalMoveStartTime; }
    set { m_VirticalMoveStartTime = value; }
  }

  public bool IsTutorialEffectEnd {
    get { return m_IsTutorialEffectEnd; }
    set { m_IsTutorialEffectEnd = value; }
  }

  public bool IsRecoverEffect {
    get { return m_IsRecoverEffect; }
    set { m_IsRecoverEffect = value; }
  }

  public float RecoverEffectDiffPositonY {
    get { return m_RecoverEffectDiffPositonY; }
    set { m_RecoverEffectDiffPositonY = value; }
  }

  protected override void Init() {
    base.Init();
  }

  // Use this for initialization
  private void Start() {
  }

  // Update is called once per frame
  private void Update() {
  }

  private void LateUpdate() {
    // Outside GAME and TUTORIAL the ink stays where it last was.
    if (GameController.I.GetCurrentStateNo() != GameController.STATE.GAME &&
        GameController.I.GetCurrentStateNo() != GameController.STATE.TUTORIAL) {
      return;
    }
    UpdateInkPosition();
    transform.position =
      new Vector3(transform.position.x, m_InkPositionY, transform.position.z);
  }

  public void UpdateInkPosition() {
    // The start time is refreshed every tutorial frame, so the rise afterwards is timed from the
    // last tutorial frame.
    if (GameController.I.GetCurrentStateNo() == GameController.STATE.TUTORIAL) {
      m_InkPositionY = TUTORIAL_VIEW_POSITION;
      m_VirticalMoveStartTime = Time.time;
      m_IsTutorialEffectEnd = false;
      return;
    }
    if (!m_IsTutorialEffectEnd) {
      // SetActive falseでアルファが透明からはじまってしまうため
      m_InkSprite.SetActive(true);
      // Rises from -10 to -7.2 in about 0.71 s, when the ratio reaches 1. For example, at 0.5 s
      // the ratio is 0.7, giving -10 + 0.7 × 2.8 = -8.04; Lerp clamps past 1.
      float timeRatio = (Time.time - m_VirticalMoveStartTime) * 1.4f;
      float positionY = Mathf.Lerp(TUTORIAL_VIEW_POSITION,
                                   PLAYER_VIEW_POSITION, timeRatio);
      m_InkPositionY = positionY;
      if (timeRatio >= 1f) {
        m_IsTutorialEffectEnd = true;
        // Restarting the clock makes the creep phase begin at ratio 0.
        m_VirticalMoveStartTime = Time.time;
      }
    } else {
      if (m_IsRecoverEffect) {
        // Slides over 2 s; for example, from -5 at 1 s the ratio is 0.5, giving -6.1. At the end
        // the clock restarts, so the creep begins from the view height again.
        float timeRatio = (Time.time - m_VirticalMoveStartTime) / 2f;
        float positionY = Mathf.Lerp(m_RecoverEffectDiffPositonY,
                                     PLAYER_VIEW_POSITION, timeRatio);
        m_InkPositionY = positionY;
        if (timeRatio >= 1f) {
          m_IsRecoverEffect = false;
          m_VirticalMoveStartTime = Time.time;
          Player.I.StopSpeedUpEffect();
        }
      } else {
        // Creeps from -7.2 to -4.3 over 20 s, about 0.145 per second. The warning height of -6 is
        // reached at a ratio of 1.2 / 2.9 ≈ 0.41, about 8.3 s in; Lerp clamps the result at -4.3.
        float timeRatio = (Time.time - m_VirticalMoveStartTime) / 20f;
        float positionY = Mathf.Lerp(PLAYER_VIEW_POSITION,
                                     PLAYER_DEAD_POSITION, timeRatio);
        m_RecoverEffectDiffPositonY = positionY;
        m_InkPositionY = positionY;
        // EnableWarning is called on every frame while the height is at or above -6.
        if (positionY >= PLAYER_WARNING_POSITION) {
          // プレイヤー警告状態へ
          Player.I.EnableWarning();
        }
        // Reaching -4.3 makes the player lose and clears the recover start height.
        if (positionY >= PLAYER_DEAD_POSITION) {
          Player.I.Lose();
          m_RecoverEffectDiffPositonY = 0f;
        }
      }
    }
  }

  public void SetRecoverStartDiffPositionY() {
    // Captures the current height so that a recover slide begins where the ink is.
    m_RecoverEffectDiffPositonY = m_InkPositionY;
  }

  public void DisabledInkSprite() {
    // The sprite is reactivated on each frame of the post-tutorial rise, so hiding it holds only
    // outside that phase.
    m_InkSprite.SetActive(false);
  }
}
