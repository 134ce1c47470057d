using UnityEngine;

/// <summary> 汎用ダイアログ </summary>
public class UIDialog : UIController
{
    /// <summary> OK だったときに呼ばれるコールバック </summary>
    OnPressedOK actionOnOK;
    /// <summary> YES/NO どちらかが押されたら呼ばれるコールバック </summary>
    OnPressedYesNo actionOnYesNo;

    /// <summary> 拡大縮小アニメーションを行うオブジェクト </summary>
    [SerializeField]
    private GameObject m_ScaleObject;

    /// <summary> 最後に選択されたボタン </summary>    
    [SerializeField]
    private DIALOG_BUTTON m_SelectedButton;

    /// <summary> OKボタン </summary>
    [SerializeField]
    private GameObject m_ButtonOK;
    /// <summary> Yesボタン </summary>
    [SerializeField]
    private GameObject m_ButtonYes;
    /// <summary> Noボタン </summary>
    [SerializeField]
    private GameObject m_ButtonNo;
    /// <summary> 戻るボタン </summary>
    [SerializeField]
    private GameObject m_ButtonBack;
    /// <summary> 本文 </summary>
    [SerializeField]
    private UILabel m_CommonMessage;

    /// <summary> ダイアログを開く </summary>
    public override void Open()
    {
        base.Open();

        // 最後に選択したボタンを未選択状態に戻す
        m_SelectedButton = DIALOG_BUTTON.NONE;

        // ウィンドウを開く演出
        m_ScaleObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        iTween.ScaleTo(m_ScaleObject, iTween.Hash(
                    "x", 1f,
                    "y", 1f,
                    "time", 0.3f,
                    "islocal", true,
                    "ignoretimescale", true
                ));
    }

    /// <summary> ダイアログを閉じる </summary>
    public override void Close()
    {
        // Dialog押す→閉じる前にDialog押す としたときに
        // どっちもDialogのコールバックが呼ばれてしまうのを防ぐために
        // あえて先にnullを入れています
        actionOnOK = null;
        actionOnYesNo = null;

        base.Close();
        ButtonLock = false;

        // OKタイプのダイアログが押されていたらonOKを呼ぶ
        if (actionOnOK != null &&
            m_SelectedButton == DIALOG_BUTTON.OK)
        {
            actionOnOK();
        }
        // Yes/NOタイプのダイアログが押されていたらonYesNoを呼ぶ
        if (actionOnYesNo != null)
        {
            actionOnYesNo(m_SelectedButton);
        }
    }

    /// <summary> Noボタンを押した時に呼ばれる </summary>
    private void OnPushNo()
    {
        m_SelectedButton = DIALOG_BUTTON.NO;
        if (actionOnYesNo != null)
        {
            actionOnYesNo(m_SelectedButton);
        }

        Close();
    }
    /// <summary> Yesボタンを押した時に呼ばれる </summary>
    private void OnPushYes()
    {
        m_SelectedButton = DIALOG_BUTTON.YES;
        if (actionOnYesNo != null)
        {
            actionOnYesNo(m_SelectedButton);
        }

        Close();
    }
    /// <summary> OKボタンを押した時に呼ばれる </summary>
    private void OnPushOK()
    {
        m_SelectedButton = DIALOG_BUTTON.OK;
        if (actionOnOK != null)
        {
            actionOnOK();
        }

        Close();
    }
    /// <summary> 戻るボタンを押した時に呼ばれる </summary>
    private void OnPushClose()
    {
        OnButtonPush(() =>
        {
            // ウィンドウを閉じる演出
            iTween.ScaleTo(m_ScaleObject, iTween.Hash(
                        "x", 0.1f,
                        "y", 0.1f,
                        "time", 0.3f,
                        "islocal", true,
                        "oncomplete", "Close",
                        "oncompletetarget", gameObject,
                        "ignoretimescale", true
                    ));
        });
    }

    /// <summary> OKメッセージモードでウィンドウを開く </summary>
    /// <param name="message"> メッセージ </param>
    /// <param name="onOK"> OKボタンを押した時に呼ばれる </param>
    public void ShowOK(string message, OnPressedOK onOK = null)
    {
        Open();
        if (onOK != null)
        {
            actionOnOK = onOK;
        }

        // どのメッセージがどのボタン設定かほんとにここまでやる必要あるのかってくらいなので
        // Dialogがいろんなところで使われるようになったらメッセージリストやボタンリスト持たせないとやっていられません
        m_CommonMessage.text = message;
        m_ButtonYes.SetActive(false);
        m_ButtonNo.SetActive(false);
        m_ButtonOK.SetActive(true);
    }

    /// <summary> YesNoメッセージモードでウィンドウを開く </summary>
    /// <param name="message">! メッセージ</param>
    /// <param name="onYesNo">! YesNo選択後のコールバック</param>
    public void ShowYesNo(string message, OnPressedYesNo onYesNo = null )
    {
        Open();
        if (onYesNo != null)
        {
            actionOnYesNo = onYesNo;
        }

        m_CommonMessage.text = message;
        m_ButtonYes.SetActive(true);
        m_ButtonNo.SetActive(true);
        m_ButtonOK.SetActive(false);
    }

    /// <summary> メッセージモードでウィンドウを開く </summary>
    /// <param name="message"> メッセージ </param>
    public void ShowMessage(string message)
    {
        Open();

        // どのメッセージがどのボタン設定かほんとにここまでやる必要あるのかってくらいなので
        // Dialogがいろんなところで使われるようになったらメッセージリストやボタンリスト持たせないとやっていられません
        m_CommonMessage.text = message;
        m_ButtonYes.SetActive(false);
        m_ButtonNo.SetActive(false);
        m_ButtonOK.SetActive(false);
    }
}
