/*
 * Drives a title menu whose panels sit on a horizontal strip that the player swipes through or
 * steps through with arrow buttons. OnRelease and the arrow handlers only set m_NextWorldIndex.
 * Each Update compares that index with m_PrevWorldIndex, moves one panel from the trailing end to
 * the leading end so the strip never runs out, copies next into prev, and eases the group toward
 * the new index once the pointer is up. Open refreshes the panels, the unlock indicators, the
 * header web view and the menu BGM. Popups opened from here hand control back through close
 * callbacks that set m_OneLock, which skips one Update.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class UIMenu : UIController
{
    [SerializeField]
    float					m_PanelWidth		= 1280f;
    [SerializeField]
    int						m_MaxPanel			= 5;
    [SerializeField]
    GameObject				m_PanelGroup;
    [SerializeField]
    Transform[]				m_Panels;
    [SerializeField]
    UISprite				m_Title;
    [SerializeField]
    UISprite				m_TitleChara;

    /// <summary>
    /// Fraction of m_PanelWidth that sets the lower bound of a swipe that counts; with 1280 a drag
    /// must be longer than 12.8 units.
    /// </summary>
    float					SWIPE_POS_MIN		= 0.01f;
    /// <summary>
    /// Upper bound as a fraction of m_PanelWidth; with 1280 a drag must be shorter than 640 units
    /// to count.
    /// </summary>
    float					SWIPE_POS_MAX		= 0.5f;

    [SerializeField]
    GameObject			    m_UnlockNinjaRootObject;
    [SerializeField]
    List<UITweener>		    m_UnlockNinjaTweens;
    [SerializeField]
    List<UISprite>          m_UnlockNinjaSprites;

    float				    m_PanelOffsetWidth;
    int					    m_PanelOffset;
    /// <summary>
    /// Unbounded index of the panel the strip should centre on. It can go negative or past
    /// m_MaxPanel, and it is reduced modulo m_MaxPanel only when choosing panels.
    /// </summary>
    int					    m_NextWorldIndex;
    /// <summary>
    /// Index seen by the last Update; any difference from m_NextWorldIndex is what triggers a panel
    /// move.
    /// </summary>
    int					    m_PrevWorldIndex;
    /// <summary>
    /// BGM handle; zero means no menu BGM has been started, and Open checks this before playing.
    /// </summary>
    int					    m_handle		    = 0;
    WebViewObject		    m_WebView		    = null;
    /// <summary>
    /// When set, the next Update clears it and returns at once, so exactly one frame is skipped.
    /// </summary>
    bool					m_OneLock;


    void Awake()
    {
        // Number of panels on each side of the centre. With 5 panels that is 2, and the recycling
        // jump is 2 × 1280 = 2560.
        m_PanelOffset		= Mathf.FloorToInt( m_MaxPanel / 2 );
        m_PanelOffsetWidth	= m_PanelWidth * m_PanelOffset;
        SetInitialPosition();

        // Swipe results reach this menu only through this callback.
        GetComponentInChildren<DraggablePanel>().OnRelease = OnRelease;
    }

    void SetInitialPosition()
    {
        for ( int i = 0; i < m_MaxPanel; i++ )
        {
            // Lays the panels out centred on zero: with 5 panels of 1280, panel 0 goes to -2560,
            // panel 2 to 0 and panel 4 to +2560, so world index k shows panel (k + m_PanelOffset)
            // % m_MaxPanel.
            m_Panels[ i ].localPosition += Vector3.right * m_PanelWidth * ( i - m_PanelOffset );
        }
    }

    //===================================================================================
    // スワイプ
    //===================================================================================
    /// <summary>
    /// スワイプ量を受け取る
    /// </summary>
    void OnRelease( float moveDiff )
    {
        // Drags outside this band leave the index unchanged. Inside it, a positive drag moves back
        // one index and a negative drag moves forward one, both counted from the index of the last
        // Update.
        if(Mathf.Abs(moveDiff) < m_PanelWidth * SWIPE_POS_MAX && Mathf.Abs(moveDiff) > m_PanelWidth * SWIPE_POS_MIN)
        {
            if ( moveDiff > 0 )
                m_NextWorldIndex = m_PrevWorldIndex - 1; // Prevを参照、Prevが更新されるのは実行のフレーム
            else
                m_NextWorldIndex = m_PrevWorldIndex + 1; // Prevを参照、Prevが更新されるのは実行のフレーム
        }
    }

    //===================================================================================
    // Unity
    //===================================================================================
    void Update()
    {
		if( m_OneLock )
		{
			m_OneLock = false;
			return;
		}

		// レコメンド中は更新しない
		if( App.UI.RecommendApp.gameObject.activeInHierarchy == true ){
			return;
		}

		// Androidの BackKeyが押されたらゲームを終了する
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			Native.applicationQuit ();
		}
		// The move must see the old and new index before the next line makes them equal; swapping
		// the two steps would stop all panel recycling.
		ForestallPanelUI();
		// Easing is skipped while the mouse button is held, so during a drag the group stays where
		// the pointer puts it.
		m_PrevWorldIndex		= m_NextWorldIndex;
		// UI を更新する処理
		if ( Input.GetMouseButton( 0 ) == false )
			AdjustPanelUI();
    }
    
    void ForestallPanelUI()
    {
        if ( m_PrevWorldIndex != m_NextWorldIndex )
        {
            bool isRightDirection = false;

            if ( m_PrevWorldIndex < m_NextWorldIndex )
                isRightDirection = true;
            else
                isRightDirection = false;

            // Taken modulo before the sign fix, so the header web view is visible only when the
            // index is a multiple of m_MaxPanel.
            int newMenuItemID = m_NextWorldIndex % m_MaxPanel;

			if(m_WebView != null){
	            m_WebView.SetVisibility( newMenuItemID == 0 );
			}

			// The C# remainder keeps the sign, so -1 % 5 is -1, which becomes 4 here.
			if( newMenuItemID < 0 ){
				newMenuItemID += m_MaxPanel;
			}

			// Panel now at the centre. Moving right from 0 to 1 with 5 panels: item 1, present
			// panel 3; the destination below is panel 0, placed 2560 right of panel 3, which is
			// the slot for world index 3.
			int presentItemIndex = ( newMenuItemID + m_PanelOffset ) % m_MaxPanel;

            if ( isRightDirection )
            {
                int destIndex = ( presentItemIndex + m_PanelOffset ) % m_MaxPanel;
                
                m_Panels[ destIndex ].localPosition = m_Panels[ presentItemIndex ].localPosition + Vector3.right * m_PanelOffsetWidth;
            }
            else
            {
                // Moving left from 0 to -1: item 4, present panel 1; the destination is (1 - 2) %
                // 5 = -1, fixed to 4, and it is placed 2560 left of panel 1, the slot for world
                // index -3.
                int destIndex = ( presentItemIndex - m_PanelOffset ) % m_MaxPanel;

                if ( destIndex < 0 )	destIndex += m_MaxPanel;
                
                m_Panels[ destIndex ].localPosition = m_Panels[ presentItemIndex ].localPosition + Vector3.left * m_PanelOffsetWidth;
            }
        }
    }
    
    void AdjustPanelUI()
    {
        Transform thisTrans = m_PanelGroup.transform;
        // Slerp with t = deltaTime × 10 closes a share of the remaining gap each frame, so the
        // group eases toward -index × width and slows as it nears; at 60 fps that is about a sixth
        // of the gap per frame.
        thisTrans.localPosition = Vector3.Slerp( thisTrans.localPosition, new Vector3( m_NextWorldIndex * -1 * m_PanelWidth, 0, 0 ), Time.deltaTime * 10f );
    }
    
    void OnPushMoveRightPanel()
    {
        OnButtonPush( () => {
            m_NextWorldIndex = m_PrevWorldIndex + 1;            // Prevを参照、Prevが更新されるのは実行のフレーム
        } );
        // ButtonLock is cleared straight after the call, so the arrows stay usable for repeated
        // steps.
        this.ButtonLock		= false;
    }
    
    void OnPushMoveLeftPanel()
    {
        OnButtonPush( () => {
            m_NextWorldIndex = m_PrevWorldIndex - 1;
        } );
        this.ButtonLock		= false;
    }

    public override void Open()
    {
		// Cleared on open so that a lock left over from before does not swallow the first Update.
		m_OneLock		= false;
        base.Open();

        // タイトル用のキャラ画像をセット
        m_TitleChara.spriteName = "Title_" + NinjaManager.I.NinjaInfoMap[GameController.I.CurrentNinjaType].ObjectName;
		CreateHeaderWebView();

        // 各ステータスの更新
		for( int i = 0; i < m_Panels.Length; i++ ){
			// A panel may carry a status view, a title gimmick, both or neither; each one present
			// is refreshed or stopped.
			UIStatus status = m_Panels[ i ].GetComponent<UIStatus>();
			if( status != null ){
				status.UpdateStatus();
			}

			UITitleGimmick gimmick = m_Panels[ i ].GetComponent<UITitleGimmick>();
			if( gimmick != null ){
				gimmick.TitleGimmickStop();
			}
		}

        if ( NinjaManager.I.CanUnlockNinja() )
        {
            m_UnlockNinjaSprites.ForEach ( delegate ( UISprite o ) { o.enabled = true; } );
            m_UnlockNinjaTweens.ForEach( delegate ( UITweener t ) { t.enabled = true; } );
        } else {
            // Children are reset to unit scale before their tweens are disabled, so a tween
            // stopped partway leaves no partial scale behind.
            foreach ( Transform child in m_UnlockNinjaRootObject.transform )
            {
                child.localScale = Vector3.one;
            }
            m_UnlockNinjaSprites.ForEach ( delegate ( UISprite o ) { o.enabled = false; } );
            m_UnlockNinjaTweens.ForEach( delegate ( UITweener t ) { t.enabled = false; } );
        }
	
		//---------------------------------------------------
		// BGMセット
		string bgmKey		= App.GameControl.MenuBGM_Key;
		// m_handle is reset only by OnPushGameStart, so reopening the menu without starting a game
		// leaves the running BGM alone instead of restarting it.
		if( string.IsNullOrEmpty( bgmKey ) == false && m_handle == 0 ){
			App.Sound.StopAll();
			m_handle		= App.Sound.PlayBGM( bgmKey, 1.0f );
		}
	}

	public void CreateHeaderWebView(){
		// One market kind never gets a header web view, and neither does a device without a
		// network connection.
		if( GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE ){
			return;
		}

		if ( Native.IsConnectedNetwork() ) {
			// The request names the screen orientation from LandscapeMode.
			string _display_name = "portrait";
			if ( App.GameControl.LandscapeMode ) {
				_display_name = "landscape";
			}

			m_WebView		= App.CreateWebView(
				$"{Property.ApiUrl}ads/create?app={Property.BundleIdentifier}&window={_display_name}&market={GameControllerBase.MarketName()}&version=2&lang={ApplicationManager.CurrentLangQuery}",
				OnEvent,
				true );

			if( m_WebView != null ){
				float height_rate		= 0.2f;
				// The view gets a fifth of the screen: on a 1920-pixel-high screen, height is 384
				// and the other margin is 1536. AddisUp picks which edge gets that large margin.
				int height				= (int)( Screen.height * height_rate );
				if( App.GameControl.AddisUp ){
					m_WebView.SetMargins( 0, Screen.height - height, 0, 0 );
				} else {
					m_WebView.SetMargins( 0, 0, 0, Screen.height - height );
				}
			}
		}
	}

	public void DestroyWebView(){
		if( m_WebView != null ){
			Destroy( m_WebView.gameObject );
		}
	}

	/// <summary>
	/// Web view messages containing "http" are handed to the system URL handler.
	/// </summary>
	void OnEvent( string message ) {
		if (message.Contains ("http")) {
			Application.OpenURL (message);
		}
	}

	public override void Close()
	{
		// The header web view is removed before the base close runs.
		DestroyWebView();
		base.Close();
	}

    public void OnPushSetting()
    {
        App.UI.Setting.Open();
    }


    public void OnPushGameStart()
    {
        OnButtonPush( () =>
        {
			string bgmKey		= App.GameControl.MenuBGM_Key;
			if( string.IsNullOrEmpty( bgmKey ) == false ){
				App.Sound.StopBGM( bgmKey, 1 );
				// Clearing the handle lets the next Open start the menu BGM again.
				this.m_handle	= 0;
			}

			App.State.Change( ApplicationManager.STATE.GAME );
            this.ButtonLock      = false;

        });
    }

    void OnPushHowTo()
    {
        OnButtonPush( () =>
        {
            App.UI.DispFade( 0.7f );
            App.UI.HowTo.Open ();
			// The how-to screen's close button is routed back to this object.
			App.UI.HowTo.SetCloseButtonCallbackTarget( gameObject );
        });
    }

    void OnPushRanking()
    {
        OnButtonPush( () =>
        {
			App.UI.FadeOut ( () => {
				App.State.Change( ApplicationManager.STATE.RANKING );
			} );
        });
    }

	void OnPushSNS () {
		App.UI.SNSMenu.ResultMode = false;
		App.UI.SNSMenu.Open ();
	}

    void OnPushCloseHowTo()
    {
        App.UI.DispFade( 0.0f );
        App.UI.HowTo.Close ();
        ButtonLock      = false;
		// Makes the next Update skip, so nothing in the menu acts in the same frame the how-to
		// closes.
		m_OneLock		= true;
    }

    public void OnPushChangeNinja()
    {
        App.State.Change( ApplicationManager.STATE.CHANGE_NINJA );
        ButtonLock      = false;
    }

    void OnPushRecommend()
    {
		// ネットワーク接続されてなければ何も出さない
		if( !Native.IsConnectedNetwork() ) {
			Native.ShowMessage( App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
			                    App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
			                    App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION ) );
			return;
		}

		OnButtonPush( () =>
        {
            // Two market kinds open an external page instead of the in-app recommend panel.
            if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.AU_ONE) {
                Application.OpenURL ("http://ac.ebis.ne.jp/tr_set.php?argument=YOUR_ARGUMENT&ai=YOUR_AD_ID");
            } else if (GameControllerBase.GetMarketKind() == GameControllerBase.MARKET.T_STORE) {
                Application.OpenURL ("http://m.neocyon.com/");
            } else {
				// 上に出す UIWebview を消す
				DestroyWebView();

				// レコメンドを開く
				App.UI.RecommendApp.Open();
				// The close button calls OnPushRecommendPanelOK by name, which restores the header
				// web view. Update stays idle while this panel is active.
				App.UI.RecommendApp.SetCloseButtonEvent( gameObject, "OnPushRecommendPanelOK" );
				// OnPushRecommendPanelOK を呼ぶ
            }
		});
    }

	void OnPushRecommendPanelOK()
    {
		App.UI.RecommendApp.Close();

		// ヘッダー広告を再作成
		CreateHeaderWebView();

		ButtonLock		= false;
		// Skips the next Update, as after the how-to closes.
		m_OneLock		= true;
    }

    public void OnPushAchievement()
    {
		// debug版の実績ボタンでは何もしない
		if ( Property.release == false ) {
			return;
		}

        // ネットワーク接続されてなければ何も出さない
        if ( Native.IsConnectedNetwork() == false ) {
			Native.ShowMessage( App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
			                    App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
			                    App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION ) );
			return;
        }

		// 未ログイン
		if (PlayerPrefs.GetInt (Property.SaveVersion() + "GP_LOGINED", 0) == 0) {

			// Without a saved login flag the message goes up first, and achievements follow after
			// 2 seconds.
			Native.ShowMessage( App.UI.GetCommonMessage( Message.Common_msg.ACHIEVEMENT_TITLE),
			                     App.UI.GetCommonMessage( Message.Common_msg.ACHIEVEMENT_MESSAGE ),
			                     App.UI.GetCommonMessage( Message.Common_msg.ACHIEVEMENT_BUTTONCAPTION ) );
			
			StartCoroutine( ShowAchievements(2f) );
		} else {
			StartCoroutine( ShowAchievements(0f) );
		}
    }

    public IEnumerator ShowAchievements( float iDelay = 0f )
    {
        yield return new WaitForSeconds(iDelay);
        // Does nothing when the singleton has no instance.
        if ( Singleton<GooglePlayGameService>.GetInstance () != null ) {
			Singleton<GooglePlayGameService>.GetInstance ().ShowAchievements ();
        }
    }

	public void OnPushMarket()
	{
		// Opens the store listing for this app's bundle identifier.
		Application.OpenURL( "market://details?id=" + Property.BundleIdentifier );
	}
}
