/*
 * Loads audio clips from Resources into separate BGM and SE tables keyed by string, then plays
 * them through a fixed pool of 64 SoundObject slots that it ticks every frame. Each play takes the
 * first idle slot, which instantiates a copy of the source GameObject for the requested kind and
 * returns that copy's instance ID as a handle. BGM calls take one of four BGM kinds and remember
 * the last key requested for each kind, so StopBGM with no key and PauseAll can act on it later.
 * Init must fill the pool before Start, Update or any play call runs, since most of them
 * dereference the slots without null checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class SoundSetting {
	public AudioClip Clip;
	public float Volume = 1f;
	public int UniqueNumber = -1;
}

public class SoundManager : Singleton<SoundManager> {
	/// <summary>
	/// PlaySound and PlayBGM return this on failure, while PlaySE returns 0, so callers must check
	/// for the matching sentinel.
	/// </summary>
	public const int ERROR_HANDLE = -1;
	/// <summary>
	/// Size of the slot pool, and so the most sounds that can be active at once; a 65th request
	/// finds no free slot and fails.
	/// </summary>
	private const int BufferSize = 64;
	
	[Serializable]
	public class SoundKeyValuePair : IComparable<SoundKeyValuePair>{
		
		public string ID;
		public AudioClip Object;	
		public float Volume;
		public bool Loop;
		public int UniqueNumber;
		
		public SoundKeyValuePair()
		{
			ID = string.Empty;
			Object = null;
			Volume = 1.0f;
			Loop = false;
			UniqueNumber = -1;
		}
		
		public string GetID(){
			return ID;
		}
		
		public int CompareTo(SoundKeyValuePair other)
		{
			// Orders entries by ID using string.CompareTo, so a sorted list of these groups them
			// by key.
			return ID.CompareTo(other.ID);	
		}
	
	}
	
	// サウンドの種類
	public enum SOUND_KIND {
		BGM_00, // 再生用BGM00（フェード時使用）
		BGM_01, // 再生用BGM01（フェード時使用）
		BGM_02, // 再生用BGM02（フェード時使用）
		BGM_03, // 再生用BGM03（フェード時使用）
		/// <summary>
		/// The four BGM kinds are 0 to 3 and index both m_LastBGMName and GetAudioSource. SE has
		/// the same value as MAX_BGM_NUM (4) and maps to the fifth source, and NUM (5) marks a slot
		/// that has no kind.
		/// </summary>
		MAX_BGM_NUM,
		SE = MAX_BGM_NUM, // 再生用SE
		NUM     // サウンド種類数
	}
	
	/// <summary>
	/// Read once in Start to preload every listed clip; when it is null nothing is preloaded, and
	/// clips must come from the Load methods.
	/// </summary>
	[SerializeField] SoundList m_SoundList = null;
	
	// サウンド再生用オブジェクト
	[SerializeField] GameObject m_BGM00Source = null;
	[SerializeField] GameObject m_BGM01Source = null;
	[SerializeField] GameObject m_BGM02Source = null;
	[SerializeField] GameObject m_BGM03Source = null;
	[SerializeField] GameObject m_SESource    = null;
	
	// サウンド情報
	private Dictionary<string, SoundSetting> m_SEs = new Dictionary<string, SoundSetting>();
	/// <summary>
	/// Both tables are keyed by the string given to Load. A repeated key overwrites the earlier
	/// setting, and releasing an entry only nulls its clip, so the key stays present.
	/// </summary>
	private Dictionary<string, SoundSetting> m_BGMs = new Dictionary<string, SoundSetting>();
	/// <summary>
	/// GetWork, CheckPlay, StopAll and Stop dereference elements without null checks, so every
	/// element must stay non-null after Init.
	/// </summary>
	public SoundObject[] m_Object = new SoundObject[BufferSize];
	/// <summary>
	/// Last key requested for each BGM kind (four entries). It is written even when the play is
	/// later refused; StopBGM reads it when given an empty key, and PauseAll replays or stops each
	/// entry.
	/// </summary>
	private string[] m_LastBGMName = Enumerable.Repeat(string.Empty, (int)SOUND_KIND.MAX_BGM_NUM).ToArray();

	/// <summary>
	/// 各SEのGameObjectを取得
	/// </summary>
	public GameObject GetAudioSource(SoundManager.SOUND_KIND kind)
	{
        // The array follows SOUND_KIND order, so SE (4) returns m_SESource and NUM (5) falls
        // outside it. Callers get the prefab itself; each play instantiates a copy of it.
        GameObject[] objs = { m_BGM00Source, m_BGM01Source, m_BGM02Source, m_BGM03Source, m_SESource };
		return objs[(int)kind];
	}
	
	/// <summary>
	/// SE用のGameObjectを取得
	/// </summary>
	public GameObject GetSESource()
	{
		return m_SESource;
	}
	


	/// <summary>
	/// Each new slot starts READY with kind NUM, so it matches no BGM or SE kind until Play runs on
	/// it.
	/// </summary>
	protected override void Init()
	{
		base.Init();
		
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			m_Object[i] = new SoundObject();
		}
	}
	
	// Use this for initialization
	void Start () {
		
		// Routes each list entry by type: BGM entries go to the BGM table and every other type to
		// the SE table, each with the entry's volume.
		SoundList list = m_SoundList;
		if(list == null)
			return;
		
		foreach(SoundList.InnerClass param in list.Param)
		{
			if(param.SoundType == SoundList.SOUND_TYPE.BGM)
			{
				LoadBGM(param.SoundKey, param.AssetPath, param.Volume);
			} else
			{
				LoadSE(param.SoundKey, param.AssetPath, param.Volume);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Advances fades and end-of-sound checks once per frame for every slot; idle and paused
		// slots do nothing.
		for(int i = 0 ; i < m_Object.Length ; i++ )
		{
			if(m_Object[i] != null)
				m_Object[i].Update();	
		}
	}
	
	
	/// <summary>
	/// 未使用状態のSoundObjectを返す
	/// </summary>
	SoundObject GetWork()
	{
		// Returns the first READY slot in array order, or null when all 64 are busy. A slot stays
		// READY until Play changes its state, so two calls without a Play between them return the
		// same slot.
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			if( m_Object[i].IsReady() == true )
			{
				return m_Object[i];
			}
		}
		
		return null;	
	}
	
	private string GetBGMKey(int uniqueNumber)
	{
		// Linear scan that returns the first key whose hash-based UniqueNumber matches, or null
		// when none does.
		return m_BGMs.Where(entry => entry.Value.UniqueNumber == uniqueNumber)
							.Select(entry => entry.Key)
							.FirstOrDefault();
	}
	
	/// <summary>
	/// SE reads the SE table, and every other kind, NUM included, reads the BGM table; null means
	/// the key was never loaded.
	/// </summary>
	private SoundSetting GetSoundSetting(string key, SOUND_KIND kind)
	{
		//引数で指定されたキーでサウンドセッティングを指定する
		if (kind == SoundManager.SOUND_KIND.SE)	//SEの場合
		{
			if (!m_SEs.ContainsKey(key))
			{
				return null;
			}
			return m_SEs[key];
		}
		
		if (!m_BGMs.ContainsKey(key))
		{
			return null;
		}
		return m_BGMs[key];
	}
	
	// サウンド再生
	private int PlaySound(string key, SOUND_KIND kind, float fadeTime = 1.0f)
	{
		// Refuses a key that is already active in any slot of any kind, including a slot still
		// fading out, so the same BGM cannot be layered.
		if (CheckPlay(key))
		{
			return ERROR_HANDLE;
		}

		// サウンドの再生
		SoundObject sndObj = GetWork();
		if (sndObj == null)
		{
			return ERROR_HANDLE;
		}
		
		SoundSetting soundSetting = GetSoundSetting(key, kind);
		if (soundSetting == null)
		{
			return ERROR_HANDLE;
		}
		
		if (soundSetting.Clip == null)
		{
			return ERROR_HANDLE;
		}
			
		GameObject snd_go = GetAudioSource(kind);
		if (snd_go == null)
		{
			return ERROR_HANDLE;
		}
		

		// Init clones the prefab for this kind into the slot; the handle returned below is the
		// clone's instance ID.
		if (!sndObj.Init(snd_go))
		{
			return ERROR_HANDLE;
		}

		// Loop is forced to true, so these slots never take the one-shot path and end only when
		// stopped or released.
		if (!sndObj.Play(kind, key, soundSetting.Clip, fadeTime, soundSetting.Volume, true))
		{
			return ERROR_HANDLE;
		}
		return sndObj.GetHandle();
	}
	
	public int PlayBGM(string str, float fadeTime = 1.0f, SOUND_KIND kind = SOUND_KIND.BGM_00)
	{		
		// BGMの再生
		if( SaveData.SystemSaveData.BGEnabled == false ){
			return ERROR_HANDLE;
		}
		// Recorded before PlaySound runs its checks, so a refused play still becomes the key that
		// StopBGM and PauseAll act on.
		m_LastBGMName[(int)kind] = str;
		return PlaySound(str, kind, fadeTime);
	}
	
	public bool FadeBGM(int uniqueNumber, float fadeTime = 1.0f)
	{
		string key = GetBGMKey(uniqueNumber);
		return FadeBGM(key, fadeTime);
	}
	
	// Fade指定
	public bool FadeBGM(string key, float fadeTime = 1.0f, SOUND_KIND kind = SOUND_KIND.BGM_00)
	{
		if( SaveData.SystemSaveData.BGEnabled == false ){
			return false;
		}
		
		// Recorded before the checks, so PauseAll can later resume this key even when nothing
		// starts now.
		m_LastBGMName[(int)kind] = key;
			
		if(CheckPlay(key) == true)
		{
			return false;
		}
		
		SoundSetting sound = GetSoundSetting(key, kind);
		if(sound == null)
		{
			return false;
		}
		
		if(sound.Clip == null)
		{
			return false;
		}
				
		// サウンドのFade2は同系統のサウンドの場合のみ可能
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			// Crossfades in the first slot that already holds this kind; idle slots have kind NUM
			// and never match. Fade2BGM fades the old clip out over fadeTime and then fades the
			// new one in over the same time.
			if(m_Object[i].IsSoundKind(kind))
			{
				return m_Object[i].Fade2BGM(key, sound.Clip, fadeTime, sound.Volume, kind);
			}
		}
		
		// No slot of this kind is active, so the clip starts directly with fadeTime as its
		// fade-in. The handle is discarded, and true is returned even if that play fails.
		PlayBGM(key, fadeTime, kind);
		return true;
	}
	
	public bool StopBGM(string key = "", float fadeTime = 1.0f, SOUND_KIND kind = SOUND_KIND.BGM_00) 
	{
		// An empty key means the last BGM of this kind. Its record is cleared so a later PauseAll
		// will not bring it back, while a named key leaves the record intact.
		if(key == string.Empty){
			key = m_LastBGMName[(int)kind];
			m_LastBGMName[(int)kind] = string.Empty;
		}
		
		if(CheckPlay(key) == false)
		{
			return false;
		}
		
		SoundSetting sound = GetSoundSetting(key, kind);
		if(sound == null)
		{
			return false;
		}
		
		if(sound.Clip == null)
		{
			return false;
		}
		// サウンドのフェードアウト開始
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			if( m_Object[i].IsSoundKind(kind) == true &&
				m_Object[i].IsSoundName(key) == true )
			{
				// Stops only the first matching slot. With fadeTime 0 it is released at once;
				// otherwise it fades out from its current volume.
				return m_Object[i].Stop(kind, fadeTime);
			}
		}	
		
		return false;
	}
	
	/// <summary>
	/// Unlike StopBGM, an empty key is not replaced by the last BGM name and is passed on
	/// unchanged.
	/// </summary>
	public bool PauseBGM(string key = "", bool pause = false, SOUND_KIND kind = SOUND_KIND.BGM_00) 
	{	
		if( SaveData.SystemSaveData.BGEnabled == false ){
			return false;
		}
		
		if(CheckPlay(key) == false)
		{
			return false;
		}
		
		SoundSetting sound = GetSoundSetting(key, kind);
		if(sound == null)
		{
			return false;
		}
		
		if(sound.Clip == null)
		{
			return false;
		}
		
		// サウンドのポーズ
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			if( m_Object[i].IsSoundKind(kind) == true &&
				m_Object[i].IsSoundName(key) == true )
			{
				// Pausing remembers the slot's state, so unpausing returns it to the same fade or
				// play phase.
				m_Object[i].Pause(pause);
				return true;
			}
		}	
		
		return false;
	}
	
	// SE再生
	public int PlaySE(string key, float volume = -1.0f, float fadeTime = 0.0f, bool loop = false )
	{
		// SEの再生停止
		if( SaveData.SystemSaveData.SEEnabled == false ){
			// SE failures return 0 rather than ERROR_HANDLE.
			return 0;
		}
		 
		
		// There is no CheckPlay test here, so the same SE may play in several slots at once, each
		// with its own handle. A negative volume, the default, falls back to the loaded volume: -1
		// with a setting of 0.8 plays at 0.8.
		SoundSetting sound = GetSoundSetting(key, SOUND_KIND.SE);
		if(sound == null)
		{
			return 0;
		}
		
		if(sound.Clip == null)
		{
			return 0;
		}
		
 		// サウンドの再生
		var snd_object = GetWork();
		if( snd_object == null )
		{
			return 0;
		}
		
		// サウンドの初期化
		if( snd_object.Init(m_SESource) == false )
		{
			return 0;
		}
						
		// サウンドの再生
		if( snd_object.Play(SOUND_KIND.SE, key, sound.Clip, fadeTime, volume < 0.0f ? sound.Volume : volume, loop) == false )
		{
			return 0;
		}

		return snd_object.GetHandle();
	}

	// 作業用サウンドハンドル
	private SoundObject GetSoundObject(int handle)
	{
		// Linear scan that compares each slot's instance-ID handle and returns null when no slot
		// matches.
		for(int i = 0 ; i < m_Object.Length; ++i)
		{
			if(m_Object[i] == null)
				continue;
			
			if(m_Object[i].GetHandle() == handle)
				return m_Object[i];
		}
		
		return null;
	}

	
	public bool StopSE(int handle, float fade = 0.0f)
	{
		SoundObject snd = GetSoundObject(handle);
		if(snd == null)
		{
			return false;
		}
		
		// The result of Stop is ignored, so true means only that the handle was found, not that a
		// sound of kind SE stopped.
		snd.Stop(SOUND_KIND.SE, fade);
		return true;
	}
	
	// 再生中のハンドルのボリュームを変更
	public bool SetVolume(int handle, float volume)
	{
		SoundObject snd = GetSoundObject(handle);
		if(snd == null)
		{
			return false;
		}
		
		snd.SetVolume(volume);
		return true;
	}
	
	/// <summary>
	/// 再生中の音にボリュームを取得
	/// </summary>
	public float GetVolume(int handle)
	{
		SoundObject snd = GetSoundObject(handle);
		if(snd == null)
		{
			// Here 0 is the not-found value and cannot be told apart from a silent sound.
			return 0.0f;
		}
		
		return snd.GetVolume();
	}
	
	// 再生中のハンドルのピッチを変更
	public bool SetPitch(int handle, float pitch)
	{
		SoundObject snd = GetSoundObject(handle);
		if(snd == null)
		{
			return false;
		}
		
		snd.SetPitch(pitch);
		return true;
	}
	
	/// <summary>
	/// 指定したSEのピッチの変更
	/// </summary>
	public bool SetPitch(string str, float pitch)
	{
		// Applies to every slot with this key whatever its kind, and returns true if at least one
		// slot matched. SoundObject clamps the pitch to the range -3 to 3.
		SoundObject snd = null;
		bool flg = false;
		for( int i = 0 ; i < m_Object.Length; ++i )
		{
			snd = m_Object[i];
			if(snd == null)
			{
				continue;
			}
			
			if(snd.IsSoundName(str) == true)
			{
				snd.SetPitch(pitch);
				flg = true;
			}
		}
		
		return flg;	
	}
	
	public bool PauseSE(int handle, bool pause)
	{
		SoundObject snd = GetSoundObject(handle);
		if(snd == null)
		{
			return false;
		}
		
		snd.Pause(pause);
		return true;
	}
	
	/// <summary>
	/// Every slot with this key is asked to stop, but Stop ignores slots whose kind is not SE, so a
	/// BGM with the same key keeps playing.
	/// </summary>
	public void StopSE(string str, float fade = 0.0f)
	{
		SoundObject snd = null;
		for( int i = 0 ; i < m_Object.Length; ++i )
		{
			snd = m_Object[i];
			if(snd == null)
			{
				continue;
			}
			
			if(snd.IsSoundName(str) == true)
			{
				snd.Stop(SOUND_KIND.SE, fade);
			}
		}	
	}
	
	public void PauseAll(bool flg)
	{
		// false resumes by replaying each remembered key through FadeBGM with no fade, which
		// starts the clip from the beginning. true stops each remembered BGM immediately but keeps
		// its name, so the pair acts as pause and resume.
		if (!flg)
		{
			for (int i = 0; i < m_LastBGMName.Length; i++)
			{
				FadeBGM(m_LastBGMName[i], 0.0f, (SOUND_KIND)i);
			}
		}
		else
		{
			for (int i = 0; i < m_LastBGMName.Length; i++)
			{
				StopBGM(m_LastBGMName[i], 0.0f, (SOUND_KIND)i);
			}
		}
	}
	
	public void StopAll()
	{
		// Forgets every BGM name first, so PauseAll(false) afterwards has nothing to resume, then
		// releases all 64 slots at once whatever their kind or fade.
		m_LastBGMName = Enumerable.Repeat(string.Empty, (int)SOUND_KIND.MAX_BGM_NUM).ToArray();
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			m_Object[i].Release();	
		}
	}
	
	public void Stop(SOUND_KIND kind, float fadeTime)
	{
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			// Each slot checks the kind itself, so this stops every active slot of that kind; for
			// example, SE stops all sound effects.
			m_Object[i].Stop(kind, fadeTime);	
		}		
	}
	
	public bool CheckPlay(string str)
	{
		float result = 0.0f;
		// Returns true as soon as any non-idle slot holds this key, including paused or fading
		// slots.
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			if(m_Object[i].IsPlayCheck(str, ref result) == true)
			{
				return true;	
			}
		}
		return false;
	}
	
	public bool CheckPlay(string str, ref float time)
	{
		float result =0.0f;
		// The search starts below 1000, so play times of 1000 s or more are never reported, and
		// time is left unchanged when nothing matches. Only one-shot SEs advance their play time;
		// looping slots report 0.
		float minTime = 1000.0f;
		bool flg = false;
		for( int i = 0 ; i < m_Object.Length ; i++ )
		{
			if(m_Object[i].IsPlayCheck(str, ref result) == true)
			{
				if( result < minTime )
				{
					minTime = result;
					time = minTime;
					flg = true;
				}
			}
		}
		return flg;
	}
	
	
	
	// BGM読み込み
	public bool LoadBGM(string key, string path, float volume = 1.0f)
	{
		// The asset is looked up at Sound/BGM/ plus path inside Resources; the key, not the path,
		// becomes the lookup key.
		return Load(key, "BGM/" + path, ref m_BGMs, volume);
	}
	
	public bool LoadBGM(string key) {
		// Uses the key as the file name and loads it at full volume.
		return Load(key, "BGM/" + key, ref m_BGMs);
	}

	// SE読み込み
	public bool LoadSE(string key)
	{
		return Load(key, "SE/" + key, ref m_SEs);
	} 
	
	public bool LoadSE(string key, string path, float volume = 1.0f)
	{
		return Load(key, "SE/" + path, ref m_SEs, volume);
	}
	
	private bool Load(string key, string path, ref Dictionary<string, SoundSetting> buff, float volume = 1.0f)
	{
		// Resourcesからリソース取得
		AudioClip clip = null;
		// A typed load yields null for a missing or non-audio asset, and then the table is left
		// untouched and false is returned.
		clip = Resources.Load( "Sound/" + path, typeof(AudioClip)) as AudioClip;
		if(clip == null)
		{
			return false;
		}
		
		SoundSetting setting = new SoundSetting();
		setting.Clip = clip;
		setting.Volume = volume;
		setting.UniqueNumber = key.GetHashCode();
		// Indexer assignment replaces any earlier setting for this key rather than throwing on a
		// duplicate.
		buff[key] = setting;
		
		clip = null;
		
		return true;
	}
	
	
	// BGM解放
	public bool ReleaseBGM(string str)
	{
		// Immediately stops only a BGM_00 slot holding this key, then drops the clip; slots of
		// other BGM kinds keep playing.
		StopBGM(str, 0.0f);
		return Release(str, ref m_BGMs);
	}
	
	// SE解放
	public bool ReleaseSE(string str)
	{
		StopSE(str, 0.0f);
		return Release(str, ref m_SEs);
	}
	
	private bool Release(string str, ref Dictionary<string, SoundSetting> buff)
	{
		if(buff.ContainsKey(str) == false)
		{
			return false;
		}
		
		// The key stays, but with a null clip every later play of it fails at the clip check until
		// it is loaded again.
		buff[str].Clip = null;
		return true;
	}
}
