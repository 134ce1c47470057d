/*
 * Keeps one static SystemSaveField of app-wide settings and counters and stores it through
 * SerializeHelper under versioned keys, optionally together with a custom save object from the
 * caller, then flushes PlayerPrefs. Each save stamps the system record with the current custom
 * key. Load<T> returns the custom object only when that stamp matches the current key, so a change
 * of Property.SAVE_VERSION makes old custom data unreadable while system settings remain. Raising
 * SYSTEM_SAVEDATA_VERSION instead changes the system key; when nothing comes back under the new
 * key, the in-memory values stay. Call Load or Load<T> before reading SystemSaveData to see stored
 * values.
 */
using UnityEngine;
using System;
/// <summary>
/// セーブデータクラス。セーブデータはこの中に保存される。
/// </summary>
public static class SaveData
{
    public enum TRACK_RECORD
    {
        /// <summary>
        /// NONE (-1) means no track is chosen and is the default in SystemSaveField.
        /// </summary>
        NONE = -1,
        
        MASTER = 0,
        FIRST,
        SECOND,
        THIRD,
        FOURTH,
        FIFTH,
        SIXTH,
        SEVENTH, 
        EIGHTH,
        NINTH,
        TENTH,

        /// <summary>
        /// MAX_NUM is 11, counting MASTER through TENTH but not NONE.
        /// </summary>
        MAX_NUM,
    }

    /// <summary> システムセーブバージョン </summary>
    const int SYSTEM_SAVEDATA_VERSION = 10;
    /// <summary>
    /// Serialized as a whole by SerializeHelper; the field initializers apply to a new instance, so
    /// BGM and SE start on and the track starts as NONE.
    /// </summary>
    [Serializable]
    public class SystemSaveField
    {
        public string CustomSaveDataVersion
        {
            get { return m_CustomSaveDataVersion; }
            set { m_CustomSaveDataVersion = value; }
        }

        public bool BGEnabled
        {
            get { return m_BGMEnabled; }
            set { m_BGMEnabled = value; }
        }
        
        public bool SEEnabled
        {
            get { return m_SEEnabled; }
            set { m_SEEnabled = value; }
        }

        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        public int CurrentRankingPoint
        {
            get { return m_CurrentRankingPoint; }
            set { m_CurrentRankingPoint = value; }
        }

        public TRACK_RECORD TrackRecord
        {
            get { return m_TrackRecord; }
            set { m_TrackRecord = value; }
        }

        public bool RegisterFlag {
            get { return m_RegisterFlag; }
            set { m_RegisterFlag = value; }
        }

        public DateTime OldPlayDate {
            get { return m_OldPlayDate; }
            set { m_OldPlayDate = value; }
        }

        public int PlayCount {
            get { return m_PlayCount; }
            set { m_PlayCount = value; }
        }

        public int InstalledAppCount
        {
            get { return m_InstalledAppCount; }
            set { m_InstalledAppCount = value; }
        }

        public DateTime SNSPostDate
        {
            get { return m_SNSPostDate; }
            set { m_SNSPostDate = value; }
        }

        public DateTime SNSRewardDate
        {
            get { return m_SNSRewardDate; }
            set { m_SNSRewardDate = value; }
        }

        private string m_CustomSaveDataVersion;             //! カスタムセーブデータバージョン

        private bool m_BGMEnabled = true;               //! BGMがオンかオフか(true:ON false:OFF)
        private bool m_SEEnabled = true;                //! SE各種がオンかオフか(true:ON false:OFF)

        private string m_UserName;                      //! ユーザー名
        private int m_CurrentRankingPoint;              //! 最新のランキングのSCORE
        private TRACK_RECORD m_TrackRecord = TRACK_RECORD.NONE;//! 使用トラック

        private bool m_RegisterFlag;            //! タイトルシーン起動済みフラグ（１日１回判定用）
        private DateTime m_OldPlayDate;         //! 経過日時
        private int m_PlayCount;                //! 起動回数

        private int m_InstalledAppCount;        //! アプリを最後にインストールしたときの登録アプリ数

        private DateTime m_SNSPostDate;
        private DateTime m_SNSRewardDate;
    }

    /// <summary> システムセーブパラメータ </summary>
    public static SystemSaveField SystemSaveData
    {
        get { return m_SystemSave; }
        set { m_SystemSave = value; }
    }

    /// <summary> カスタムセーブデータのキー名 </summary>
    /// <returns></returns>
    public static string CreateCustomSaveDataKey()
    {
        // For example, a SAVE_VERSION of 3 gives "SaveData_3"; this string is both the key for the
        // custom data and the stamp compared in Load<T>.
        return "SaveData_" + Property.SAVE_VERSION;
    }

    /// <summary> システムセーブデータのキー名 </summary>
    /// <returns></returns>
    public static string CreateSystemSaveDataKey()
    {
        // With the current constant this gives "SystemSaveData_10".
        return "SystemSaveData_" + SYSTEM_SAVEDATA_VERSION;
    }

    #region Public関数

    /// <summary> セーブ処理 </summary>
    public static void Save()
    {
        // カスタムセーブバージョンの保存
        SystemSaveData.CustomSaveDataVersion = CreateCustomSaveDataKey();

        // システムセーブデータの保存
        SerializeHelper.Serialize<SystemSaveField>(CreateSystemSaveDataKey(), m_SystemSave);

        // Flushes pending PlayerPrefs changes to storage.
        PlayerPrefs.Save();
    }

    /// <summary> カスタムセーブデータを保存する </summary>
    /// <typeparam name="T"> カスタムセーブデータのクラス </typeparam>
    /// <param name="custom_savedata"> カスタムセーブデータ </param>
    public static void Save<T>(T custom_savedata) where T : class
    {
        // カスタムセーブバージョンの保存
        SystemSaveData.CustomSaveDataVersion = CreateCustomSaveDataKey();

        // システムセーブデータの保存
        SerializeHelper.Serialize<SystemSaveField>(CreateSystemSaveDataKey(), m_SystemSave);

        // カスタムセーブデータの保存
        SerializeHelper.Serialize<T>(CreateCustomSaveDataKey(), custom_savedata);

        PlayerPrefs.Save();
    }

    /// <summary> 
    /// ロード処理
    /// </summary>
    public static void Load()
    {
        // システムセーブデータのロード
        SystemSaveField systemSave = SerializeHelper.Deserialize<SystemSaveField>(CreateSystemSaveDataKey());
        // On a null result the current in-memory record stays in place, with its defaults if
        // nothing was ever loaded.
        if (systemSave != null)
        {
            m_SystemSave = systemSave;
        }
    }

    /// <summary> カスタムセーブデータをロードする </summary>
    /// <typeparam name="T"> カスタムセーブデータのクラス </typeparam>
    /// <returns></returns>
    public static T Load<T>() where T : class
    {
        // システムセーブデータのロード
        SystemSaveField systemSave = SerializeHelper.Deserialize<SystemSaveField>(CreateSystemSaveDataKey());
        if (systemSave != null)
        {
            m_SystemSave = systemSave;
        }

        // カスタムセーブデータのロード
        var key = CreateCustomSaveDataKey();
        // Compares the stamp saved with the system data against the current key; a stamp that is
        // old or was never saved (null) fails, for example "SaveData_2" against a current
        // "SaveData_3".
        if (SystemSaveData.CustomSaveDataVersion != key)
        {
            // カスタムセーブデータが記録されているバージョンと異なっている
            if (!Property.release)
            {
                Debug.LogError("Save Data Version is Defferent");
            }

            // Callers get null on a mismatch, and the error is logged only when Property.release
            // is false.
            return null;
        }

        // Reads the custom object stored under the same key the stamp matched.
        return SerializeHelper.Deserialize<T>(key);
    }

    #endregion Public関数

    #region 内部変数

    /// <summary>
    /// Starts as a fresh instance, so SystemSaveData returns defaults even before any Load.
    /// </summary>
    private static SystemSaveField m_SystemSave = new SystemSaveField();
    
    #endregion 内部変数
}
