/*
 * Supplies framework-level settings for this game and the texts used when sharing to social
 * networks. The static methods report the build's store, which is fixed by a constant, and turn it
 * into the short name sent to the API. The fixed properties answer layout questions such as
 * portrait mode and whether stage select is used. The share texts live in protected fields that
 * start empty and are exposed read-only, so only subclasses can fill them.
 */
using UnityEngine;

/// <summary>
/// ゲームコントローラーの基底(フレームワーク側の設定とSNS投稿用の文面)
/// </summary>
public class GameControllerBase : MonoBehaviour {

  /// <summary> Facebook投稿情報 </summary>
  public class FacebookInfo {
    public string LinkName = string.Empty;
    public string LinkURL = string.Empty;
    public string Description = string.Empty;
    public string PictureURL = string.Empty;
  }

  /// <summary> 配信マーケット </summary>
  public enum MARKET {
    GOOGLE_PLAY,
    AU_ONE,
    T_STORE,
  }

  // このビルドの配信先
  private const MARKET CURRENT_MARKET = MARKET.GOOGLE_PLAY;

  // Protected Fields --------------------------------------------
  protected FacebookInfo m_Facebook = new FacebookInfo();
  protected string m_TwitterMessage = string.Empty;
  protected string m_LineMessage = string.Empty;
  protected string m_WhatsAppMessage = string.Empty;
  protected string m_GooglePlusMessage = string.Empty;

  // Class Methods -----------------------------------------------
  public static MARKET GetMarketKind() {
    return CURRENT_MARKET;
  }

  /// <summary> APIに渡すマーケット名 </summary>
  public static string MarketName() {
    // CURRENT_MARKET is the constant GOOGLE_PLAY, so this returns "google"; the default branch
    // also covers any market not listed.
    switch (GetMarketKind()) {
      case MARKET.AU_ONE:
        return "au";
      case MARKET.T_STORE:
        return "tstore";
      default:
        return "google";
    }
  }

  // Properties --------------------------------------------------
  /// <summary> メニューBGMのキー </summary>
  public string MenuBGM_Key {
    get { return "MENU"; }
  }

  /// <summary> 横画面か(このゲームは縦画面) </summary>
  public bool LandscapeMode {
    get { return false; }
  }

  /// <summary> 広告を上に出すか </summary>
  public bool AddisUp {
    get { return false; }
  }

  /// <summary> ステージセレクトを使うか(エンドレスなので使わない) </summary>
  public bool UseStageSelect {
    get { return false; }
  }

  /// <summary>
  /// Returns the same instance each time, so a caller that edits its fields changes what later
  /// callers read.
  /// </summary>
  public FacebookInfo Facebook {
    get { return m_Facebook; }
  }

  public string TwitterMessage {
    get { return m_TwitterMessage; }
  }

  public string LineMessage {
    get { return m_LineMessage; }
  }

  public string WhatsAppMessage {
    get { return m_WhatsAppMessage; }
  }

  public string GooglePlusMessage {
    get { return m_GooglePlusMessage; }
  }
}
