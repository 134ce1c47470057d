/*
 * Stores a serialized array of entries, each pairing a class name with an integer score, behind a
 * getter-only property.
 */
using UnityEngine;
public class ClassList : DataClassBase
{
    /// <summary>
    /// Marked serializable so that Unity saves each entry's private SerializeField fields.
    /// </summary>
    [System.Serializable]
    public class InnerClass
    {
        // class name.

        [SerializeField]
        private string m_ClassName = string.Empty;

        // score.
        [SerializeField]
        private int m_Score = 0;

        public string ClassName
        {
            get
            {
                return m_ClassName;
            }
            set
            {
                m_ClassName = value;
            }
        }

        public int Score
        {
            get
            {
                return m_Score;
            }
            set
            {
                m_Score = value;
            }
        }
    }

    [SerializeField]
    private InnerClass[] m_Param = null;

    /// <summary>
    /// Returns the stored array itself, which stays null if it was never assigned.
    /// </summary>
    public InnerClass[] Param
    {
        get { return this.m_Param; }
    }
}
