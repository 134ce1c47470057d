/*
 * Ends play by freezing time, hiding the UI camera and UI root, and switching the application
 * state to RESULT. Leaving this state shows the UI root again.
 */
using UnityEngine;

public class Game_State_Result : State<GameController> {

  // Private Fields ----------------------------------------------
  private GameObject m_UiRootObject;

  // Class Methods -----------------------------------------------
  private void Awake() {
    // The UI camera's parent is the root that is hidden and restored.
    m_UiRootObject = GameController.I.UICamera.transform.parent.gameObject;
  }

  public override void OnEnter() {
    // GameController の event処理が呼ばれて欲しくないので
    Time.timeScale = 0f;
    // UI取得
    GameUI ui = GameController.I.UICamera;
    if (ui != null) {
      // UI非表示
      ui.GetCamera().enabled = false;
    }
    m_UiRootObject.SetActive(false);
    App.State.Change(ApplicationManager.STATE.RESULT);
  }

  public override void OnExit() {
    m_UiRootObject.SetActive(true);
  }
}
