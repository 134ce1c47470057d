/*
 * Same signature as OnButtonPressedDelegate, yet a separate, non-interchangeable delegate type.
 */
using UnityEngine;

public delegate void OnButtonTouchedDelegate( EX2D_Button btn );
