/*
 * Wraps one pool slot: it clones a source GameObject, drives that clone's AudioSource, and runs a
 * small state machine that SoundManager advances once per frame through Update. Init must succeed
 * before Play, and only a READY slot accepts Init. Play moves the slot to PLAY or FADE_IN, Stop to
 * FADE_OUT, Fade2BGM to FADE2_OUT and Pause to PAUSE. Release destroys the clone and Clear returns
 * the slot to READY with kind NUM, which is how finished, stopped or faded-out sounds give their
 * slot back.
 */
using UnityEngine;

/// <summary>
/// サウンドクラス（単一サウンド用）
/// </summary>
public class SoundObject {

	// 状態
	public enum STATE {
		READY = 0,  // 待機
		FADE_IN,    // フェードイン
		PLAY,       // 再生
		FADE_OUT,   // フェードアウト
		PAUSE,		// 停止
		FADE2_OUT,  // フェードアウトして別のサウンドを再生
		NUM         // 状態数
	}
	
	// パラメータ
	private SoundManager.SOUND_KIND m_SoundKind;// サウンドの種類
	private GameObject m_Object;        // 再生用オブジェクト
	private AudioSource m_AudioSource;  // オーディオソース
 	private STATE m_State;              // 状態
	private STATE m_PrevState;			// ひとつ前の状態
	private float m_Volume;             // 現在ボリューム
	/// <summary>
	/// Target level for fades: a fade-in climbs to it, and FADE_OUT and FADE2_OUT descend from it;
	/// SetVolume also overwrites it.
	/// </summary>
	private float m_VolumeMax;          // ボリュームの最大値※フェード中のみの機能
	private float m_Pitch;				// ピッチの設定
	private float m_FadeTimeMax;        // フェード時間の最大値
	private float m_FadeTime;           // フェード時間
	/// <summary>
	/// Set for non-looping SEs, which end by comparing m_PlayTime with the clip length instead of
	/// checking isPlaying.
	/// </summary>
	private bool m_OneShotFlag;         // OneShot再生用フラグ
	private float m_PlayTime;           // 再生時間
	private float m_TimeLength;         // サウンドの長さ
	/// <summary>
	/// Clip queued by Fade2BGM, started once the fade-out reaches zero.
	/// </summary>
	private AudioClip m_Fade2Clip;      // フェード2で再生するサウンド
	private string m_Key;               // サウンドのキー

	public SoundObject()
	{
		Clear();
	}
	
	public void Clear()
	{
		// パラメータクリア
		m_SoundKind = SoundManager.SOUND_KIND.NUM;
		m_Object = null;
		m_AudioSource = null;
		m_State = STATE.READY;
		m_PrevState = STATE.READY;
		m_Volume = 0.0f;
		m_VolumeMax = 0.0f;
		m_Pitch = 1.0f;
		m_FadeTime = 0.0f;
		m_FadeTimeMax = 0.0f;
		m_OneShotFlag = false;
		m_PlayTime = 0.0f; 
		m_TimeLength = 0.0f; 
		m_Fade2Clip = null;
		m_Key = string.Empty;
	}
	
	public bool Init(GameObject obj)
	{
		// 初期化済みならエラー
		if(m_State != STATE.READY)
		{
			return false;
		}
		
		// 再生用オブジェクトが空ならエラー
		if(obj == null)
		{
			return false;
		}
		
		// Each slot plays through its own clone, so volume, pitch and clip changes affect only
		// that clone and not the prefab or other slots.
		m_Object = GameObject.Instantiate(obj) as GameObject;
		
		if(m_Object == null)
		{
			return false;
		}
			
		// Init leaves the state READY, so the slot still counts as free until Play runs.
		m_AudioSource = m_Object.GetComponent<AudioSource>();
		if(m_AudioSource == null)
		{
			return false;
		}
		
		return true;
	}
	

		
		
	// リリース
	public void Release()
	{
		if(m_AudioSource != null)
		{
			// Works on an idle slot too, because each step checks for null before Clear resets the
			// fields.
			m_AudioSource.Stop();
			m_AudioSource = null;	
		}
		
		if(m_Object != null)
		{
			GameObject.Destroy(m_Object);
			m_Object = null;
		}
		
		Clear();
	}
	
	// ハンドル取得
	public int GetHandle()
	{
		if(m_Object == null) 
		{
			return 0;
		}
		
		return m_Object.GetInstanceID();
	}
	
	// サウンドのポーズ
	public void Pause(bool flg)
	{
		// ポーズ
		if(flg == true)
		{
			// サウンドオブジェクトが空なら何もしない
 			if(IsReady() == true)
			{
				return;
			}
 			
			if(m_State != STATE.PAUSE)
			{
				//以前のステートを覚えておく
				m_PrevState = m_State;
				// A second pause keeps the first saved state, so resuming does not restore PAUSE
				// itself.
				m_AudioSource.Pause();
			}
			
			SetState(STATE.PAUSE);
        }
		// ポーズ解除		
        else
        {
			if(m_State != STATE.PAUSE)
			{
				return;
			}

        	// Resume acts only when the source is not playing; it restores the remembered state
        	// and resets the saved one to READY.
        	if(m_AudioSource.isPlaying == false)
			{
        		m_AudioSource.Play();
				SetState(m_PrevState);
				m_PrevState = STATE.READY;
			}
        }
	}
	
	// オブジェクトが未使用か？
	public bool IsReady()
	{
		// 初期状態ならレディ状態
		if(m_State == STATE.READY)
		{
			return true;
		}
		
		return false;	
	}
	
	//引数で指定したサウンドタイプかどうか
	public bool IsSoundKind(SoundManager.SOUND_KIND kind)
	{
		return m_SoundKind == kind;
	}
	
	public bool IsSoundName(string str)
	{
		// 未使用なら再生されていない
		if(IsReady() == true)
		{
			return false;
		}
		
		if(m_Key != str)
		{
			return false;
		}
		
		return true;
	}

	//引数で指定した文字列を再生しているかどうか
	public bool IsPlayCheck(string str, ref float time)
	{
		// 未使用なら再生されていない
		if(IsReady() == true)
		{
			return false;
		}
		
		if(m_Key == str)
		{
			// This is the one-shot counter, and it stays 0 for looping sounds.
			time = GetPlayTime();
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// 再生時間を取得
	/// </summary>
	public float GetPlayTime()
	{
		return m_PlayTime;
	}
	
	// サウンドの再生
	public bool Play(SoundManager.SOUND_KIND kind, string key, AudioClip clip, float fadeTime, float volume, bool loop)
	{
		// Kind and key are recorded first, so IsSoundKind and IsPlayCheck see the new sound at
		// once. FADE_IN is chosen only for a positive fadeTime, which keeps the fade divisions
		// away from zero.
		m_SoundKind = kind;
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		m_VolumeMax = volume;
		m_Volume = m_VolumeMax;
		m_Key = key;
		
		// Audio情報の設定
		m_AudioSource.clip = clip;			// サウンド
		m_AudioSource.volume = m_Volume;	// サウンド音量	
		m_AudioSource.pitch = m_Pitch;		// サウンドのピッチ
		m_AudioSource.loop = loop;			// ループ再生

		SetState(STATE.PLAY);

		// フェードインの設定
		if(m_FadeTime > 0)
		{
			// Starts silent, and ExecFadeIn raises the level each frame toward m_VolumeMax.
			m_AudioSource.volume = 0.0f;
			SetState(STATE.FADE_IN);
		}
		
		// ワンショット再生の設定
		if( kind == SoundManager.SOUND_KIND.SE &&
			loop == false )
		{
			// A non-looping SE finishes when m_PlayTime reaches the clip length; a 1.5 s clip is
			// released on the first PLAY frame after 1.5 s have accumulated.
			m_OneShotFlag = true;  
			m_PlayTime = 0.0f;               
			m_TimeLength = clip.length;  
			m_AudioSource.PlayOneShot(clip, m_Volume);
		} 
		else
		{
			m_AudioSource.Play();
		}
		
		return true;
	}

	// サウンドの停止
	public bool Stop(SoundManager.SOUND_KIND kind, float fadeTime)
	{
		// サウンドオブジェクトが空なら何もしない
		if(IsReady() == true)
		{
			return false;
		}
		
		//サウンドタイプが異なれば何もしない
		if(IsSoundKind(kind) == false){
			return false;
		}
		
		// フェードアウト時間が 0 以下なら、即時停止
		if(fadeTime <= 0.0f)
		{
			Release();
			return true;
		}
		
		// フェードアウト再生
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		m_VolumeMax = m_Volume;
		SetState(STATE.FADE_OUT);

		return true;
	}
	
	// ボリューム取得
	public float GetVolume()
	{
		// Reads the live source level, which during a fade is the interpolated value rather than
		// the target.
		return m_AudioSource.volume;
	}
	
	// ボリューム設定
	public bool SetVolume(float volume)
	{
		// サウンドオブジェクトが空なら何もしない
		if(IsReady() == true)
		{
			return false;
		}
		
		// Writing m_VolumeMax as well makes the new level the target of any fade in progress, from
		// the next frame on.
		m_VolumeMax = volume;
		m_Volume = volume;
		m_AudioSource.volume = m_Volume;
		
		return true;	
	}
	
	public bool SetPitch(float pitch)
	{
		// サウンドオブジェクトが空なら何もしない
		if(IsReady() == true)
		{
			return false;
		}
		
		// For example, 5 becomes 3. The warning appears only when Property.debugLog is true and
		// prints the clamped value.
		if(pitch > 3.0f)
		{
			pitch =3.0f;
			
			if(Property.debugLog == true)
			{
				Debug.LogWarning("SetPitch pitch Error!!!" + pitch);
			}
		}
		
		if(pitch < -3.0f)
		{
			pitch =-3.0f;
			
			if(Property.debugLog == true)
			{
				Debug.LogWarning("SetPitch pitch Error!!!" + pitch);
			}
		}
		
		m_Pitch = pitch;
		m_AudioSource.pitch = m_Pitch;
		
		return true;	
	}
	
	/// <summary>
	/// BGMをフェードさせつつ、新規BGMを再生
	/// </summary>
	public bool Fade2BGM(string str, AudioClip clip, float fadeTime, float volume, SoundManager.SOUND_KIND kind)
	{
		// The manager supplies the prefab for this kind whenever the slot must be rebuilt.
		SoundManager mgr = App.Sound;
		
		// フェードアウト時間が 0 以下なら、即時停止させて再生
		if(fadeTime <= 0.0f)
		{
			// With no fade, the old clone is destroyed and a fresh one plays the new clip at full
			// target volume straight away.
			Release();
			Init(mgr.GetAudioSource(kind));
			Play(kind, str, clip, fadeTime, volume, true);
			
			return true;
		}
		
		// サウンドが未使用か、再生中でsoundkindが違うならフェードアウトの必要なし
		if(IsReady() == true ||
			IsSoundKind(kind) == false)
		{
			// Release runs first because Init accepts only a READY slot; here the new clip plays
			// with fadeTime as its fade-in.
			Release();
			Init(mgr.GetAudioSource(kind));
			Play(kind, str, clip, fadeTime, volume, true);
			
			return true;
		}
			
		// フェード指定
		m_FadeTime = fadeTime;
		m_FadeTimeMax = m_FadeTime;
		m_VolumeMax = volume;
		m_Fade2Clip = clip;
		// The key switches now, so CheckPlay reports the new key while the old clip is still
		// fading. The fade-out level is computed from the new clip's volume, since m_VolumeMax
		// already holds it.
		m_Key = str;
		SetState(STATE.FADE2_OUT);
		
		return true;
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	public void Update()
	{
		// READY and PAUSE have no case, so idle and paused slots neither advance timers nor end
		// themselves.
		switch (m_State){
			case STATE.FADE_IN : ExecFadeIn(); break; // フェードイン
			case STATE.PLAY    : ExecPlay();   break; // 再生
			case STATE.FADE_OUT: ExecFadeOut();break; // フェードアウト
			case STATE.FADE2_OUT: ExecFade2Out();break; // フェードアウトしつつ、別のサウンドを再生
		}
	}

	// サウンド状態のチェック
	private bool CheckSound()
	{	
		// Returns true after releasing a finished sound, so callers stop working on a slot that
		// has just been cleared; a looping source never finishes here.
		if(m_OneShotFlag == true) 
		{
			if(m_PlayTime >= m_TimeLength) 
			{
				Release();
				return true;
			}	
		} 
		else 
		{
			if(m_AudioSource.loop == false && m_AudioSource.isPlaying == false) 
			{
				Release();
				return true;
			}
		}
		return false;
	}
			
	
	// フェードイン
	private void ExecFadeIn()
	{
		// サウンド状態のチェック
		if(CheckSound() == true)
		{
			return;
		}

		m_FadeTime -= Time.deltaTime;
		if(m_FadeTime < 0.0f)
		{
			m_FadeTime = 0.0f;
		}
		 
		// ボリューム修正
		float vol = (m_FadeTimeMax - m_FadeTime) / m_FadeTimeMax;
		// vol rises from 0 to 1 as the time is used up: a 2 s fade with 1.5 s left gives 0.25, so
		// a target of 0.8 plays at 0.2.
		m_Volume = m_VolumeMax * vol;
		m_AudioSource.volume = m_Volume;
		
		// フェードインが終了したら再生状態に移行
		if(m_FadeTime <= 0.0f)
		{
			SetState(STATE.PLAY); 
		}
	}

	private void ExecPlay()
	{
		if(m_OneShotFlag == true) 
		{
			// Only one-shot SEs count play time, capped at the clip length so that CheckSound
			// releases them on this frame.
			m_PlayTime += Time.deltaTime;
			
			if(m_PlayTime >= m_TimeLength) 
			{
				m_PlayTime = m_TimeLength;
			}
		}

		// サウンド状態のチェック
		if(CheckSound() == true)
		{
			return;
		}
	}
	
	// フェードアウト
	private void ExecFadeOut()
	{
		// サウンド状態のチェック
		if(CheckSound() == true)
		{
			return;
		}

		m_FadeTime -= Time.deltaTime;
		if(m_FadeTime < 0.0f)
		{
			m_FadeTime = 0.0f;
		}
		// Linear ramp down: a 2 s fade with 0.5 s left gives 0.25 of m_VolumeMax, and at zero the
		// clone is destroyed.
		float vol = m_FadeTime / m_FadeTimeMax;
		m_Volume = m_VolumeMax * vol;
		m_AudioSource.volume = m_Volume;

		// フェードアウトが終了したらサウンドの破棄
		if(m_FadeTime <= 0.0f)
		{
			Release();
		}
	}

	
	// フェードアウトしつつ、別のサウンドを再生
	private void ExecFade2Out()
	{
		// サウンド状態のチェック
		if(CheckSound() == true)
		{
			return;
		}

		m_FadeTime -= Time.deltaTime;
		if(m_FadeTime < 0.0f)
		{
			m_FadeTime = 0.0f;
		}
		float vol = m_FadeTime / m_FadeTimeMax;
		m_Volume = m_VolumeMax * vol;
		m_AudioSource.volume = m_Volume;
		
		// フェードアウトが終了したら、もう一つのサウンドを再生
		if(m_FadeTime <= 0.0f)
		{
			// Reuses the same clone for the queued clip and fades it in over the original fade
			// length up to m_VolumeMax, so a fadeTime of 2 takes 4 s in all.
			if(Play(m_SoundKind, m_Key, m_Fade2Clip, m_FadeTimeMax, m_VolumeMax, true) == false)
			{
				Release();
			}
		}
	}
	
	// 状態設定
	private void SetState(STATE state)
	{
		m_State = state;
	}

	public void SetKind(){
	}

}
