/*
 * On entry, hides the game UI by disabling its camera when present.
 */
using UnityEngine;

public class Game_State_Pause : State<GameController> {
  public override void OnEnter() {
    base.OnEnter();
    GameUI ui = GameController.I.UICamera;
    if (ui != null) {
      ui.GetCamera().enabled = false;
    }
  }
}
