/*
 * Serialized table of sound entries, each pairing a BGM or SE type with a lookup key, an asset
 * path and a volume; Param hands out the array filled in by serialization.
 */
using System;
using UnityEngine;

/// <summary> サウンドデータ </summary>
public class SoundList : DataClassBase
{
    [Serializable]
    public class InnerClass
    {
        public SOUND_TYPE SoundType
        {
            get { return m_SoundType; }
            set { m_SoundType = value; }
        }

        public string SoundKey
        {
            get { return m_SoundKey; }
            set { m_SoundKey = value; }
        }

        public string AssetPath
        {
            get { return m_AssetPath; }
            set { m_AssetPath = value; }
        }

        public float Volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        [SerializeField]
        private SOUND_TYPE m_SoundType;

        [SerializeField]
        private string m_SoundKey = string.Empty;

        [SerializeField]
        private string m_AssetPath = string.Empty;

        /// <summary>
        /// An entry with no volume set plays at 1.0.
        /// </summary>
        [SerializeField]
        private float m_Volume = 1.0f;
    }

    public enum SOUND_TYPE
    {
        BGM = 0,
        SE,

        /// <summary>
        /// MAX_NUM is 2, the count of real sound types, so it can serve as an array size or loop
        /// bound.
        /// </summary>
        MAX_NUM,
    }


    #region プロパティ

    /// <summary>
    /// Returns the serialized array itself, so callers that change an entry change the stored data.
    /// </summary>
    public InnerClass[] Param
    {
        get { return m_Param; }
    }

    #endregion プロパティ

    #region 内部変数

    [SerializeField]
    private InnerClass[] m_Param;

    #endregion 内部変数
}
