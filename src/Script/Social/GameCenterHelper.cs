/*
 * A lazily created single instance that wraps Unity's Social API for Game Center sign-in,
 * achievement and leaderboard screens, and achievement progress reports. The first access through
 * Instance signs in again only if a PlayerPrefs flag, keyed by the save version plus "GP_LOGINED",
 * records an earlier successful sign-in, and the sign-in callback rewrites that flag. A successful
 * sign-in, a successful report or a successful reset reloads the player's achievements into a
 * cached array. Completion checks and additive progress read that array, so until the load
 * finishes every achievement counts as not found and not completed.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// GameCenter関連
/// </summary>
public class GameCenterHelper
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    GameCenterHelper()
    {
    }
    
    static GameCenterHelper instance = null;
    public static GameCenterHelper Instance
    {
        get {
            if (instance == null)
            {
                instance = new GameCenterHelper();
                // Init runs once, right after construction, so the stored sign-in flag is checked
                // on the first access only.
                instance.Init();
            }
            
            return instance;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Init() {
        // The flag defaults to 0, so a player who has never signed in is not prompted here and
        // only meets sign-in by opening the achievement or leaderboard screen.
        if (PlayerPrefs.GetInt (Property.SaveVersion () + "GP_LOGINED", 0) == 1) {
            Authenticate();
        }
    }

    /// <summary>
    /// GameCenter認証
    /// </summary>
    public void Authenticate()
    {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    /// <summary>
    /// 認証状態チェック
    /// </summary>
    /// <returns>The user authenticated.</returns>
    public bool IsUserAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// アイチーブメントOpen
    /// </summary>
    public void ShowAchievementUI()
    {
        if (IsUserAuthenticated())
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            // When the player is not signed in, this only starts sign-in and the screen is not
            // shown afterwards, so the caller must ask again.
            Authenticate();
        }
    }

    /// <summary>
    /// ランキング　オープン
    /// </summary>
    public void ShowLeaderboardUI()
    {
        if (IsUserAuthenticated())
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Authenticate();
        }
    }

    /// <summary>
    /// アチーブポイント加算
    /// </summary>
    /// <returns><c>true</c>, if progress was achievemented, <c>false</c> otherwise.</returns>
    /// <param name="achievementID">Achievement ID.</param>
    /// <param name="percentage">Percentage.</param>
    public bool AchievementProgress(string achievementID, float percentage)
    {
        return ReportAchievementProgress(achievementID, percentage);
    }

    /// <summary>
    /// アチーブポイント加算
    /// </summary>
    /// <returns><c>true</c>, if progress add was achievemented, <c>false</c> otherwise.</returns>
    /// <param name="achievementID">Achievement ID.</param>
    /// <param name="percentageToAdd">Percentage to add.</param>
    public bool AchievementProgressAdd(string achievementID, float percentageToAdd)
    {
        IAchievement achievement = GetAchievement(achievementID);
        if (achievement != null)
        {
            // Adds to the cached total, for example cached 40 plus 10 reports 50.
            return AchievementProgress(achievementID, (float)achievement.percentCompleted + percentageToAdd);
        }

        // If the achievement is missing from the cache, or nothing is loaded yet, the amount to
        // add is sent as the whole progress.
        return AchievementProgress(achievementID, percentageToAdd);
    }

    /// <summary>
    /// アチーブメント進捗送信
    /// </summary>
    /// <returns><c>true</c>, if achievement progress was reported, <c>false</c> otherwise.</returns>
    /// <param name="achievementID">Achievement ID.</param>
    /// <param name="progressCompleted">Progress completed.</param>
    public bool ReportAchievementProgress(string achievementID, float progressCompleted)
    {
        if (Social.localUser.authenticated)
        {
            // Achievements the cache marks as completed are not sent again, and the method still
            // returns true.
            if (IsAchievementComplete(achievementID) == false)
            {
                bool success = false;
                Social.ReportProgress(achievementID, progressCompleted, (bool s) =>
                {
                    if (s)
                    {
                        success = true;
                        // Reloads the cache so later completion checks and additive progress see
                        // the new value.
                        LoadAchievements();
                    }
                    else
                    {
                        success = false;
                        Debug.Log("Failed to report progress.");
                    }
                });

                return success;
            }

            return true;
        }
        else
        {
            // Nothing is sent while the player is not signed in.
            return false;
        }
    }

    /// <summary>
    /// アチーブメントの状態をクリア
    /// </summary>
    public void ResetAchievements()
    {
        // Calls the Game Center platform directly rather than the general Social API.
        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(ResetAchievementsHandler);
    }

    /// <summary>
    /// プレイヤーのアチーブメント状態を全取得
    /// </summary>
    void LoadAchievements()
    {
        Social.LoadAchievements(ProcessLoadedAchievements);
    }

    /// <summary>
    /// 認証完了ハンドラ
    /// </summary>
    /// <param name="success">認証成功</param>
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            LoadAchievements();
            // Game Center then shows its own banner whenever an achievement is completed.
            UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

            // Stores 1 so the next launch signs in at Init. A failed sign-in stores 0 instead.
            PlayerPrefs.SetInt(Property.SaveVersion() + "GP_LOGINED", 1);
        }
        else
        {
            Debug.Log("Failes to authenticate.");

            PlayerPrefs.SetInt(Property.SaveVersion() + "GP_LOGINED", 0);
        }
    }

    /// <summary>
    /// 取得済みアチーブメントをハンドル
    /// </summary>
    /// <param name="achievements">Achievements.</param>
    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        // An empty result leaves the earlier cache in place rather than clearing it.
        if (achievements.Length == 0)
        {
            Debug.Log("Achievement not found.");
        }
        else
        {
            if (Property.release == false)
            {
                Debug.Log("Got " + achievements.Length + " achievements.");
            }
            this.achievements = achievements;
        }
    }

    /// <summary>
    /// アチーブメントの完了チェック
    /// </summary>
    /// <returns><c>true</c>, if achievement complete was ised, <c>false</c> otherwise.</returns>
    /// <param name="achievementID">Achievement ID.</param>
    bool IsAchievementComplete(string achievementID)
    {
        if (achievements != null)
        {
            foreach (IAchievement a in achievements)
            {
                // Matches only an entry that has the same id and is also completed.
                if ((a.id == achievementID) && a.completed)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 保持しているアチーブメントを探して取得
    /// </summary>
    /// <returns>The achievement.</returns>
    /// <param name="achivementID">Achivement ID.</param>
    IAchievement GetAchievement(string achivementID)
    {
        if (achievements != null)
        {
            foreach (IAchievement a in achievements)
            {
                if (a.id == achivementID)
                {
                    return a;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// アチーブメントリセット時のハンドラ
    /// </summary>
    /// <param name="status">アチーブメントリセット成功かどうか.</param>
    void ResetAchievementsHandler(bool status)
    {
        if (status)
        {
            // The cache is cleared before the reload so its old completion marks cannot hold back
            // new reports. An empty reload leaves it null.
            if (achievements != null)
            {
                // 保持しているアチーブメントをリセット
                achievements = null;
            }
            LoadAchievements();    //  アチーブメントの状態を読み込み後、コールバック呼び出し

            Debug.Log("Achievements successfully resetted.");
        }
        else
        {
            Debug.Log("Achievements reset failure.");
        }
    }

    /// <summary>
    /// Null until the first non-empty load, and set back to null after a successful reset.
    /// </summary>
    IAchievement[] achievements;
}
