/*
 * A name-entry panel for ranking registration. OK validates the typed name, saves it to system
 * save data and runs the OK callback; Cancel closes the panel and runs the cancel callback.
 * SetMode repositions the panel and switches between a single centered OK button and an OK/Cancel
 * pair with a background. Both callbacks are set beforehand through the two setter methods.
 */
using UnityEngine;
using System.Text.RegularExpressions;


public class UIRegisterRanking : UIController
{
	[System.Serializable]
	class _Mode
	{
		public Vector3		position;
	}

	System.Action			m_PushOKButtonAction;
	System.Action			m_PushCancelButtonAction;

	[SerializeField]
	UIInput					m_UIInput;

	[SerializeField]
	_Mode					m_RankingPanelMode;
	[SerializeField]
	_Mode					m_ResultPanelMode;

	[SerializeField]
	GameObject				m_Background;
	[SerializeField]
	GameObject				m_ButtonCancel;
	[SerializeField]
	GameObject				m_ButtonOK;
	[SerializeField]
	GameObject				m_ButtonOKCenter;

	protected override void OnEnter()
	{
	}

	protected override void OnExit()
	{
	}

	public void SetMode( bool isRankingPanelMode )
	{
		if( isRankingPanelMode )
		{
			transform.localPosition				= m_RankingPanelMode.position;

			m_Background.SetActive( false );
			m_ButtonOK.SetActive( false );
			m_ButtonCancel.SetActive( false );
			m_ButtonOKCenter.SetActive( true );
		} else {
			transform.localPosition				= m_ResultPanelMode.position;

			m_Background.SetActive( true );
			m_ButtonOK.SetActive( true );
			m_ButtonCancel.SetActive( true );
			m_ButtonOKCenter.SetActive( false );
		}
	}

	/// <summary>
	/// 名前に使用できるか調べる
	/// サロゲートペアは文字数が取れないので除外
	/// </summary>
	bool CheckInputName( string user_name )
	{
		// 名前が入力されてない
		if( user_name.Length == 0 ){
			return false;
		}

		// サロゲートペア検索
		for( int i = 0; i < user_name.Length; i++ ){
			// Checks every char, so a name with any surrogate half is rejected before the regex
			// runs.
			if( char.IsSurrogate( user_name, i ) ){
				return false;
			}
		}
		// 英数字のみ
		if( !Regex.Match( user_name , "^[0-9A-Za-z]+$" ).Success ){
			// For example, "Player1" passes, while "Player 1" fails on the space.
			return false;
		}

		return true;
	}

	void OnPushOKButton()
	{
		OnButtonPush( () =>
		{
			string user_name		= m_UIInput.label.text;
			if( !CheckInputName( user_name ) ){
				App.UI.NameAlert.Open();
				return;
			}

			SaveData.SystemSaveData.UserName = user_name;
			SaveData.Save();

			if (m_PushOKButtonAction != null){
				m_PushOKButtonAction();
			}
		});

		// Clears ButtonLock outside the callback, whether or not the name check passed.
		ButtonLock									= false;
	}

	void OnPushCancelButton()
	{
		OnButtonPush( () =>
		{
			Close();

			// The unlock happens after Close and before the cancel callback, so that callback sees
			// the buttons unlocked.
			ButtonLock								= false;

			if (m_PushCancelButtonAction != null){
				m_PushCancelButtonAction();
			}
		});
	}

	public void SetActionPushOKButton( System.Action action )
	{
		m_PushOKButtonAction		= action;
	}

	public void SetActionPushCancelButton( System.Action action )
	{
		m_PushCancelButtonAction	= action;
	}
}
