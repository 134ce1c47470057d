/*
 * Holds the scene references to every screen and the black fade sprite, runs fades, serves message
 * strings and forwards social posts to the device. Fades are coroutines keyed by a counter: each
 * new fade or direct set bumps the counter, so older coroutines see they were replaced and stop
 * without calling back. Message tables load lazily from Resources on first request. Post methods
 * hand the text to the native layer and then call back at once.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 画面(NGUI)の管理: 各画面、黒フェード、メッセージテーブル、SNS投稿
/// </summary>
public class UIManager : MonoBehaviour
{
    [SerializeField]
    private UIMenu m_Menu;
    [SerializeField]
    private UIRanking m_Ranking;
    [SerializeField]
    private UIRegisterRanking m_RegisterRanking;
    [SerializeField]
    private UISNS m_SNSMenu;
    [SerializeField]
    private UIHowTo m_HowTo;
    [SerializeField]
    private UISetting m_Setting;
    [SerializeField]
    private UIResult m_Result;
    [SerializeField]
    private UIRobby m_Robby;
    [SerializeField]
    private UIRecommendApp m_RecommendApp;
    [SerializeField]
    private UIAlertName m_NameAlert;
    [SerializeField]
    private UIGooglePlus m_GooglePlus;
    [SerializeField]
    private UIFortuneTelling m_FortuneTelling;
    [SerializeField]
    private UIPauseMenu m_PauseMenu;
    [SerializeField]
    private UIChangeNinja m_ChangeNinja;
    /// <summary> 画面全体を覆う黒スプライト(アルファがフェード量) </summary>
    [SerializeField]
    private UISprite m_Fade;

    private MessageData m_CommonMessage;
    private MessageData m_GameMessage;
    /// <summary>
    /// Id of the one fade allowed to run; FadeRoutine exits as soon as the id it captured differs
    /// from this.
    /// </summary>
    private int m_FadeId;
    private bool m_FortuneEnd;

    public UIMenu Menu { get { return m_Menu; } }
    public UIRanking Ranking { get { return m_Ranking; } }
    public UIRegisterRanking RegisterRanking { get { return m_RegisterRanking; } }
    public UISNS SNSMenu { get { return m_SNSMenu; } }
    public UIHowTo HowTo { get { return m_HowTo; } }
    public UISetting Setting { get { return m_Setting; } }
    public UIResult Result { get { return m_Result; } }
    public UIRobby Robby { get { return m_Robby; } }
    public UIRecommendApp RecommendApp { get { return m_RecommendApp; } }
    public UIAlertName NameAlert { get { return m_NameAlert; } }
    public UIGooglePlus GooglePlus { get { return m_GooglePlus; } }
    public UIFortuneTelling FortuneTelling { get { return m_FortuneTelling; } }
    public UIPauseMenu PauseMenu { get { return m_PauseMenu; } }
    public UIChangeNinja ChangeNinja { get { return m_ChangeNinja; } }
    public UISprite Fade { get { return m_Fade; } }

    /// <summary> おみくじ終了でUIカメラを戻したか </summary>
    public bool IsFortuneEnd { get { return m_FortuneEnd; } }

    //===================================================================================
    // フェード(実時間で進む: timeScaleが0でも動く)
    //===================================================================================
    /// <summary> 黒くする(今のアルファ -> 1) </summary>
    public void FadeOut(Action onComplete, float time = 1f)
    {
        StartFade(1f, onComplete, time);
    }

    /// <summary> 明ける(今のアルファ -> 0) </summary>
    public void FadeIn(Action onComplete, float time = 1f)
    {
        StartFade(0f, onComplete, time);
    }

    /// <summary> フェード量を即座に設定(動いているフェードは止める) </summary>
    public void DispFade(float alpha)
    {
        m_FadeId++;
        SetFadeAlpha(alpha);
    }

    private void StartFade(float to, Action onComplete, float time)
    {
        m_FadeId++;
        // Starts from the current alpha, so a fade that replaces a half-finished one continues
        // from where that one stopped instead of jumping.
        float from = m_Fade != null ? m_Fade.color.a : 0f;
        StartCoroutine(FadeRoutine(m_FadeId, from, to, time, onComplete));
    }

    private IEnumerator FadeRoutine(int id, float from, float to, float time, Action onComplete)
    {
        // Real time, not scaled time, so fades still advance when Time.timeScale is 0.
        float startTime = Time.realtimeSinceStartup;
        while (true)
        {
            // 後から始まったフェードに置き換えられた
            if (id != m_FadeId)
            {
                yield break;
            }
            // Progress from 0 to 1: with time 2 and 0.5 s elapsed, t is 0.25, so a fade from 1 to
            // 0 sets alpha 0.75. A time of 0 or less jumps straight to the target, and Lerp clamps
            // any overshoot onto it.
            float t = time > 0f ? (Time.realtimeSinceStartup - startTime) / time : 1f;
            SetFadeAlpha(Mathf.Lerp(from, to, t));
            // Stops on the frame that reaches the target, so the callback runs once the alpha is
            // final.
            if (t >= 1f)
            {
                break;
            }
            yield return null;
        }
        // A replaced fade leaves through the yield break above and never gets here, so only the
        // newest fade calls back.
        if (onComplete != null)
        {
            onComplete();
        }
    }

    private void SetFadeAlpha(float alpha)
    {
        // With no sprite assigned, fades still take their time and call back but change nothing on
        // screen.
        if (m_Fade == null)
        {
            return;
        }
        Color color = m_Fade.color;
        color.a = alpha;
        m_Fade.color = color;
        // Disabling at alpha 0 means a fully cleared fade draws nothing; any positive alpha turns
        // the sprite back on.
        m_Fade.enabled = alpha > 0f;
    }

    //===================================================================================
    // メッセージ
    //===================================================================================
    public string GetCommonMessage(Message.Common_msg id)
    {
        // If the load fails, the field stays null, so each later call retries the load and returns
        // an empty string until it succeeds.
        if (m_CommonMessage == null)
        {
            m_CommonMessage = LoadMessage("Common_");
        }
        return m_CommonMessage != null ? m_CommonMessage.GetString((int)id) : string.Empty;
    }

    public string GetGameMessage(Message.Game_msg id)
    {
        if (m_GameMessage == null)
        {
            m_GameMessage = LoadMessage("Game_");
        }
        return m_GameMessage != null ? m_GameMessage.GetString((int)id) : string.Empty;
    }

    private MessageData LoadMessage(string prefix)
    {
        // The asset path is the prefix plus the suffix from CurrentLangQuery, so the language is
        // fixed when each table first loads.
        MessageData data = Resources.Load<MessageData>("Message/" + prefix + ApplicationManager.CurrentLangQuery);
        if (data == null)
        {
            Debug.LogError("Message not found: " + prefix + ApplicationManager.CurrentLangQuery);
        }
        return data;
    }

    //===================================================================================
    // SNS投稿(端末のアプリへ渡す)
    //===================================================================================
    public void PostTwitter(string message, Action callback)
    {
        // The callback runs right after the hand-off, whatever the native post does.
        Native.postTwitter(message);
        if (callback != null)
        {
            callback();
        }
    }

    public void PostLine(string message, Action callback)
    {
        Native.postLine(message);
        if (callback != null)
        {
            callback();
        }
    }

    public void PostWhatsApp(string message, Action callback)
    {
        Native.postWhatsApp(message);
        if (callback != null)
        {
            callback();
        }
    }

    public void PostGooglePlus(string message)
    {
        Native.postGooglePlus(message);
    }

    /// <summary> おみくじ(WebView)終了時にUIカメラの入力を戻す </summary>
    public void SetUICameraFortuneEnd(bool isEnd)
    {
        // Only stores the flag that IsFortuneEnd reports; this class does nothing else with it.
        m_FortuneEnd = isEnd;
    }
}
