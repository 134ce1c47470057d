/*
 * Numbers the gimmick kinds: TYPE_0 is empty, TYPE_1 to TYPE_17 are plain kinds, then BONUS and
 * CLEAR.
 */
using UnityEngine;

/**  ギミックの種類 (GimmickSetのCSVはこの番号で書かれている) */
public enum GimmickType
{
	TYPE_0 = 0, // 何もない
	TYPE_1 = 1,
	TYPE_2 = 2,
	TYPE_3 = 3,
	TYPE_4 = 4,
	TYPE_5 = 5,
	TYPE_6 = 6,
	TYPE_7 = 7,
	TYPE_8 = 8,
	TYPE_9 = 9,
	TYPE_10 = 10,
	TYPE_11 = 11,
	TYPE_12 = 12,
	TYPE_13 = 13,
	TYPE_14 = 14,
	TYPE_15 = 15,
	TYPE_16 = 16,
	TYPE_17 = 17,
	BONUS = 18, // ボーナス
	CLEAR = 19, // クリアライン
};
