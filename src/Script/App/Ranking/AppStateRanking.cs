/*
 * Ranking state: entry opens the ranking and registration panels, fades in and asks the game
 * controller for the player's high score, and exit closes both panels.
 */
using UnityEngine;

public class AppStateRanking : State<ApplicationManager>
{
    public override void OnEnter()
    {
		//Ranking開く
		App.UI.Ranking.Open();
		App.UI.RegisterRanking.SetMode( true );
		App.UI.RegisterRanking.Open();
		App.UI.FadeIn( null );
		App.GameControl.SendMessage("OnRequestCreateMyHighScore");
    }

    public override void OnExit()
    {
		//UI閉じる
		App.UI.Ranking.Close();
		App.UI.RegisterRanking.Close();
	}
}
