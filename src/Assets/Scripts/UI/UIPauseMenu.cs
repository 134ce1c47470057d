/*
 * Pause menu shown during play. It wires its buttons by child path, shows the item count, and
 * tints the in-game score black while open. Awake attaches each entry of m_ButtonInfo and caches
 * the score's normal colour, and Open and Close swap that colour. The button handlers lead to the
 * how-to screen, the recommend panel, a restart, the title, or closing the pause. Update keeps the
 * item-count label in step with the game while the menu is up.
 */
using UnityEngine;
using System;



public class UIPauseMenu : UIRetryMenuBase
{
	Color					m_DefaultScoreColor;

	[SerializeField]
	GameObject				m_PanelButton;
	[SerializeField]
	UILabel					m_Score;
	[SerializeField]
	UILabel					m_ItemCount;

	/// <summary>
	/// Each entry pairs a child path with the method its button calls. Both panel variants map to
	/// the same handlers, and Awake attaches the entries in order.
	/// </summary>
	ButtonCallbackInfo[]	m_ButtonInfo = {
								new ButtonCallbackInfo( "Panel Button/Button Robby",						"OnPushReturnRobby" ),
								new ButtonCallbackInfo( "Panel Button/Button Retry",						"OnPushRetry" ),
								new ButtonCallbackInfo( "Panel Button/HowTo",								"OnPushHowTo" ),
								new ButtonCallbackInfo( "Panel Button/RecommendApplication",					"OnPushRecommendApplication" ),
								new ButtonCallbackInfo( "Panel Button StageSelect/Button Title",			"OnPushReturnTitle" ),
								new ButtonCallbackInfo( "Panel Button StageSelect/Button Retry",			"OnPushRetry" ),
		                        new ButtonCallbackInfo( "Panel Button StageSelect/Button StageSelect",		"OnPushStageSelect" ),
							    new ButtonCallbackInfo( "Panel Button StageSelect/HowTo",                   "OnPushHowTo" ),
							    new ButtonCallbackInfo( "Panel Button StageSelect/RecommendApplication",    "OnPushRecommendApplication" ),
								new ButtonCallbackInfo( "Panel Front/Button Close",							"OnPushClose" )
							};
	void Awake()
	{
		for( int i = 0; i < m_ButtonInfo.GetLength( 0 ); i++ ) {
            AttachEventToButtonMessage( ref m_ButtonInfo[ i ] );
        }

		// Replaces any serialized reference with the child found by name.
		m_PanelButton = transform.FindChild( "Panel Button" ).gameObject;

		// Captured before any Open, so Close can put back the colour that Open overwrites.
		m_DefaultScoreColor = InGameScore.I.gameObject.GetComponent<TextMesh>().color;
	}

	public override void Open()
	{
		base.Open ();

		m_ItemCount.text = GameController.I.ItemCount.ToString ();

		InGameScore.I.gameObject.GetComponent<TextMesh>().color = new Color(0,0,0,1);

		// With stage select in use, the plain button panel is hidden.
		if(App.GameControl.UseStageSelect)
		{
			NGUITools.SetActive( m_PanelButton, false );
		}
	}

	public override void Close()
	{
		// Restores the score colour before the base close runs.
		InGameScore.I.gameObject.GetComponent<TextMesh>().color = m_DefaultScoreColor;
		base.Close ();
	}

	void OnPushRecommendApplication()
    {
        // ネットワーク接続されてなければ何も出さない
        if ( Native.IsConnectedNetwork() == false ) {
            Native.ShowMessage(
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
                                App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION )
                               );
            return;
        }

        // Two market kinds open an external page instead of the recommend panel.
        if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.AU_ONE) {
            Application.OpenURL ("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_ARGUMENT&ai=YOUR_AD_ID");
        } else if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE) {
            Application.OpenURL ("http://m.neocyon.com/");
        } else {
            OnButtonPush( () =>
            {
				App.UI.RecommendApp.Open();
				// The recommend panel's close button calls OnCloseWevbiew on this object.
				App.UI.RecommendApp.SetCloseButtonEvent( gameObject, "OnCloseWevbiew");
            });
        }
    }

	void OnPushHowTo()
	{
		OnButtonPush( () =>
		{
			App.UI.DispFade( 0.7f );
			App.UI.HowTo.Open ();
			App.UI.HowTo.SetCloseButtonCallbackTarget( gameObject );
		});
	}

	void OnPushCloseHowTo()
	{
		App.UI.DispFade( 0.0f );
		App.UI.HowTo.Close ();
		ButtonLock = false;
	}

	void OnEvent( string message ) {
		if (message.Contains ("http")) {
			Application.OpenURL (message);
		}
	}

	void OnCloseWevbiew()
	{
		App.UI.RecommendApp.Close ();

		ButtonLock = false;
	}

    public void OnPushTitle()
    {
		// Normal time scale is restored before leaving for the title.
		Time.timeScale			= 1;
        OnPushReturnTitle();
    }

	public void OnPushRestart()
	{
		// The order is: trail off, menu closed, player's pause ended, time scale back to 1, lose
		// sprites reset, then the game restarts in its tutorial state.
		Player.I.DisableTrail();
		Close();
		Player.I.PauseClose();
		Time.timeScale = 1;
		Player.I.ResetLoseSprites();
		GameController.I.ChangeState(GameController.STATE.TUTORIAL);

	}

    public void OnPushClose2()
    {
		OnPushClose();
    }

    void OnPushClose()
    {
        OnButtonPush( () =>
        {
			Close();
			// The game controller is told by message name to finish closing the pause.
			App.GameControl.SendMessage( "OnRequestClosePauseMenu" );
            ButtonLock      = false;
		});
    }

	void Update()
	{
		// Keeps the label current as the item count changes while the menu is open; the text is
		// written only when it differs.
		if( m_ItemCount.text !=GameController.I.ItemCount.ToString() )
		{
			m_ItemCount.text		= GameController.I.ItemCount.ToString();
		}
	}
}
