/*
 * Opens the lobby, if present, and fades in from black over one second. Leaving stops all sound
 * and closes it.
 */
using UnityEngine;

public class AppStateRobby : State<ApplicationManager>
{
	public override void OnEnter ()
	{
		// ロビー開く
		if (App.UI.Robby != null) {
			App.UI.Robby.Open();
		}
		
		// 黒フェードイン
		App.UI.FadeIn(OnCompleteRobbyFadeIn, 1.0f);
	}

	void OnCompleteRobbyFadeIn() {

	}
	
	public override void OnExit ()
	{
		// ロビー閉じる
		if (App.UI.Robby != null) {
			// サウンド止める
			App.Sound.StopAll();
			// ロビー終了
			App.UI.Robby.Close();
		}
	}
}
