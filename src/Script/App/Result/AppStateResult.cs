/*
 * Entering the result state hides ads, counts one more play, then opens the result screen.
 */
using UnityEngine;

public class AppStateResult : State<ApplicationManager>
{
	public override void OnEnter()
	{
		//広告非表示
		Native.enableAds(false);

		//プレイ回数カウント
		ApplicationManager.NowPlayCount++;


		App.UI.Result.Open ();
	}
	
	public override void OnExit() {
		
	}
}
