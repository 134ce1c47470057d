/*
 * Three lanes plus NONE and ALL; NONE is zero, hence the default.
 */
using UnityEngine;

/**  　レーンを列挙 */
public enum LANE
{
	NONE,

	LEFT,
	CENTER,
	RIGHT,
	ALL
};
