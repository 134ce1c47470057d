/*
 * Holds one language's message strings indexed by integer ID, plus a static table that maps each
 * language to a short suffix.
 */
using System;
using System.Collections.Generic;

/// <summary> 表示メッセージ </summary>
public class MessageData : DataClassBase
{
    /// <summary> 言語モード </summary>
    public enum LANGUAGE
    {
        JAPAN = 0,
        ENGLISH,
        KOREAN,
        CHINESE,

        MAX_NUM,
    }

    #region Public変数

    public LANGUAGE language;
	public List<string> data = new List<string>();

    #endregion Public変数

    #region 内部変数

	/// <summary>
	/// The order must match LANGUAGE: index 0 is "ja" for JAPAN and 3 is "ch" for CHINESE; MAX_NUM
	/// has no entry, so passing it goes out of range.
	/// </summary>
	public static string[] language_suffix = new string[] {"ja","en","kr","ch"};

	#endregion 内部変数

	#region Public関数

	public static string GetCurrentSuffix(LANGUAGE lang = LANGUAGE.JAPAN)
    {
		return language_suffix[(int)lang];
	}

    /// <summary> ID形式でStringを取得 </summary>
    /// <param name="id">! LocalizeData.TEXT型で設定されているテキストのID</param>
    /// <returns></returns>
    public string GetString(int id)
    {
        if (data == null)
        {
            return string.Empty;
        }

        // An ID at or beyond Count gives an empty string instead of throwing.
        if (id >= data.Count)
        {
            return string.Empty;
        }

        return data[id];
    }

	#endregion Public関数
}
