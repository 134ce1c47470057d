using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObject にエクステンションメソッドを提供する静的クラス
/// </summary>
public static class GameObjectExtension {
    /// <summary>
    /// GameObject の Hierarchy 上のパスを返します。
    /// </summary>
    /// <param name="go">GameObject インスタンス</param>
    /// <returns>Hierarchy 上のパス</returns>
    public static string GetPath(this GameObject go) {
        List<string> list = new List<string>();
        Transform current = go.transform;
        while (current != null) {
            list.Add(current.name);
            current = current.parent;
        }
        list.Reverse();
        return "/" + string.Join("/", list.ToArray());
    }

    /// <summary>
    /// GameObject とその子のレイヤー番号を設定します。
    /// </summary>
    /// <param name="go">GameObject インスタンス</param>
    /// <param name="layerNumber">レイヤー番号</param>
    public static void SetLayer(this GameObject go, int layerNumber) {
        foreach (Transform n in go.GetComponentsInChildren<Transform>(true)) {
            n.gameObject.layer = layerNumber;
        }
    }

    /// <summary>
    /// GameObject とその子のレイヤー番号を設定します。
    /// </summary>
    /// <param name="go">GameObject インスタンス</param>
    /// <param name="layerName">レイヤー名</param>
    public static void SetLayer(this GameObject go, string layerName) {
        int layerNumber = LayerMask.NameToLayer(layerName);
        go.SetLayer(layerNumber);
    }

    /// <summary>
    /// アタッチされている親オブジェクトから型 T のコンポーネントを返します。
    /// </summary>
    /// <typeparam name="T">MonoBehaviour 型</typeparam>
    /// <param name="go">GameObject インスタンス</param>
    /// <returns>MonoBehaviour のインスタンス</returns>
    public static T GetComponentInParent<T>(this GameObject go) where T : Component {
        return go.transform.parent.GetComponent<T>();
    }
}
