/*
 * Prepares a run, then passes straight to GAME at the end of OnEnter. It calls StartGame and hands
 * waitAndRun a callback that clears the pause flag, then resets stage, data, items, gimmicks and
 * player and fades in the game BGM.
 */
using UnityEngine;

public class Game_State_Init : State<GameController> {
  // Class Methods -----------------------------------------------
  public override void OnEnter() {
    Owner.StartGame();
    StartCoroutine(
      waitAndRun(Time.deltaTime, () => { GameController.IsPause = false; }));

    // Skipped when coming from TUTORIAL because Game_State_Tutorial's OnEnter already ran this
    // reset, with InitPlayer(true).
    if (GameController.I.GetPrevStateNo() != GameController.STATE.TUTORIAL) {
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
      Player.I.InitPlayer(false);
      // BGM再生
      App.Sound.FadeBGM("GAME", 1.0f, SoundManager.SOUND_KIND.BGM_00);
    }
    Owner.ChangeState(GameController.STATE.GAME);
  }

  public override void OnExit() {
  }
}
