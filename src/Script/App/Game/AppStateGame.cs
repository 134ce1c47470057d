using UnityEngine;

public class AppStateGame : State<ApplicationManager>
{
	public override void OnEnter()
	{
		GameController game = App.GameControl;

		// 前のプレイが残っていれば終える(リザルトから直接など)
		if (game.GetCurrentStateNo() != GameController.STATE.WAIT)
		{
			game.ExitGame();
		}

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
