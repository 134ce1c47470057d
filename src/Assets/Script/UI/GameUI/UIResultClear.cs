/*
 * Drives the stage clear or game over result panel, which shows either a star panel or a rank
 * panel. Awake wires each entry of m_ButtonInfo to its handler, looks up the labels and blank star
 * sprites by child path, picks the caption from GameController.IsGameOver, and shows the LINE
 * button only when that app is installed. A caller then picks the layout with one of the
 * SetScoreAndRank overloads, which also submit ranking data for named users. Button handlers use
 * the fade-driven transitions of UIRetryMenuBase, and Close destroys the panel.
 */
using UnityEngine;
using System;

public class UIResultClear : UIRetryMenuBase
{
    private const int MAX_STAR_NUM = 3;
    private UILabel m_ScoreLabel;
    private GameObject m_PanelStar;
    private GameObject m_PanelRank;
    private UILabel m_RankLabel;
    private UILabel m_ScoreCaptionLabel;
    
    [SerializeField]
    private UISprite m_HighScoreSprite;

    /// <summary>
    /// Each entry pairs a child path with the handler name that UIButtonMessage will call; a path
    /// missing from this panel is skipped without error.
    /// </summary>
    private ButtonCallbackInfo[] m_ButtonInfo = new ButtonCallbackInfo[]
    {
        //ソーシャルシェアメニュー
        new ButtonCallbackInfo("Panel Background/Button SNS", "OnPushSNS"),

        //メイン
        new ButtonCallbackInfo("Panel Star/Button StageSelect Icon", "OnPushStageSelect"),
        new ButtonCallbackInfo("Panel Star/Button Retry Icon", "OnPushRetry"),
        new ButtonCallbackInfo("Panel Star/Button Next Icon", "OnPushNext"),
        //１パネル運用時
        new ButtonCallbackInfo("Panel Rank/Button Title", "OnPushReturnTitle"),
        new ButtonCallbackInfo("Panel Rank/Button Retry", "OnPushRetry"),
    };


    private UISprite[] m_BlankStarSprite = new UISprite[MAX_STAR_NUM]; //仕様により表示のみ
    private UISprite[] m_StarSprite = new UISprite[MAX_STAR_NUM];      //仕様により表示のみ

    void Awake()
    {
        Transform myTrans = transform;

        for(int i = 0; i < m_ButtonInfo.GetLength(0); ++i)
        {
            AttachEventToButtonMessage(ref m_ButtonInfo[i]);
        }

        Transform targetTrans;

        //表記を変更できるように此処に記述
        //１パネルでステージクリアとゲームオーバーが運用できるため---
        targetTrans = myTrans.FindChild("Panel Rank");
        if(targetTrans != null)
        {
            m_PanelRank = targetTrans.gameObject;
            if(m_PanelRank != null)
            {
                Transform rank_label_t = m_PanelRank.transform.FindChild("Label Rank");
                if(rank_label_t != null)
                {
                    //ランク表示ラベル
                    m_RankLabel = rank_label_t.gameObject.GetComponent<UILabel>();
                }
            }
        }
        //スコアラベル
        targetTrans = myTrans.FindChild("Panel Middle/Label Score");
        if(targetTrans != null)
        {
            m_ScoreLabel = targetTrans.gameObject.GetComponent<UILabel>();
        }
        //スコアキャプション
        targetTrans = myTrans.FindChild("Panel Middle/Label StageClear");
        if(targetTrans != null)
        {
            m_ScoreCaptionLabel = targetTrans.gameObject.GetComponent<UILabel>();
            // The caption is chosen once, when the panel wakes, so it reflects IsGameOver at that
            // moment.
            if(GameController.IsGameOver)
            {
                //ゲームオーバーのメッセージに切り替え
                m_ScoreCaptionLabel.text = App.UI.GetCommonMessage(Message.Common_msg.GAMEOVER);
            }
            else
            {
                //ステージクリアのメッセージに切り替え
                m_ScoreCaptionLabel.text = App.UI.GetCommonMessage(Message.Common_msg.STAGECLEAR);
            }
        }
        //--------

        //ラムダ式で分割
        Func<Transform, string, UISprite> GetUISpriteByName = (Transform parent, string obj_name) => 
        {
            // Returns null for a missing parent, child or sprite, so an absent star leaves its
            // array slot null.
            if(parent == null) return null;
            Transform childTrans = parent.FindChild(obj_name);
            if(childTrans == null) return null;
            return childTrans.gameObject.GetComponent<UISprite>();
        };
    
        //星のパネル---
        targetTrans = myTrans.FindChild("Panel Star");
        if(targetTrans != null)
        {
            m_PanelStar = targetTrans.gameObject;
            m_BlankStarSprite[0] = GetUISpriteByName(targetTrans, "Left Sprite (icon_nostar)");
            m_BlankStarSprite[1] = GetUISpriteByName(targetTrans, "Center Sprite (icon_nostar)");
            m_BlankStarSprite[2] = GetUISpriteByName(targetTrans, "Right Sprite (icon_nostar)");
        }
        //--------

        //LINE投稿ボタンのみ投稿可能なら
        Transform line_t = transform.FindChild("Panel Rank/Button Line");
        if(line_t != null)
        {
            // The LINE button stays visible only when the LINE package is installed on the device.
            NGUITools.SetActive(line_t.gameObject, Native.checkInstallPackage("jp.naver.line.android"));
        }


    }

    private void OnPushSNS() {
        // ResultMode is set before Open so the share menu builds result-specific messages.
        App.UI.SNSMenu.ResultMode = true;
        App.UI.SNSMenu.Open();
    }
    

    void OnPushNext()
    {
        // The next stage is reached through a one-second fade out and fade in, with GameControl
        // messaged when the fade starts, when the screen has faded out and when the fade-in ends.
        OnButtonPush(delegate {
            App.GameControl.SendMessage("OnRequestNextStageFadeStart");
            App.UI.FadeOut(delegate {
				App.GameControl.SendMessage("OnCompleteNextStageFadeOut");
                App.UI.FadeIn(delegate {
					App.GameControl.SendMessage("OnCompleteNextStageFadeIn");
				},1f); 
                // ButtonLock is released as soon as the fade-in starts, not when it finishes.
                ButtonLock = false;
            },1f);
        });
    }

    public override void Close()
    {
        base.Close();
        // The panel object is destroyed after the base close, so the next result needs a new
        // instance.
        Destroy(gameObject);
    }

    /// <summary>スコアと星を設定</summary>
    public void SetScoreAndRank(string score, int rank, bool isHighScore = false)
    {
        // Star layout: the rank panel is hidden and the star panel shown before the score text is
        // set.
        NGUITools.SetActive(m_PanelRank, false);
        NGUITools.SetActive(m_PanelStar, true);

        m_ScoreLabel.text = score;

        // SendMessage runs its handler before returning, so the check below sees
        // CurrentRankingPoint as that handler left it; nothing is sent for users without a name.
        if (!string.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
        {
            App.GameControl.SendMessage("OnRequestCreateRankingData");
            if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE)
            {
                App.Ranking.sendData();
            }
        }

        if (m_HighScoreSprite != null)
        {
            NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
        }
    }

    /// <summary>ランティングと星無しに設定</summary>
    public void SetScoreAndRank(string score, string rank, bool isHighScore = false)
    {
        // Rank layout: the inverse of the star overload, filling both the score and rank labels.
        NGUITools.SetActive(m_PanelRank, true);
        NGUITools.SetActive(m_PanelStar, false);

        m_ScoreLabel.text = score;
        m_RankLabel.text = rank;

        if (!string.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
        {
            App.GameControl.SendMessage("OnRequestCreateRankingSendData");
            if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE)
            {
                App.Ranking.sendData();
            }
        }

        if (m_HighScoreSprite != null)
        {
            NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
        }
    }

    protected override void OnPushReturnTitle()
    {
        base.OnPushReturnTitle();
    }

    protected override void OnPushStageSelect()
    {
        base.OnPushStageSelect();
    }

    protected override void OnPushRetry()
    {
        base.OnPushRetry();

        // The state change is requested right after base.OnPushRetry returns rather than inside
        // its fade callback.
        App.State.Change(ApplicationManager.STATE.GAME);
    }

    private void OnPushRegisterUserNameOK(string func_name, Action action)
    {
        App.GameControl.SendMessage("OnRequestCreateRankingSendData");
        if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE)
        {
            App.Ranking.sendData();
        }
        // The caller's action runs after the ranking request, whether or not the data was sent.
        action();
    }

    private bool ShouldOpenRegisterRanking()
    {
        // Returns true only when RegisterFlag was not yet set and no user name exists. Any call
        // that gets past the first check sets the flag, so every later call returns false, and a
        // true result also releases ButtonLock.
        if (SaveData.SystemSaveData.RegisterFlag) return false;
        SaveData.SystemSaveData.RegisterFlag = true;
        if (!string.IsNullOrEmpty(SaveData.SystemSaveData.UserName)) return false;
        ButtonLock = false;
        return true;
    }

}
