/*
 * Keeps this game's save fields in one static instance. Load replaces it with what SaveData
 * returns, or with a fresh default when that is null. Save writes the current instance back, so
 * changes to save_field persist only after Save is called.
 */
using System;

/// <summary> このゲーム固有のセーブデータ </summary>
public static class CustomSaveData
{
    [Serializable]
    public class SaveField
    {
        public int bestScore;                       //! ベストスコア
        public int score;                           //! 前回のスコア
        public int OnceBeforeScore;                 //! 2回前のスコア
        public int TwiceBeforeScore;                //! 3回前のスコア
        public int totalScore;                      //! 累計スコア
        public int ItemCount;                       //! 所持アイテム数
        /// <summary>
        /// One comma-separated flag per ninja in NinjaType order; by default only the first ninja
        /// is set.
        /// </summary>
        public string unlockStatus = "1,0,0,0,0,0"; //! 忍者の解放状態(NinjaType順)
        public bool tutorialFlag;                   //! チュートリアル済み
    }

    public static SaveField save_field = new SaveField();

    /// <summary> 読み込み(無い、またはバージョン違いなら初期値) </summary>
    public static void Load()
    {
        SaveField loaded = SaveData.Load<SaveField>();
        save_field = loaded != null ? loaded : new SaveField();
    }

    public static void Save()
    {
        SaveData.Save(save_field);
    }
}
