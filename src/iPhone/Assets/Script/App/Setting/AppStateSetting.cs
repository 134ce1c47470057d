/*
 * Opens the settings screen, if present, and fades in from black over one second. Leaving stops
 * all sound and closes it.
 */
using UnityEngine;

public class AppStateSetting : State<ApplicationManager>
{
	public override void OnEnter()
	{
		// 設定開く
		if (App.UI.Setting != null)
		{
			App.UI.Setting.Open();
		}
		
		// 黒フェードイン
		App.UI.FadeIn(OnCompleteFadeIn, 1.0f);
	}
	
	void OnCompleteFadeIn()
	{
		
	}
	
	public override void OnExit()
	{
		// 設定閉じる
		if (App.UI.Setting != null)
		{
			// サウンド止める
			App.Sound.StopAll ();
			
			// 設定終了
			App.UI.Setting.Close();
		}
	}
}
