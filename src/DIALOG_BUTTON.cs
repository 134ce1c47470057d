/*
 * Names dialog buttons: OK, YES and NO, plus NONE and MAX.
 */
using UnityEngine;

public enum DIALOG_BUTTON
{
	NONE,
	OK,
	YES,
	NO,
	MAX,
};
