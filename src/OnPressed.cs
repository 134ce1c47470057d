/*
 * Two dialog callbacks: one takes no arguments, one takes a DIALOG_BUTTON.
 */
using UnityEngine;

public delegate void OnPressedOK();
public delegate void OnPressedYesNo(DIALOG_BUTTON button);
