using UnityEngine;

/**  　一番上のギミックの位置から反転して出現するか通常で出現するか列挙型  */
public enum GimmickReverse
{
	N, // 通常
	R, // 反転
};
