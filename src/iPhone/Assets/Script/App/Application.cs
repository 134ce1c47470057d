/*
 * A static shortcut to the managers held by the ApplicationManager instance. Each property returns
 * null when no instance exists yet, so code that may run before it is created must check the
 * result. CreateWebView builds a web view in a new GameObject, loads the given URL, and injects
 * scripts that send page events to the callback.
 */
using UnityEngine;
using System;

public static class App
{
	public static StateManager<ApplicationManager.STATE, ApplicationManager> State
	{
		get
		{
			ApplicationManager appManager = ApplicationManager.GetInstance();
			if (appManager == null)
			{
				return null;
			}
			return appManager.State;
		}
	}
	
	public static UIManager UI
	{
		get
		{
			ApplicationManager appManager = ApplicationManager.GetInstance();
			if (appManager == null)
			{
				return null;
			}
			return appManager.UI;
		}
	}

	public static GameController GameControl
	{
		get
		{
			ApplicationManager appManager = ApplicationManager.GetInstance();
			if (appManager == null)
			{
				return null;
			}
			return appManager.GameControl;
		}
	}

	public static SoundManager Sound
	{
		get
		{
			ApplicationManager appManager = ApplicationManager.GetInstance();
			if (appManager == null)
			{
				return null;
			}
			return appManager.Sound;
		}
	}

	public static RankingController Ranking
	{
		get
		{
			ApplicationManager appManager = ApplicationManager.GetInstance();
			if (appManager == null)
			{
				return null;
			}
			return appManager.Ranking;
		}
	}

	/// <summary>
	/// WebViewオブジェクト取得
	/// </summary>
	public static WebViewObject CreateWebView(string url, Action<string> callback, bool visible = false)
	{
		//WebView無効
		if (Property.WebviewDisable == true)
		{
			// Returns null when Property.WebviewDisable is set, so callers must allow for having
			// no view.
			return null;
		}
		
		//Viewオブジェクト作成
		WebViewObject webView = new GameObject ("WebView").AddComponent<WebViewObject> ();

		//失敗
		if (webView == null)
		{
			return null;
		}
		
		//設定
		webView.Init (callback);
		webView.LoadURL (url);
		// The view is hidden unless visible is passed as true.
		webView.SetVisibility (visible);

		//プラットフォームごとの設定
		switch(Application.platform) {
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.IPhonePlayer:
			// On macOS and iOS this defines window.Unity.call after the page loads. It sends a
			// message by briefly adding an iframe whose source is "unity:" plus the message, then
			// removing it.
			webView.EvaluateJS ("window.addEventListener('load', function() {\twindow.Unity = {\t\tcall:function(msg) {\t\t\tvar iframe = document.createElement('IFRAME');\t\t\tiframe.setAttribute('src', 'unity:' + msg);\t\t\tdocument.documentElement.appendChild(iframe);\t\t\tiframe.parentNode.removeChild(iframe);\t\t\tiframe = null;\t\t}\t}}, false);");
			break;
		}

		//クリックイベントをunity経由で呼び出すように
		webView.EvaluateJS ("window.addEventListener('load', function() {\twindow.addEventListener('click', function() {\t\tUnity.call('clicked');\t}, false);}, false);");
		return webView;
	}


}
