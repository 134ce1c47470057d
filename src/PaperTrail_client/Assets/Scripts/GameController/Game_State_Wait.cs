/*
 * An idle state whose enter and exit hooks do nothing.
 */
using UnityEngine;

public class Game_State_Wait : State<GameController> {
  public override void OnEnter() {
  }
  public override void OnExit() {
  }
}
