/*
 * The back button fades out, switches to the menu state, then fades back in.
 */
using UnityEngine;
using ex2D;


public class UIRanking : UIController
{
	void OnPushBack()
	{
		OnButtonPush( () =>
		{
			App.UI.FadeOut( () =>
			{
				App.State.Change( ApplicationManager.STATE.MENU );
				App.UI.FadeIn( null );
			} );
		});
	}
}
