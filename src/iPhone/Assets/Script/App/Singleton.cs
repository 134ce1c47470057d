using UnityEngine;

/// <summary>
/// シングルトン基底クラス
/// Awakeでインスタンスを登録し、Init()を呼ぶ
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_Instance;

	public static T I
	{
		get { return GetInstance(); }
	}

	/// <summary> インスタンス取得(Awake前ならシーンから探す、無ければnull) </summary>
	public static T GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = FindObjectOfType<T>();
		}
		return s_Instance;
	}

	private void Awake()
	{
		s_Instance = this as T;
		Init();
	}

	/// <summary> 初期化(Awakeで呼ばれる) </summary>
	protected virtual void Init()
	{
	}
}
