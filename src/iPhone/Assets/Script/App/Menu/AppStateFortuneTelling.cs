/*
 * Fortune-telling state that shows a web page in a WebView inside a margin over the
 * fortune-telling UI, and destroys it on exit. The URL passes the bundle id, orientation, market,
 * language and a fixed version to the page, and URLs the page sends back are opened in the
 * external browser.
 */
using UnityEngine;
using System;

/// <summary>
/// おみくじシーン
/// </summary>
public class AppStateFortuneTelling : State<ApplicationManager>
{
	/// <summary>
	/// WebView
	/// </summary>
	private WebViewObject m_WebView = null;

	/// <summary>
	/// WebView
	/// </summary>
	public WebViewObject WebView
	{
		get { return this.m_WebView; }
		set { this.m_WebView = value; }
	}

	/// <summary>
	/// 開始
	/// </summary>
	public override void OnEnter()
	{
        //WebView取得
        string param = "portrait";
        if (App.GameControl.LandscapeMode == true)
        {
            param = "landscape";
        }
		this.m_WebView = App.CreateWebView(Property.ApiUrl + "ads/fortune?app=" + Property.BundleIdentifier + "&window=" + param + "&market=" + GameControllerBase.MarketName() + "&version=2" + "&lang=" + ApplicationManager.CurrentLangQuery, this.OnEvent, true);

        //WebView作成成功
		if (this.m_WebView != null)
		{
			// The margins leave the central 80% of the width and 70% of the height to the page; on
			// a 1080×1920 screen they are 108 pixels left and right and 288 top and bottom.
			int marginTop = (int)(Screen.height * 0.15f);
			int marginLeft = (int)(Screen.width * 0.1f);
			int marginRight = (int)(Screen.width * 0.1f);
			int marginBottom = (int)(Screen.height * 0.15f);
			this.m_WebView.SetMargins(marginLeft, marginTop, marginRight, marginBottom);
		}

        //UI開く
		App.UI.FortuneTelling.Open();
	}

	/// <summary>
	/// 終了
	/// </summary>
	public override void OnExit()
	{
		//WebView削除
		if (this.m_WebView != null)
		{
			UnityEngine.Object.Destroy(this.m_WebView.gameObject);
		}

        //UI閉じる
		App.UI.FortuneTelling.Close();
	}

	/// <summary>
	/// WebViewイベント
	/// </summary>
	private void OnEvent(string message)
	{
		//遷移先URLの場合
		if (message.Contains("http") == true)
		{
			// Any message containing "http" anywhere is handed to the OS to open; every other
			// message is ignored.
			Application.OpenURL(message);
		}
	}
}
