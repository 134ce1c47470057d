using UnityEngine;

public class AppStateGame : State<ApplicationManager>
{
	public override void OnEnter()
	{
		GameController game = App.GameControl;

		// ゲーム画面表示
		game.GameRootObject.SetActive(true);
		if (game.GameCamera != null)
		{
			game.GameCamera.enabled = true;
		}
		// 黒フェード中なら明ける
		if (App.UI.Fade != null && App.UI.Fade.color.a > 0f)
		{
			App.UI.FadeIn(null, 1f);
		}

		// リザルトからのリスタートなら既に開始演出中
		if (game.GetCurrentStateNo() == GameController.STATE.TUTORIAL)
		{
			return;
		}
		// 前のプレイが残っていれば終える
		if (game.GetCurrentStateNo() != GameController.STATE.WAIT)
		{
			game.ExitGame();
		}
		// プレイ開始(開始演出から)
		game.ChangeState(GameController.STATE.TUTORIAL);
	}

	public override void OnExit()
	{
		// リザルトへ行くときはプレイを残す
		if (App.GameControl.GetCurrentStateNo() == GameController.STATE.RESULT)
		{
			return;
		}
		// メニューやロビーへ出るときはプレイを終える
		App.GameControl.ExitGame();
	}
}
