/*
 * Google+ dialog shown over a fade; each frame it re-reads the native connection state, shows only
 * the buttons that fit it, and in normal mode closes itself once no connection remains. Share has
 * the game controller build a normal or result message, then posts it.
 */
using UnityEngine;

public class UIGooglePlus : UIController {

	/// <summary>
	/// When set, the result message is shared, and the sign-out and disconnect buttons stay hidden.
	/// </summary>
	bool m_ResultMode = false;
	bool m_Connected = false;

	/// <summary>
	/// ボタンオブジェクト.
	/// </summary>
	[SerializeField]
	GameObject m_SignInButton;

	/// <summary>
	/// ボタンオブジェクト.
	/// </summary>
	[SerializeField]
	GameObject m_ShareButton;

	/// <summary>
	/// ボタンオブジェクト.
	/// </summary>
	[SerializeField]
	GameObject m_SignOutButton;

	/// <summary>
	/// ボタンオブジェクト.
	/// </summary>
	[SerializeField]
	GameObject m_DisconnectButton;

	public override void Open() {
		App.UI.DispFade(0.7f);
		base.Open();

		UpdateButtonState();
	}

	public override void Close() {
		App.UI.DispFade(0f);
		base.Close();
	}

	void Update() {
		UpdateButtonState();
	}

	/// <summary>
	/// 閉じる押された.
	/// </summary>
	private void OnPushClose() {
		Close();
	}

	/// <summary>
	/// SignIn.
	/// </summary>
	private void OnPushSignIn() {
		Native.signInGooglePlus();
	}

	/// <summary>
	/// Share.
	/// </summary>
	public void OnPushShare() {
		// Without a connection the push does nothing: no tracking, no message and no post.
		if (!Native.isConnectedGooglePlus()){
			return;
		}
		// トラッキング.
		Native.SNSTrackPageView("/google");

		// SendMessage runs the receiver immediately, so the GooglePlusMessage read below already
		// holds the text built here.
		if (m_ResultMode){
			App.GameControl.SendMessage("OnRequestCreateResultGooglePlusMessage");
		} else {
			App.GameControl.SendMessage("OnRequestCreateGooglePlusMessage");
		}
		
		RewardManager.I.UpdateSNSPostDate();
		App.UI.PostGooglePlus(App.GameControl.GooglePlusMessage);
	}

	/// <summary>
	/// SignOut.
	/// </summary>
	private void OnPushSignOut() {
		m_Connected = false;
		Native.signOutGooglePlus();

		OnPushClose();
	}

	/// <summary>
	/// 連携切れ.
	/// </summary>
	private void OnPushDisconnect() {
		m_Connected = false;
		Native.disconnectedGooglePlus();

		OnPushClose();
	}

	/// <summary>
	/// ボタンのステータスを更新する.
	/// </summary>
	private void UpdateButtonState(){
		m_Connected = Native.isConnectedGooglePlus();

		// The sign-in button is hidden in every mode and state.
		NGUITools.SetActive(m_SignInButton, false);
		NGUITools.SetActive(m_ShareButton, m_Connected);
		
		if (!m_ResultMode){
			NGUITools.SetActive(m_SignOutButton, m_Connected);
			NGUITools.SetActive(m_DisconnectButton, m_Connected);
			// Update calls this every frame, so in normal mode the dialog closes whenever the
			// connection is lost.
			if (!m_Connected){
				OnPushClose();
			}
		} else {
			NGUITools.SetActive(m_SignOutButton, false);
			NGUITools.SetActive(m_DisconnectButton, false);
		}
	}

	/* ------------------------------------------------------------- *
	 *  SET / GET
	 * ------------------------------------------------------------- */

	public bool ResultMode{
		set{ m_ResultMode = value; }
	}
}
