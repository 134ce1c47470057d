/*
 * Five ninja kinds plus CLEAR; NORMAL is zero, so it is the default.
 */
using UnityEngine;

/**
* 忍者の種類
*/
public enum NinjaType
{
	NORMAL,
	FAT,
	STICK,
	GIRL,
	SAMURAI,
	CLEAR
};
