/*
 * Runs an action after a delay counted in real time, using a coroutine on the singleton, so a
 * Time.timeScale of zero does not hold it back.
 */
using UnityEngine;
using System;
using System.Collections;

public class NinjaUtil : Singleton<NinjaUtil>
{
	/// <summary>
	/// 指定秒数(実時間)後にactionを実行する
	/// Time.timeScaleが0の間(リザルト中など)も進む
	/// </summary>
	public void SetTimeOut(float seconds, Action action)
	{
		StartCoroutine(TimeOut(seconds, action));
	}

	private IEnumerator TimeOut(float seconds, Action action)
	{
		float endTime = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < endTime)
		{
			yield return null;
		}
		action();
	}
}
