/*
 * Opens the ninja-select screen when this application state is entered and closes it on exit,
 * skipping both when that screen is not assigned.
 */
using UnityEngine;

public class AppStateChangeNinja : State<ApplicationManager>
{
	public override void OnEnter()
	{
		// 忍者選択開く
		if (App.UI.ChangeNinja != null)
		{
			App.UI.ChangeNinja.Open();
		}
	}

	public override void OnExit()
	{
		// 忍者選択閉じる
		if (App.UI.ChangeNinja != null)
		{
			App.UI.ChangeNinja.Close();
		}
	}
}
