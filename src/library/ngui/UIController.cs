/*
 * Base behaviour for screens that are shown and hidden by switching their GameObject active state.
 * Open and Close toggle that state, and Unity then calls OnEnable or OnDisable, which clear the
 * button lock and run the OnEnter or OnExit hooks. OnButtonPush lets a press action run once, then
 * blocks further presses until the lock is cleared again. Root finds the orientation-specific UI
 * root on first use and caches it in a static field that every controller shares.
 */
using System;
using UnityEngine;

/// <summary> ユーザーインターフェースコントローラー </summary>
public class UIController : MonoBehaviour
{
    /// <summary> スクロールロック </summary>
    protected bool ScrollLock
    {
        get { return m_ScrollLock; }
        set { m_ScrollLock = value; }
    }

    /// <summary> ボタンロックに使うフラグ </summary>    
    protected bool ButtonLock
    {
        get { return m_ButtonLock; }
        set { m_ButtonLock = value; }
    }

    /// <summary> ウィンドウの開く/閉じる時にスクロール制御を行うかどうか? </summary>
    private bool m_ScrollLock = false;
    /// <summary> ボタンロックに使うフラグ </summary>
    private bool m_ButtonLock = false;

    /// <summary> UIROOT </summary>
    private static UIRoot m_RootUI;
    /// <summary> UIROOT </summary>
    public UIRoot Root
    {
        get
        {
            // The cache is static, so the first successful lookup serves all controllers, and
            // LandscapeMode is only read while nothing is cached.
            if (m_RootUI == null)
            {
				string landscape_or_portrait = " Portrait";
				if(App.GameControl.LandscapeMode){
					landscape_or_portrait = " Landscape";
				}
				
				GameObject ui_root = GameObject.Find("Common/UI Root (2D)" + landscape_or_portrait);
                if (ui_root == null)
                {
                    // Nothing is cached on failure, so the next access searches the scene again.
                    return null;
                }
                m_RootUI = ui_root.GetComponent<UIRoot>();
            }
            return m_RootUI;
        }
    }

    /// <summary> 開く </summary>
    public virtual void Open()
    {
        NGUITools.SetActive(gameObject, true);
    }

    /// <summary> 閉じる </summary>
    public virtual void Close()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary> 開始時のコールバック </summary>
    protected virtual void OnEnter() { }
    /// <summary> 終了時のコールバック </summary>
    protected virtual void OnExit() { }

    private void OnEnable()
    {
        // Clearing the lock here lets a reopened controller accept a press again after the
        // previous one locked it.
        m_ButtonLock = false;
        OnEnter();
    }
    private void OnDisable()
    {
        m_ButtonLock = false;
        OnExit();
    }

    protected void OnButtonPush(Action action)
    {
        // 有効でなければ処理しない
        if (enabled == false)
        {
            return;
        }

        // Once an action has run, later presses are ignored until the lock is cleared by enable,
        // disable or a subclass.
        if (ButtonLock)
        {
            return;
        }

        action();
        // The lock is set only after the action returns, so an action that throws leaves presses
        // unlocked.
        ButtonLock = true;
    }
}
