/*
 * Unlock kinds; NONE is zero, so default(UnlockType) is NONE.
 */
using UnityEngine;

public enum UnlockType
{
	NONE,
	BEST_SCORE,
	TOTAL_PLAY_COUNT,
	TWO_TIMES,
	THREE_TIMES,
	TOTAL_SCORE,
	ITEM,
}
