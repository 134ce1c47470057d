/*
 * Shows a recommended-apps web page in a web view while the panel is open, and hides banner ads
 * until Close destroys the view and turns ads back on. Links that the page reports through its
 * callback open in the external browser.
 */
using UnityEngine;



public class UIRecommendApp : UIController
{
    private string display_name = "portrait";
    [SerializeField]UIButtonMessage m_CloseButtonMessage;
	WebViewObject m_WebView;

	public override void Open()
	{
		string _display_name = "portrait";
		if( App.GameControl.LandscapeMode ){
			_display_name = "landscape";
		}

		m_WebView		= App.CreateWebView(
			$"{Property.ApiUrl}ads/pickuplist?app={Property.BundleIdentifier}&window={_display_name}&market={GameControllerBase.MarketName()}&version=2&lang={ApplicationManager.CurrentLangQuery}",
			OnEvent,
			true);

		if( m_WebView != null ){
			float height_rate		= 0.2f;
			if( App.GameControl.LandscapeMode ){
				height_rate			= 0.1f;
			}
			// The bottom margin is a share of screen width: at width 1080 in portrait it is 1080 *
			// 0.2 = 216 pixels, and landscape uses 0.1 instead.
			int height				= (int)(Screen.width * height_rate);
			m_WebView.SetMargins( 0, 0, 0, height );
		}

		// ブラウザ見てる間はバナー広告は表示しない
		Native.enableAds( false );
        // ネットワーク接続されてなければ何も出さない
        if (Native.IsConnectedNetwork() == false)
        {
            Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
                                App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
                                App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION)
                                );
        }
		base.Open();

	}

	void OnEvent( string message ) {
		// Only messages containing "http" are treated as URLs; any other message is ignored.
		if (message.Contains ("http")) {
			Application.OpenURL (message);
		}
	}

	public override void Close()
	{
		if( m_WebView != null ){
			Destroy( m_WebView.gameObject );
		}
		Native.enableAds( true );
		base.Close();
	}

	public void SetCloseButtonEvent( GameObject target, string func_name ) {
		// If no close button message is assigned, the call does nothing.
		if( m_CloseButtonMessage == null ) {
			return;
		}
		m_CloseButtonMessage.target = target;
		m_CloseButtonMessage.functionName = func_name;
	}

}
