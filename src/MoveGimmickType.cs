using UnityEngine;

/**
* 動くギミックの種類
*/
public enum MoveGimmickType
{
	HORIZONTAL, // 横回転
	VERTICAL,   // 縦回転
	CIRCLE,     // 円回転
	BAMBOO,     // 竹
	DRAGON,     // 青龍刀
	NONE,
};
