/*
 * Runs the main play state. On enter it hands waitAndRun a callback that clears the pause flag and
 * resets IsResultVisited. It also turns back on the UI camera, pause button and score that
 * Game_State_Tutorial turns off. Every frame it advances background and stage data, then refreshes
 * the item count and the score text.
 */
using UnityEngine;

public class Game_State_Game : State<GameController> {

  // Private Fields ----------------------------------------------
  private GameUI m_ui;

  // Class Methods -----------------------------------------------
  public override void OnEnter() {
    StartCoroutine(
      waitAndRun(Time.deltaTime, () => { GameController.IsPause = false; }));
    GameController.I.IsResultVisited = false;
    // UI取得
    m_ui = GameController.I.UICamera;
    if (m_ui != null) {
      // UI表示
      m_ui.GetCamera().enabled = true;
      // チュートリアル中に無効にしたポーズボタンと隠したスコアを戻す
      m_ui.PauseButtonCollider.enabled = true;
      InGameScore.I.gameObject.SetActive(true);
    }
  }

  // Update is called once per frame
  private void Update() {
    BackgroundManager.I.UpdatStageData();
    StageManager.I.UpdateStageData();
    // アイテムの数更新
    if (m_ui != null) {
      m_ui.ItemCount.text = GameController.I.ItemCount.ToString();
    }
    // InGameScore が null の場合があるため
    if (InGameScore.I != null) {
      InGameScore.I.UpdateScore();
    }
  }
}
