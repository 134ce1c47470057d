/*
 * Spawns item objects from one prefab at a given position with no rotation, and destroys every
 * object parented under MoveItemParent.
 */
using UnityEngine;

public class ItemManager : Singleton<ItemManager>
{
	[SerializeField]
	private GameObject m_ItemPrefab;

	public GameObject MoveItemParent;

	protected override void Init(){
	}

	public GameObject CreateItem(Vector3 createPosition){
		return Instantiate(m_ItemPrefab,createPosition,Quaternion.identity) as GameObject;
	}

	public void RemoveMoveItems(){
		foreach (Transform item in MoveItemParent.transform){
			Destroy(item.gameObject);
		}
	}
}
