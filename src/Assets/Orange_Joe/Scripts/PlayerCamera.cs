/*
 * Positions the player camera each frame after other updates, only while GameController is in the
 * GAME or TUTORIAL state. The vertical position is worked out first, then the horizontal one, both
 * from the Player's transform, and the camera keeps its own z. The score display, shifted by its
 * PositionOffset, and the damage ink are then moved to the same x and y. Public accessors expose
 * every position, timer, lane and flag field.
 */
using UnityEngine;

// プレイヤー用カメラの振る舞いを記したスクリプト
public class PlayerCamera : Singleton <PlayerCamera> {
	/// <summary>
	/// Offsets are subtracted from the player's y, so -1.8 puts the camera 1.8 above the player.
	/// </summary>
	public const float PLAYER_VIEW_POSITION = -1.8f; // 通常時のカメラの位置
	private const float TUTORIAL_VIEW_POSITION = 1.1f; // チュートリアル時のカメラの位置
	private const float PLAYER_DEAD_POSITION = -5.0f; // プレイヤーが死亡時した際のカメラの位置
	private const float PLAYER_WARNING_POSITION = -3.4f; // 危機的状況時のカメラの位置
	
	private float m_CameraPositionX; // カメラのX座標
	private float m_CameraPositionY; // カメラのY座標
	
	private float m_HorizonalMoveStartTime; // カメラのX座標が移動を開始した時間
	private float m_VirticalMoveStartTime; // カメラのY座標が移動を開始した時間

	/// <summary>
	/// Compared with GameController's CurrentLane each frame to spot a lane change.
	/// </summary>
	private int m_BeforeCameraLane; // カメラが現在寄っているレーン
	private bool m_IsTutorialEffectEnd; // チュートリアル時のカメラの演出が終了したかどうか

	// 変数アクセサ
	public float CameraPositionX { get{ return m_CameraPositionX; } set{ m_CameraPositionX = value; } }
	public float CameraPositionY { get{ return m_CameraPositionY; } set{ m_CameraPositionY = value; } }
	public float HorizonalMoveStartTime { get{ return m_HorizonalMoveStartTime; } set{ m_HorizonalMoveStartTime = value; } }
	public float VirticalMoveStartTime { get{ return m_VirticalMoveStartTime; } set{ m_VirticalMoveStartTime = value; } }
	public int BeforeCameraLane { get{ return m_BeforeCameraLane; } set{ m_BeforeCameraLane = value; } }
	public bool IsTutorialEffectEnd { get { return m_IsTutorialEffectEnd; } set { m_IsTutorialEffectEnd = value; } }

	// Use this for initialization
	void Start () {
		// ゲーム開始時のそれぞれのレーンにいる
		m_BeforeCameraLane = GameController.I.CurrentLane;
	}

	void LateUpdate(){
		// Outside these states the camera, score and ink stay where they were last placed.
		if (GameController.I.GetCurrentStateNo() != GameController.STATE.GAME 
		    && GameController.I.GetCurrentStateNo() != GameController.STATE.TUTORIAL)
			return;

		// プレイヤーの表示位置を制御する
		UpdateVirticalPosition ();
		UpdateHorizonalPosition ();

		Vector3 cameraPosition = new Vector3(m_CameraPositionX, m_CameraPositionY, transform.position.z);
		transform.position = cameraPosition;

		// スコアの位置をカメラに合わせて動かす
		Vector3 scorePosition = new Vector3 (m_CameraPositionX, m_CameraPositionY, 0.0f) + InGameScore.I.PositionOffset;
		InGameScore.I.transform.position = scorePosition;
		
		Vector3 DamageInitPosition = new Vector3(m_CameraPositionX, m_CameraPositionY, 0.0f);
		DamageInk.I.transform.position = DamageInitPosition;
	}

	// カメラの水平位置の変更
	private void UpdateHorizonalPosition(){
		if (m_BeforeCameraLane != GameController.I.CurrentLane) {	//レーンが変更直後
			m_HorizonalMoveStartTime = Time.time;
			m_BeforeCameraLane = GameController.I.CurrentLane;
		}

		// 経過時間一定毎でXを求める
		float time = (Time.time - m_HorizonalMoveStartTime);
		// Lerp clamps t, so three seconds after a lane change x snaps to the target; because each
		// frame starts from the current x, it also closes in on the target before then.
		float t = time/3.0f;

		// A player at x=2 gives a target x of -0.1.
		float x = Mathf.Lerp(m_CameraPositionX, -Player.I.transform.position.x / 20.0f, t);
		m_CameraPositionX = x;
	}
	
	// カメラの垂直位置の変更
	private void UpdateVirticalPosition(){
		float time = 0.0f;
		float t = 0.0f;
		float positionY = 0.0f;

		if (GameController.I.GetCurrentStateNo () == GameController.STATE.TUTORIAL) {
			//チュートリアル中はチュートリアル用のカメラ座標にいる
			m_CameraPositionY = Player.I.transform.position.y - TUTORIAL_VIEW_POSITION;

			//チュートリアル演出も終了し、チュートリアルに入ったタイミングで、カメラの位置移動管理用の変数を初期化しておく
			m_VirticalMoveStartTime = Time.time;
			// Reset on each tutorial frame, so the transition is timed from the last tutorial
			// frame.
			m_IsTutorialEffectEnd = false;

			return;
		}

		//チュートリアル終了
		if (m_IsTutorialEffectEnd == false) {
			// 経過時間で求める
			time = (Time.time - m_VirticalMoveStartTime);
			// At about 0.36 s t is 0.5 and the offset is -0.35, midway from 1.1 to -1.8; the move
			// ends near 0.71 s.
			t = time * 1.4f;
			positionY = Mathf.Lerp (TUTORIAL_VIEW_POSITION, PLAYER_VIEW_POSITION ,t);
			
			m_CameraPositionY = Player.I.transform.position.y - positionY;
			
			//移動が終了したら、移動管理用の変数をリセットしておく
			if(t >= 1.0f ){
				m_IsTutorialEffectEnd = true;
				m_VirticalMoveStartTime = Time.time;
			}
			
			return;
		}
		
		positionY = PLAYER_VIEW_POSITION;
		
		m_CameraPositionY = Player.I.transform.position.y - positionY;
	}
}
