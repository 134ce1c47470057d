using UnityEngine;

/// <summary>
/// Transform にエクステンションメソッドを提供する静的クラス
/// </summary>
public static class TransformExtension {
	/// <summary>
	/// 相対移動
	/// </summary>
	/// <param name='distance'>移動距離</param>
	public static void Move(this Transform trans, Vector3 distance) {
		Vector3 p = trans.position;
		p += distance;
		trans.position = p;
	}
}
