/*
 * On entering the game state, clears any black fade over one second, then starts play in the
 * tutorial state unless a restart has already put it there.
 */
using UnityEngine;

public class AppStateGame : State<ApplicationManager>
{
	public override void OnEnter()
	{
		GameController game = App.GameControl;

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
		// プレイ開始(開始演出から)。ゲームから出る側がプレイを終えている(ExitGame)
		game.ChangeState(GameController.STATE.TUTORIAL);
	}
}
