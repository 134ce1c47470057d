/*
 * Holds the fixed stats table for each ninja type and keeps its unlock flags in step with save
 * data and the selection list UI. The constructor fills NinjaInfoMap. Init then loads save data,
 * applies the saved flags and wires each entry to its list object, animator controller and a lock
 * badge. UnlockNinja spends items on ITEM-type ninjas, and UpdateNinjaUnlockState checks score and
 * play-count conditions. Both rewrite the comma-separated unlock string and save it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class NinjaManager : Singleton<NinjaManager>
{
	[SerializeField]
	private GameObject m_ListObjectParent;
	[SerializeField]
	private List<RuntimeAnimatorController> m_NinjaAnimatorList;

	[SerializeField]
	private GameObject m_LockPrefab;
	/// <summary>
	/// Player reads speeds, colours, collider radii and the animator controller from the entry for
	/// GameController.I.CurrentNinjaType.
	/// </summary>
	public Dictionary<NinjaType,NinjaInfo> NinjaInfoMap; 

	/// <summary>
	/// Initializes a new instance of the <see cref="NinjaManager"/> class.
	/// </summary>
	public NinjaManager(){
		// Colour channels are written as 0–255 values divided by 255 to reach Unity's 0–1 range.
		// Only NORMAL uses UnlockType.NONE and starts unlocked. The other five are ITEM types
		// whose Target is their item cost. ColliderSizes holds two radii that Player matches by
		// index to its CircleCollider2D components.
		Dictionary<NinjaType,NinjaInfo> ninjaInfoMapLocal = new Dictionary<NinjaType,NinjaInfo>
		{
			{NinjaType.NORMAL,new NinjaInfo{
					ObjectName = "Ninja",
					Type = UnlockType.NONE,
					InitialSpeed = 6.3f,
					MaxSpeed = 9.3f,
					ColliderSizes = new float[2] {0.15f, 0.11f},
					ItemDropRate = 6,
					IsUnlocked = true,
					MaxPlayerLife = 3,
					TrailColor = new Color(0.00f,0.00f,0.00f),
					ResultColorFront = new Color(0.00f,0.00f,0.00f),
					ResultColorBack = new Color(88.0f/255.0f,19.0f/255.0f,19.0f/255.0f)}},
			{NinjaType.FAT,new NinjaInfo{
					ObjectName = "FatNinja",
					Type = UnlockType.ITEM,
					Target = 30,
					InitialSpeed = 5.3f,
					MaxSpeed = 8.3f,
					ColliderSizes = new float[2] {0.25f, 0.35f},
					ItemDropRate = 6,
					IsUnlocked = false,
					MaxPlayerLife = 4,
					TrailColor = new Color(56.0f/255.0f,159.0f/255.0f,49.0f/255.0f),
					ResultColorFront = new Color(17.0f/255.0f,28.0f/255.0f,10.0f/255.0f),
					ResultColorBack = new Color(31.0f/255.0f,123.0f/255.0f,10.0f/255.0f)}},
			{NinjaType.STICK,new NinjaInfo{
					ObjectName = "StickNinja",
					Type = UnlockType.ITEM,
					Target = 100,
					InitialSpeed = 7.3f,
					MaxSpeed = 10.3f,
					ColliderSizes = new float[2] {0.09f, 0.09f},
					ItemDropRate = 7,
					IsUnlocked = false,
					MaxPlayerLife = 2,
					TrailColor = new Color(12.0f/255.0f,107.0f/255.0f,214.0f/255.0f),
					ResultColorFront = new Color(14.0f/255.0f,20.0f/255.0f,41.0f/255.0f),
					ResultColorBack = new Color(10.0f/255.0f,58.0f/255.0f,123.0f/255.0f)}},
			{NinjaType.GIRL,new NinjaInfo{
					ObjectName = "NinjaGirl",
					Type = UnlockType.ITEM,
					Target = 500,
					InitialSpeed = 6.3f,
					MaxSpeed = 9.3f,
					ColliderSizes = new float[2] {0.15f, 0.11f},
					ItemDropRate = 8,
					IsUnlocked = false,
					MaxPlayerLife = 3,
					TrailColor = new Color(255.0f/255.0f,106.0f/255.0f,205.0f/255.0f),
					ResultColorFront = new Color(30.0f/255.0f,11.0f/255.0f,33.0f/255.0f),
					ResultColorBack = new Color(101.0f/255.0f,37.0f/255.0f,94.0f/255.0f)}},
			{NinjaType.SAMURAI,new NinjaInfo{
					ObjectName = "SamuraiNinja",
					Type = UnlockType.ITEM,
					Target = 1000,
					InitialSpeed = 6.8f,
					MaxSpeed = 9.8f,
					ColliderSizes = new float[2] {0.15f, 0.11f},
					ItemDropRate = 7,
					IsUnlocked = false,
					MaxPlayerLife = 5,
					TrailColor = new Color(255.0f/255.0f,165.0f/255.0f,49.0f/255.0f),
					ResultColorFront = new Color(31.0f/255.0f,22.0f/255.0f,11.0f/255.0f),
					ResultColorBack = new Color(130.0f/255.0f,76.0f/255.0f,0.0f/255.0f)}},
			{NinjaType.CLEAR,new NinjaInfo{
					ObjectName = "ClearNinja",
					Type = UnlockType.ITEM,
					Target = 2000,
					InitialSpeed = 7.3f,
					MaxSpeed = 10.3f,
					ColliderSizes = new float[2] {0.09f, 0.09f},
					ItemDropRate = 8,
					IsUnlocked = false,
					MaxPlayerLife = 1,
					TrailColor = new Color(132.0f/255.0f,132.0f/255.0f,132.0f/255.0f),
					ResultColorFront = new Color(54.0f/255.0f,54.0f/255.0f,54.0f/255.0f),
					ResultColorBack = new Color(61.0f/255.0f,61.0f/255.0f,61.0f/255.0f)}}
		};

		NinjaInfoMap = ninjaInfoMapLocal;
	}

	protected override void Init(){
		
		//Load Save Data
		CustomSaveData.Load();
		
		// Save data must be loaded before this reads save_field.unlockStatus, and the flags must
		// be set before the loop below picks which sprite and badge to show.
		LoadNinjaUnlockState();

		// Edited entries go into a new dictionary that replaces NinjaInfoMap after the loop, so
		// the map is never changed while it is being enumerated.
		Dictionary<NinjaType,NinjaInfo> ninjaInfoMapLocal = new Dictionary<NinjaType,NinjaInfo>();
		foreach (KeyValuePair<NinjaType,NinjaInfo> entry in NinjaInfoMap)
		{
			NinjaInfo currentInfo = entry.Value;
			// Each ObjectName in the table must match a child of m_ListObjectParent by exact name.
			currentInfo.ListObject = m_ListObjectParent.transform.FindChild(currentInfo.ObjectName).gameObject;
			// If several controllers share the name, the last one wins. If none matches,
			// AnimatorObject keeps whatever value the entry already had.
			foreach (RuntimeAnimatorController animator in m_NinjaAnimatorList) {
				if(animator.name == currentInfo.ObjectName){
					currentInfo.AnimatorObject = animator;
				}
			}

			currentInfo.PlayerLifeSpriteName = "Life_"+currentInfo.ObjectName;
			
			// Every entry gets a badge parented to its list object. The badge's local scale is
			// reset after parenting, it is moved 10 local units down, and its ScorePoint label
			// shows the Target cost.
			currentInfo.LockObject = Instantiate(m_LockPrefab,currentInfo.ListObject.transform.position,Quaternion.identity) as GameObject;
			currentInfo.LockObject.transform.parent = currentInfo.ListObject.transform;
			currentInfo.LockObject.name = "Lock";
			currentInfo.LockObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			currentInfo.LockObject.transform.localPosition += Vector3.down*10.0f;
			currentInfo.LockObject.transform.FindChild("ScorePoint").GetComponent<UILabel>().text = currentInfo.Target.ToString();

			GameObject mainNinjaObject = currentInfo.ListObject.transform.FindChild("Sprite(Chara)").gameObject;

			// Locked entries hide the character sprite and leave the badge as instantiated.
			if(currentInfo.IsUnlocked){
				currentInfo.LockObject.SetActive(false);
				mainNinjaObject.SetActive(true);
			}	else {
				mainNinjaObject.SetActive(false);
			}

			ninjaInfoMapLocal.Add(entry.Key,currentInfo);
		}

		NinjaInfoMap = ninjaInfoMapLocal;
	}

	public bool UnlockNinja(NinjaType type){
		// Only ITEM-type ninjas can be bought. Other types return false without touching the save.
		if(NinjaInfoMap[type].Type != UnlockType.ITEM){
			return false;
		}
		bool canUnlock = false;
		// One slot per NinjaType name, indexed by the enum's integer value, so those values must
		// run from zero without gaps. For example, six types with only index 0 unlocked serialise
		// as 1,0,0,0,0,0.
		string[] unlockStatus = new string[Enum.GetNames(typeof(NinjaType)).Length];
		Dictionary<NinjaType,NinjaInfo> ninjaInfoMapLocal = new Dictionary<NinjaType,NinjaInfo>();
		foreach (KeyValuePair<NinjaType,NinjaInfo> entry in NinjaInfoMap)
		{
			NinjaInfo currentInfo = entry.Value;
			// With ItemCount 45, buying FAT (Target 30) unlocks it and leaves 15 items. With 29
			// items nothing changes and false is returned.
			if(entry.Key== type && !currentInfo.IsUnlocked && currentInfo.Target <= GameController.I.ItemCount){
				currentInfo.IsUnlocked = true;
				GameController.I.ItemCount -= currentInfo.Target;
				CustomSaveData.save_field.ItemCount = GameController.I.ItemCount;
				canUnlock = true;
			}
			ninjaInfoMapLocal.Add(entry.Key,currentInfo);
			unlockStatus[(int)entry.Key] = currentInfo.IsUnlocked ? "1" : "0";
		}
		NinjaInfoMap = ninjaInfoMapLocal;
		// The string is rebuilt and saved even when nothing was unlocked.
		CustomSaveData.save_field.unlockStatus = string.Join(",",unlockStatus);
		CustomSaveData.Save();
		return canUnlock;
	}


	/// <summary>
	/// Returns only the types unlocked by this call. ITEM types have no case in the switch, so
	/// canUnlock stays false for them and only UnlockNinja opens them. Entries that are already
	/// unlocked are never relocked or reported again.
	/// </summary>
	public List<NinjaType> UpdateNinjaUnlockState(){
		string[] unlockStatus = new string[Enum.GetNames(typeof(NinjaType)).Length];
		Dictionary<NinjaType,NinjaInfo> ninjaInfoMapLocal = new Dictionary<NinjaType,NinjaInfo>();
		List<NinjaType> unlockNinjaList = new List<NinjaType>();
		foreach (KeyValuePair<NinjaType,NinjaInfo> entry in NinjaInfoMap)
		{
			NinjaInfo currentInfo = entry.Value;
			bool canUnlock = false;
			switch(currentInfo.Type){
				case UnlockType.NONE:
					canUnlock = true;
					break;
				case UnlockType.BEST_SCORE:
					canUnlock = currentInfo.Target <= CustomSaveData.save_field.bestScore;
					break;
				case UnlockType.TOTAL_PLAY_COUNT:
					canUnlock = currentInfo.Target <= SaveData.SystemSaveData.PlayCount;
					break;
				// TWO_TIMES needs score and OnceBeforeScore both at or above Target. THREE_TIMES
				// also needs TwiceBeforeScore, so Target 100 with scores 120, 150 and 90 fails on
				// the third.
				case UnlockType.TWO_TIMES:
					canUnlock = (currentInfo.Target <= CustomSaveData.save_field.score && currentInfo.Target <= CustomSaveData.save_field.OnceBeforeScore);
					break;
				case UnlockType.THREE_TIMES:
					canUnlock = (currentInfo.Target <= CustomSaveData.save_field.score && currentInfo.Target <= CustomSaveData.save_field.OnceBeforeScore && currentInfo.Target <= CustomSaveData.save_field.TwiceBeforeScore);
					break;
				case UnlockType.TOTAL_SCORE:
					canUnlock = currentInfo.Target <= CustomSaveData.save_field.totalScore;
					break;
			}

			if(!currentInfo.IsUnlocked && canUnlock){
				currentInfo.IsUnlocked = canUnlock;
				unlockNinjaList.Add(entry.Key);
			}
			ninjaInfoMapLocal.Add(entry.Key,currentInfo);
			unlockStatus[(int)entry.Key] = currentInfo.IsUnlocked ? "1" : "0";
		}
		NinjaInfoMap = ninjaInfoMapLocal;
		CustomSaveData.save_field.unlockStatus = string.Join(",",unlockStatus);
		CustomSaveData.Save();
		return unlockNinjaList;
	}
	/// <summary>
	/// An entry is unlocked only when its slot is exactly "1". The saved string must hold a slot
	/// for every type's integer index, or the array lookup throws.
	/// </summary>
	private void LoadNinjaUnlockState(){
		string[] unlockStatus = CustomSaveData.save_field.unlockStatus.Split(',');
		Dictionary<NinjaType,NinjaInfo> ninjaInfoMapLocal = new Dictionary<NinjaType,NinjaInfo>();
		foreach (KeyValuePair<NinjaType,NinjaInfo> entry in NinjaInfoMap)
		{
			NinjaInfo currentInfo = entry.Value;
			currentInfo.IsUnlocked = (unlockStatus[(int)entry.Key] == "1");
			ninjaInfoMapLocal.Add(entry.Key,currentInfo);
		}
		NinjaInfoMap = ninjaInfoMapLocal;
	}

	public Color GetBgMaskColor(NinjaType type){
		return NinjaInfoMap[type].TrailColor;
	}

	/// <summary>
	/// Runs the same affordability test as UnlockNinja across all types.
	/// </summary>
	public bool CanUnlockNinja(){
		return NinjaInfoMap.Any(p => !p.Value.IsUnlocked && p.Value.Type == UnlockType.ITEM && p.Value.Target <= GameController.I.ItemCount);
	}
}
