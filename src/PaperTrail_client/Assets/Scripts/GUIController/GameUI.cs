using System.Collections.Generic;
using UnityEngine;

public class GameUI : EX2D_GUIController {

  public GameObject m_Ad;
  [SerializeField] private UILabel m_ItemCount;
  [SerializeField] private List<GameObject> m_PlayerLifes;
  private static GameUI sInstance;
  private int m_MaxPlayerLife;
  [SerializeField] private Animator m_BonusNotification;
  private bool m_ShowBonusNotification;
  [SerializeField] private BoxCollider m_PauseButtonCollider;

  public UILabel ItemCount {
    get { return m_ItemCount; }
    set { m_ItemCount = value; }
  }
  public int MaxPlayerLife {
    get { return m_MaxPlayerLife; }
    set { m_MaxPlayerLife = value; }
  }

  public Animator BonusNotification {
    get { return m_BonusNotification; }
  }

  public bool ShowBonusNotification {
    get { return m_ShowBonusNotification; }
    set { m_ShowBonusNotification = value; }
  }

  public BoxCollider PauseButtonCollider {
    get { return m_PauseButtonCollider; }
    set { m_PauseButtonCollider = value; }
  }

  public static GameUI I {
    get { return sInstance; }
  }

  public override void Initialize() {
    sInstance = this;

    // リリースしているなら広告の display を false にする
    if (Property.release && m_Ad != null) {
      m_Ad.SetActive(false);
    }
  }

  /// <summary>
  /// UIの表示(current state を Opened と Closed の間のみ変更する)
  /// </summary>
  public override void Open(string animationName) {
    base.Open(animationName);
  }

  /// <summary>
  /// 表示中のUIを閉じる
  /// </summary>
  public override void Close(string animationName) {
    base.Close(animationName);
  }

  /// <summary>
  /// 'Openシーケンス'
  /// </summary>
  protected override void PlayOpenAnimation(string animationName) {
    base.PlayOpenAnimation(animationName);
  }

  /// <summary>
  /// 'Closeシーケンス'
  /// </summary>
  /// <param name="animationName">Animation.</param>
  protected override void PlayCloseAnimation(string animationName) {
    base.PlayCloseAnimation(animationName);
  }

  //オープンした際の処理
  //OpenController()>Open()>OnOpened()
  public override void OnOpened() {
    base.OnOpened();
  }

  //クローズした際の処理
  //CloseController()>Close()>OnCloseEnded()
  public override void OnClosed() {
    base.OnClosed();
  }

  // ゲームポーズ
  public void PressPause() {
    App.Sound.PlaySE("OK");
    GameController.I.ApplyPause();
  }

  // ゲームリトライ
  public void PressRetry() {
    App.Sound.PlaySE("RETRY");
    GameController.I.ApplyRetry();
  }

  // ゲームスキップ
  public void PressSkip() {
    App.Sound.PlaySE("RETRY");
    GameController.I.ApplySkip();
  }

  // タイトルボタン
  public void PressTitle() {
    // The exit sound plays only when GotoTitle reports success.
    if (GameController.I.GotoTitle()) {
      App.Sound.PlaySE("OUT");
    }
  }

  protected override void OnUpdateMain() {
  }

  public void InitPlayerLife(int maxLife) {
    m_MaxPlayerLife = maxLife;
    // Every icon gets the life sprite of the current ninja type, so NinjaInfoMap needs an entry
    // for that type.
    NinjaInfo info =
      NinjaManager.I.NinjaInfoMap[GameController.I.CurrentNinjaType];
    for (int i = 0; i < m_PlayerLifes.Count; i++) {
      GameObject lifeIcon = m_PlayerLifes[i];
      lifeIcon.GetComponent<UISprite>().spriteName = info.PlayerLifeSpriteName;
      // Icons with an index below maxLife are shown. For example, maxLife 3 with five icons shows
      // 0 to 2 and hides 3 and 4; a maxLife above the list size shows all of them.
      if (i < maxLife) {
        lifeIcon.SetActive(true);
      } else {
        lifeIcon.SetActive(false);
      }
    }
  }

  public void SubPlayerLife() {
    for (int i = 0; i < m_PlayerLifes.Count; i++) {
      // Reads the current life from GameController rather than counting down, so PlayerLife 2
      // shows icons 0 and 1. Sprites are set only in InitPlayerLife.
      if (i < GameController.I.PlayerLife) {
        m_PlayerLifes[i].SetActive(true);
      } else {
        m_PlayerLifes[i].SetActive(false);
      }
    }
  }
}
