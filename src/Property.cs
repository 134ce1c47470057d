using System;
using UnityEngine;

/// <summary> ビルド設定 </summary>
public static class Property
{
	/// <summary> リリース版か(配布しているアプリ) </summary>
	public static bool release = true;

	/// <summary> デバッグログ出力 </summary>
	public static bool debugLog = false;

	/// <summary> WebViewを無効にするか </summary>
	public static bool WebviewDisable = false;

	/// <summary> カスタムセーブデータのバージョン </summary>
	public const int SAVE_VERSION = 1;

	/// <summary> アプリID </summary>
	public const string BundleIdentifier = "com.example.ninjarunner";

	/// <summary> APIサーバー(環境変数 NINJA_API_URL、無ければこのマシン) 末尾は "/" </summary>
	public static string ApiUrl
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("NINJA_API_URL");
			if (string.IsNullOrEmpty(url))
			{
				url = "http://127.0.0.1:8765/";
			}
			return url.EndsWith("/") ? url : url + "/";
		}
	}

	/// <summary> 端末の言語 </summary>
	public static SystemLanguage language
	{
		get { return Application.systemLanguage; }
	}

	/// <summary> PlayerPrefsキーの接頭辞 </summary>
	public static string SaveVersion()
	{
		return "v" + SAVE_VERSION + "_";
	}
}
