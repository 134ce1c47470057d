/*
 * Pins the local Z to its value at Awake every frame, while local X and Y stay free to change.
 */
using UnityEngine;

/// <summary>
/// Menu用のアンチアンカー機能実装
/// Z軸の固定機能のみ
/// </summary>
public class MenuAntiAnchor : MonoBehaviour {

	float m_PosZ;

	void Awake () {
		this.m_PosZ = this.transform.localPosition.z;
	}
	
	void Update () {
		this.transform.localPosition = new Vector3 (this.transform.localPosition.x, this.transform.localPosition.y, this.m_PosZ);
	}
}
