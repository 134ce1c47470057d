/*
 * Stores records that pair a robot name and a part core name with a position. Unity serializes the
 * private fields through SerializeField, and read-write properties expose them.
 */
using UnityEngine;

internal class SetDataImporterUtil {
	public static readonly string KEY_WORD = "メッセージ";
	
}

[System.Serializable]
public class SetDataInnerClass {
	[SerializeField]
	private string m_RobotName = string.Empty;
	[SerializeField]
	private string m_PartCoreName = string.Empty;
	[SerializeField]
	private Vector3 m_PartCorePosition = Vector3.zero;
    
	//自分から参照する為の物にはpublicで外部公開
	public string RobotName {
		get { return m_RobotName; }
		set { m_RobotName = value; }
	}
	public string PartCoreName {
		get { return m_PartCoreName; }
		set { m_PartCoreName = value; }
	}
	public Vector3 PartCorePosition {
		get { return m_PartCorePosition; }
		set { m_PartCorePosition = value; }
	}
}


public class SetData : DataClassBase {
	[SerializeField]
	private SetDataInnerClass[] m_Param;
	
	/// <summary>
	/// Hands out the stored array itself, so edits to its elements change the serialized data.
	/// </summary>
	public SetDataInnerClass[] Param {
		get { return m_Param; }
	}
}
