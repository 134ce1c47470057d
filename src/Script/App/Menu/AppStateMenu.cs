/*
 * Menu state that enables ads on entry and opens the menu, ranking, SNS and how-to panels, then
 * closes them on exit, skipping any panel that is null.
 */
using UnityEngine;

public class AppStateMenu : State<ApplicationManager>
{
	public override void OnEnter ()
	{
		Native.enableAds(true);

		//UI開く
		if( App.UI.Menu != null ) {
			App.UI.Menu.Open ();
		}
		if (App.UI.Ranking != null)
		{
			App.UI.Ranking.Open();
		}
		if (App.UI.SNSMenu != null)
		{
			App.UI.SNSMenu.Open();
		}
		if (App.UI.HowTo != null)
		{
			App.UI.HowTo.Open();
		}
	}

	public override void OnExit ()
	{
		//UI閉じる
		if( App.UI.Menu != null ) {
			App.UI.Menu.Close ();
		}
		if (App.UI.Ranking != null)
		{
			App.UI.Ranking.Close();
		}
		if (App.UI.SNSMenu != null)
		{
			App.UI.SNSMenu.Close();
		}
		// Setting is closed on exit but never opened here, so a settings panel opened from the
		// menu is also shut when the menu is left.
		if (App.UI.Setting != null)
		{
			App.UI.Setting.Close();
		}
		if (App.UI.HowTo != null)
		{
			App.UI.HowTo.Close();
		}
	}
}
