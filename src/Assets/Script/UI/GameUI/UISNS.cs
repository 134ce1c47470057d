/*
 * Share menu that posts to several social services, with a variant for result screens. ResultMode,
 * set by the caller before Open, decides whether GameControl is asked for result messages or for
 * general ones. Unity's SendMessage runs that handler before returning, so the post that follows
 * reads the freshly built text. Open shows the LINE and WhatsApp buttons only when their apps are
 * installed, then repositions the grid. Google+ sharing may first sign in, and the sign-in
 * callbacks carry on with the same choice to open or share.
 */
using UnityEngine;
using System;


public class UISNS : UIController {
	
	private bool m_ResultMode;


	[SerializeField]
	private GameObject m_FacebookButton;
	[SerializeField]
	private GameObject m_LineButton;
	[SerializeField]
	private GameObject m_WhatsAppButton;

	[SerializeField]
	private UIGrid m_UIGrid;

	[SerializeField]
	private _MyStatus m_MyStatus;
	
    void Start()
    {
		//facebook通知
		GameControllerBase.FacebookInfo info = App.GameControl.Facebook;
		// The Facebook link name and URL are filled once from game messages, before any post reads
		// them.
		info.LinkName = App.UI.GetGameMessage (Message.Game_msg.GAME_TITLE);
		info.LinkURL = App.UI.GetGameMessage (Message.Game_msg.ANDROID_URL);
    }
    
    void Update()
    {
	}
    
	public override void Open()
	{
		base.Open ();
		CheckSNSButton ();
		// The grid is repositioned after the buttons are toggled so its layout matches the current
		// set.
		m_UIGrid.Reposition ();
	}

	public override void Close()
	{
        ButtonLock = false;
		base.Close ();
	}

	void CheckSNSButton()
	{
		NGUITools.SetActive (m_LineButton, Native.checkInstallPackage("jp.naver.line.android"));
		NGUITools.SetActive (m_WhatsAppButton, Native.checkInstallPackage("com.whatsapp"));
	}

    private void OnPushFacebook()
    {

		Native.SNSTrackPageView("/facebook");

		//投稿前処理　スコアとネームを更新するために呼び出し
		if (m_ResultMode) {
			App.GameControl.SendMessage ("OnRequestCreateResultFacebookInfo");
		} else {
			App.GameControl.SendMessage ("OnRequestCreateFacebookInfo");
		}

		// Facebook posts directly, without OnButtonPush, and records the post date before posting.
		RewardManager.I.UpdateSNSPostDate();

		GameControllerBase.FacebookInfo info = App.GameControl.Facebook;
        Native.postFacebook(info.LinkURL, info.LinkName, info.Description, info.PictureURL);
    }

    private void OnPushTwitter()
    {

		Native.SNSTrackPageView("/twitter");

		//投稿前処理　スコアとネームを更新するために呼び出し
		if (m_ResultMode) {
			App.GameControl.SendMessage ("OnRequestCreateResultTwitterMessage");
		} else {
			App.GameControl.SendMessage ("OnRequestCreateTwitterMessage");
		}

		OnButtonPush( delegate {
			RewardManager.I.UpdateSNSPostDate();
			App.UI.PostTwitter( App.GameControl.TwitterMessage ,null );
		});

        // ButtonLock is cleared right after OnButtonPush is called, so the menu accepts input
        // again at once.
        ButtonLock = false;
    }

	private void OnPushLine()
	{

		Native.SNSTrackPageView("/line");

		//投稿前処理　スコアとネームを更新するために呼び出し
		if (m_ResultMode) {
			App.GameControl.SendMessage ("OnRequestCreateResultLineMessage");
		} else {
			App.GameControl.SendMessage ("OnRequestCreateLineMessage");
		}

		OnButtonPush( delegate {
			RewardManager.I.UpdateSNSPostDate();
			App.UI.PostLine( App.GameControl.LineMessage ,null );
		});
		
		ButtonLock = false;
	}

	private void OnPushWhatsApp()
	{

		Native.SNSTrackPageView("/whatsapp");

		//投稿前処理　スコアとネームを更新するために呼び出し
		if (m_ResultMode) {
			App.GameControl.SendMessage ("OnRequestCreateResultWhatsAppMessage");
		} else {
			App.GameControl.SendMessage ("OnRequestCreateWhatsAppMessage");
		}
		
		OnButtonPush( delegate {
            RewardManager.I.UpdateSNSPostDate();
			App.UI.PostWhatsApp( App.GameControl.WhatsAppMessage ,null );
		});
		
		ButtonLock = false;
	}

    private void OnPushGooglePlus()
    {
        // Copied first so the Google+ panel and the sign-in callbacks below use the same mode.
        App.UI.GooglePlus.ResultMode = m_ResultMode;

		if (!Native.isConnectedGooglePlus())
        {
			Native.signInGooglePlus();
		}
        else if(!m_ResultMode)
		{
			App.UI.GooglePlus.Open();
		}
        else
        {
            App.UI.GooglePlus.OnPushShare();
        }
    }

	void OnFailedSigninGooglePlus()
	{
		// A failed sign-in only releases the button lock.
		ButtonLock = false;
	}

    void OnSuccessSigninGooglePlus()
    {
        ButtonLock = false;
        if (!m_ResultMode)
        {
            App.UI.GooglePlus.Open();
        }
        else
        {
            App.UI.GooglePlus.OnPushShare();
        }
    }

	public bool ResultMode { get{return m_ResultMode;} set{m_ResultMode = value;} }

	[System.Serializable]
	private class _MyStatus
	{
		public UISprite characterSprite;
		public UILabel nameLabe;
		public UILabel totalDistanceLabel;
	}
}
