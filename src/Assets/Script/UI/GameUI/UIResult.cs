/*
 * Shows the end-of-run result screen. On the first Open after a run it records the score into the
 * save data, shifts the score history, counts the play, saves, may submit ranking data and logs
 * page views. Every Open then sets up the unlock-ninja effects and the result sound. The
 * IsResultVisited flag on GameController keeps that bookkeeping to once per run even if the panel
 * opens again. Close stops the sound that Open started and shows the in-game score again, and
 * Update keeps the item count label current and maps Escape to returning to the title.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIResult : UIRetryMenuBase
{

	/// <summary>
	/// Sound handle of the looping result effect; 0 means none has been started, so Open only
	/// schedules the sound when it is 0 and Close resets it.
	/// </summary>
	int handle = 0;

    [SerializeField]
    private UILabel m_Score;
    [SerializeField]
    private UILabel m_HighScore;
    [SerializeField]
    private UISprite m_NewRecord;
    [SerializeField]
    private UILabel m_ItemCount;

    [SerializeField]
    private GameObject m_UnlockNinjaRootObject;
	[SerializeField]
	private List<UITweener> m_UnlockNinjaTweens;
	[SerializeField]
	private List<UISprite> m_UnlockNinjaSprites;
    
    int m_ScorePoint;
    int m_HighScorePoint;
	
    public override void Open()
    {
        if (!GameController.I.IsResultVisited)
        {
            
            GameController.I.IsResultVisited = true;
            
            bool isNewRecord = false;

            m_ScorePoint = GameController.I.Score;
            m_HighScorePoint = CustomSaveData.save_field.bestScore;

            if (m_HighScorePoint < m_ScorePoint)
            {
                isNewRecord = true;
                m_HighScorePoint = m_ScorePoint;
            }

            m_ItemCount.text = GameController.I.ItemCount.ToString();
            m_Score.text = m_ScorePoint.ToString();
            m_HighScore.text = m_HighScorePoint.ToString();
            m_NewRecord.enabled = isNewRecord;

            // The history is shifted oldest first so no value is overwritten before it is copied:
            // with score 120, OnceBeforeScore 80 and a new run of 150, the result is
            // TwiceBeforeScore 80, OnceBeforeScore 120 and score 150.
            CustomSaveData.save_field.TwiceBeforeScore = CustomSaveData.save_field.OnceBeforeScore;
            CustomSaveData.save_field.OnceBeforeScore = CustomSaveData.save_field.score;
            CustomSaveData.save_field.score = m_ScorePoint;
            CustomSaveData.save_field.bestScore = m_HighScorePoint;
            CustomSaveData.save_field.totalScore += m_ScorePoint;
            CustomSaveData.save_field.ItemCount = GameController.I.ItemCount;

            UpdateSaveData();

            if (!string.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
            {
                // Unity's SendMessage runs the handler before returning, so the check below reads
                // CurrentRankingPoint after that handler has run.
                App.GameControl.SendMessage("OnRequestCreateRankingSendData");
                if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE)
                {
                    App.Ranking.sendData();
                }
            }

            Native.TrackPageView("/Score/" + CustomSaveData.save_field.score);
            Native.TrackPageView("/BestScore/" + CustomSaveData.save_field.bestScore);

        }

        if (NinjaManager.I.CanUnlockNinja())
		{
			m_UnlockNinjaSprites.ForEach (o => o.enabled = true);
			m_UnlockNinjaTweens.ForEach (t => t.enabled = true);
		}
		else
		{
			// Children are reset to unit scale so a tween that was playing does not leave an icon
			// at a scaled size.
			foreach (Transform child in m_UnlockNinjaRootObject.transform)
			{
				child.localScale = Vector3.one;
			}
			
			m_UnlockNinjaSprites.ForEach (o => o.enabled = false);
			m_UnlockNinjaTweens.ForEach (t => t.enabled = false);
		}

        base.Open();

		if (handle == 0) {
			App.Sound.StopAll();
			// The sound starts 0.3 s later and only if the panel is still active, so closing
			// quickly does not leave the result loop playing.
			NinjaUtil.I.SetTimeOut(0.3f, () => {
				if (gameObject.activeSelf) {
					handle = App.Sound.PlaySE("RESULT", -1, 0, true);
				}
			});
		}
		
		InGameScore.I.gameObject.SetActive(false);

    }

	public override void Close ()
	{
		App.Sound.StopSE (handle, 0);
		handle = 0;
		InGameScore.I.gameObject.SetActive(true);
		base.Close ();
	}

    void UpdateSaveData()
    {
        GameController.I.GamePlayCount++;
        SaveData.SystemSaveData.PlayCount++;
        SaveData.Save();
        CustomSaveData.Save();
    }

    public void OnPushTitle()
    {
        Time.timeScale = 1f;

        OnPushReturnTitle();
    }
    
    public void OnPushRestart()
    {
        GameController.IsPause = true;

        Close();
        Player.I.PauseClose();
        Time.timeScale = 1f;

        Player.I.ResetLoseSprites();

        GameController.I.ChangeState(GameController.STATE.TUTORIAL);
        App.State.Change(ApplicationManager.STATE.GAME);

    }

    void Update()
    {
        if
            (
                Input.GetKeyDown(KeyCode.Escape)
             && App.State.CurrentStateNo == ApplicationManager.STATE.RESULT
            )
        {
            OnPushTitle();
        }


        if (m_ItemCount.text != GameController.I.ItemCount.ToString())
        {
            m_ItemCount.text = GameController.I.ItemCount.ToString();
        }
    }
}
