/*
 * Sends the player's name and latest ranking score to the ranking server as a GET query. The
 * request runs in a coroutine that logs success or failure and then disposes it. Nothing is
 * retried, and no result reaches the caller.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary> ランキングサーバーへのスコア送信 </summary>
public class RankingController : MonoBehaviour
{
	/// <summary> 送信できないスコア </summary>
	public const int ERROR_SCORE = -1;

	/// <summary> ユーザー名と最新のランキングスコアを送信 </summary>
	public void sendData()
	{
		string url = Property.ApiUrl + "ranking/send?app=" + Property.BundleIdentifier
			+ "&name=" + Uri.EscapeDataString(SaveData.SystemSaveData.UserName)
			+ "&score=" + SaveData.SystemSaveData.CurrentRankingPoint;
		StartCoroutine(Send(url));
	}

	private IEnumerator Send(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			Debug.Log("Ranking sent: " + url + " -> " + www.text);
		}
		else
		{
			Debug.LogWarning("Ranking send failed: " + url + " (" + www.error + ")");
		}
		www.Dispose();
	}
}
