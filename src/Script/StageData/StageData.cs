/*
 * Holds stage records of a score, a move length, a correct timing and three margins, plus arrays
 * of part names and positions. Unity serializes the private fields through SerializeField, and
 * StageData exposes the records through Param.
 */
using UnityEngine;

internal class StageDataImporterUtil {
	public static readonly string KEY_WORD = "メッセージ";
}

[System.Serializable]
public class StageDataInnerClass {
	[SerializeField]
	private int m_Score;
	[SerializeField]
	private float m_MoveLength;
	[SerializeField]
	private float m_CorrectTiming;
	[SerializeField]
	private float m_PerfectMargin;
	[SerializeField]
	private float m_GreatMargin;
	[SerializeField]
	private float m_GoodMargin;
	/// <summary>
	/// Each of the four part arrays starts with 20 elements. They are public fields, so unlike the
	/// values above they are read and written directly, with no properties.
	/// </summary>
	[SerializeField]
	public string[] PartsName = new string[20];
	[SerializeField]
	public Vector3[] PartsPosition = new Vector3[20];
	[SerializeField]
	public Vector3[] PartsFirstPosition = new Vector3[20];
	[SerializeField]
	public Vector3[] PartsOutPosition = new Vector3[20];
    
	//自分から参照する為の物にはpublicで外部公開
	public int Score {
		get { return m_Score; }
		set { m_Score = value; }
	}
	public float MoveLength {
		get { return m_MoveLength; }
		set { m_MoveLength = value; }
	}
	public float CorrectTiming {
		get { return m_CorrectTiming; }
		set { m_CorrectTiming = value; }
	}
	public float PerfectMargin {
		get { return m_PerfectMargin; }
		set { m_PerfectMargin = value; }
	}
	public float GreatMargin {
		get { return m_GreatMargin; }
		set { m_GreatMargin = value; }
	}
	public float GoodMargin {
		get { return m_GoodMargin; }
		set { m_GoodMargin = value; }
	}
}


public class StageData : DataClassBase {
	[SerializeField]
	private StageDataInnerClass[] m_Param;
	
	/// <summary>
	/// Returns the stored array itself, not a copy.
	/// </summary>
	public StageDataInnerClass[] Param {
		get { return m_Param; }
	}
}
